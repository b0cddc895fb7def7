using System;
using System.IO.Compression;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Threading;

// VBで利用できないWin32APIにアクセスする
namespace CALVITRA.CLib
{
    /// <summary>
    /// Dynamically constructs type-safe
    /// delegates for P/Invoke methods within an
    /// arbitrary function library (DLL)
    /// </summary>
    public class PInvokeMethodGen : IDisposable
    {
        /// <summary>
        /// Set once the library has been freed, so a second Dispose call does not free the same
        /// handle again.
        /// </summary>
        private bool m_blnDispose = false;

        #region win32API
        [DllImport("kernel32")]
        private static extern IntPtr LoadLibrary(string lpLibFileName);

        [DllImport("kernel32")]
        private static extern bool FreeLibrary(IntPtr hLibModule);

        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);
        #endregion

        /// <summary>
        /// Module handle of the library loaded by the constructor; every delegate built by
        /// MethodGen resolves its function address from it.
        /// </summary>
        private IntPtr m_hDll = IntPtr.Zero;

        /// <summary>
        /// Initializes a new instance of the PInvokeMethodGen  class.
        /// </summary>
        public PInvokeMethodGen(string p_strDllName)
        {
            // The library stays loaded until Dispose, because the generated delegates call
            // straight into its code by address.
            m_hDll = LoadLibrary(p_strDllName);
        }

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public void Dispose()
        {
            if (m_blnDispose == false)
            {
                // 使用ライブラリの開放
                FreeLibrary(m_hDll);
                m_blnDispose = true;
            }
        }

        /// <summary>
        /// Creates a delegate that calls the named function of the loaded library.
        /// </summary>
        /// <param name="methodType">Method type.</param>
        /// <param name="methodName">Method name.</param>
        protected Delegate MethodGen(Type methodType, string methodName)
        {
            // Create an AssemblyBuilder with RunOnly access
            AppDomain MyDomain = Thread.GetDomain();
            // Each call defines a new dynamic assembly with the same simple name; nothing here
            // reuses or caches one.
            AssemblyName MyAsmName = new AssemblyName();
            MyAsmName.Name = "MyAsm";
            AssemblyBuilder MyAsmBldr =
                MyDomain.DefineDynamicAssembly(
                MyAsmName,
                AssemblyBuilderAccess.Run);

            // Create a ModuleBuilder and TypeBuilder
            ModuleBuilder MyModBldr = MyAsmBldr.DefineDynamicModule("MyMod");
            TypeBuilder MyTypBldr = MyModBldr.DefineType("MyTyp",
                            TypeAttributes.Public);

            // Determine the method's signature
            // from the supplied delegate type
            MethodInfo MyMthdInf = methodType.GetMethod("Invoke");
            // The parameter types of the delegate's Invoke become the emitted method's signature,
            // so the delegate type fixes the native argument layout.
            ParameterInfo[] MyParInfs = MyMthdInf.GetParameters();
            Type[] MyMthdSig = new Type[MyParInfs.Length];
            // Example: for a delegate taking (int, string, string, int), the signature array holds
            // those four types in that order.
            for (int i = 0; i < MyParInfs.Length; i++)
                MyMthdSig[i] = MyParInfs[i].ParameterType;

            // Create a MethodBuilder
            MethodBuilder MyMthdBldr =
                MyTypBldr.DefineMethod("MyMethod", MethodAttributes.Public,
                MyMthdInf.ReturnType, MyMthdSig);

            // Get the method's IL generator
            ILGenerator MyILGen = MyMthdBldr.GetILGenerator();

            // Emit IL instructions to:
            // 1. push parameters on to the stack
            for (int j = 1; j <= MyMthdSig.Length; j++)
                MyILGen.Emit(OpCodes.Ldarg, j);
            // 2. push address of function onto the stack
            MyILGen.Emit(OpCodes.Ldc_I8, GetProcAddress(m_hDll, methodName).ToInt64());
            MyILGen.Emit(OpCodes.Conv_I);
            // 3. call the function at that address
            MyILGen.EmitCalli(OpCodes.Calli,
                              CallingConvention.StdCall,
                              MyMthdInf.ReturnType, MyMthdSig);
            // 4. return value on the stack to the caller
            MyILGen.Emit(OpCodes.Ret);

            // Create an instance of the type
            Type MyType = MyTypBldr.CreateType();
            // The emitted method is an instance method, so an object is needed to bind the
            // delegate to.
            object MyObj = Activator.CreateInstance(MyType);

            // Create a delegate for the method
            Delegate MyDel =
                Delegate.CreateDelegate(methodType, MyObj, "MyMethod");

            // The returned delegate calls the function with the StdCall convention; a delegate
            // whose shape does not match the native function corrupts the call.
            return MyDel;
        }
    }
}
