/*
 * Base for printer helpers that hold one open Win32 spooler handle and read a printer's device,
 * port and driver names from the spooler. OpenPrinter opens the handle with full access and asks
 * GetPrinter at level 2 twice, first for the buffer size and then for the data. It then copies
 * three strings from the PRINTER_INFO_2 block into protected fields, which the read-only
 * properties expose. ClosePrinter, Dispose and the finalizer release the handle. Win32 failures
 * become ApplicationException objects built by ThrowError, which are logged and rethrown. Static
 * helpers read the default and installed printer names through PrinterSettings.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Diagnostics;

namespace CALVITRA.CLib
{
    public abstract class PrinterBase : IDisposable
      {
         /// <summary>
         /// Set by the first successful Dispose so that later calls do nothing.
         /// </summary>
         private bool m_blnDispose = false;

         /// <summary>
         /// Passed by value to OpenPrinter; only DesiredAccsess is filled in, and the data type and
         /// device mode fields stay zero.
         /// </summary>
         [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
         internal struct PRINTER_DEFAULTS
         {
            public int pDatatype;
            public int pDevMode;
            public int DesiredAccsess;
         }
         /// <summary>
         /// Managed layout of the level 2 block written by GetPrinter; the fields must keep this
         /// order and these types so PtrToStructure reads each string from the right offset.
         /// </summary>
         [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
         internal struct PRINTER_INFO_2
         {
            [MarshalAs( UnmanagedType.LPTStr)]
            public string pServerName;
            [MarshalAs( UnmanagedType.LPTStr)]
            public string pPrinterName;
            [MarshalAs( UnmanagedType.LPTStr)]
            public string pShareName;
            [MarshalAs( UnmanagedType.LPTStr)]
            public string pPortName;
            [MarshalAs( UnmanagedType.LPTStr)]
            public string pDriverName;
            [MarshalAs( UnmanagedType.LPTStr)]
            public string pComment;
            [MarshalAs( UnmanagedType.LPTStr)]
            public string pLocation;
            public IntPtr pDevMode;
            [MarshalAs( UnmanagedType.LPTStr)]
            public string pSepFile;
            [MarshalAs( UnmanagedType.LPTStr)]
            public string pPrintProcessor;
            [MarshalAs( UnmanagedType.LPTStr)]
            public string pDatatype;
            [MarshalAs( UnmanagedType.LPTStr)]
            public string pParameters;
            public IntPtr pSecurityDescriptor;
            public uint Attributes;
            public uint Priority;
            public uint DefaultPriority;
            public uint StartTime;
            public uint UntilTime;
            public uint Status;
            public uint cJobs;
            public uint AveragePPM;
         }

         /// <summary>
         /// Runs a shell printer action; uAction takes a PrintAction code from PrinterCtl.
         /// </summary>
         [DllImport("shell32.dll", CharSet = CharSet.Auto, SetLastError = true)]
         internal static extern bool SHInvokePrinterCommand(
            IntPtr hwnd,
            uint uAction,
            [MarshalAs(UnmanagedType.LPWStr)]string lpBuf1,
            [MarshalAs(UnmanagedType.LPWStr)]string lpBuf2,
            int fModal
         );

         /// <summary>
         /// Win32 OpenPrinter; it shares its name with the managed overloads, which call it with
         /// three arguments so overload resolution picks this extern.
         /// </summary>
         [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
         internal static extern bool OpenPrinter(
            string pPrinterName,
            out IntPtr phPrinter,
            PRINTER_DEFAULTS pDefault
         );

         [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
         internal static extern bool ClosePrinter(
            IntPtr hPrinter
         );

         /// <summary>
         /// Called with a null buffer and zero size, it fails and reports the needed byte count in
         /// pcbNeeded; the second call passes a buffer of that size.
         /// </summary>
         [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
         internal static extern bool GetPrinter(
            IntPtr hPrinter,
            int dwLevel,
            IntPtr pPrinter,
            int cbBuf,
            out int pcbNeeded
         );

         [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
         internal static extern int FormatMessage(
            int dwFlags,IntPtr lpSource,int dwMessageId,int dwLanguageId,
            System.Text.StringBuilder lpBuffer,int nSize,int Arguments
         );

         private const int FORMAT_MESSAGE_FROM_STRING = 0x00001000;
         private const int FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200;
         private const int FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;
         private const int MAX_MESSAGE_LENGTH = 512;

         public const int PRINTER_ACCESS_ADMINISTER = 0x00000004;
         public const int PRINTER_ACCESS_USE = 0x00000008;
         public const int STANDARD_RIGHTS_REQUIRED = 0x000F0000;
         /// <summary>
         /// Combines to 0x000F000C: the standard required rights 0x000F0000 plus administer 0x4 and
         /// use 0x8.
         /// </summary>
         public const int PRINTER_ALL_ACCESS = (STANDARD_RIGHTS_REQUIRED | PRINTER_ACCESS_ADMINISTER | PRINTER_ACCESS_USE);

         protected string m_strPrinterName = "";
         protected string m_strDevice = "";          //デバイス名（ハードウェア名）
         protected string m_strDriverName = "";      //ドライバ名
         protected string m_strPort = "";            //ポート名
         /// <summary>
         /// IntPtr.Zero means no printer is open; OpenPrinter and ClosePrinter test it to decide
         /// whether to act.
         /// </summary>
         protected IntPtr m_hPrinter = IntPtr.Zero;  //プリンタへのハンドル

         private const string ERR_MSG_OPEN = "プリンタをオープンできませんでした。";
         private const string ERR_MSG_CLOSE = "プリンタをクローズできませんでした。";
         private const string ERR_MSG_GET = "プリンタ情報を取得できませんでした。";

      public PrinterBase()
      {
      }

      /// <summary>
      /// Closes a handle the caller neither closed nor disposed; it calls the extern directly, so
      /// nothing is thrown or logged here.
      /// </summary>
      ~PrinterBase()
      {
         if (m_hPrinter != IntPtr.Zero)
         {
            ClosePrinter(m_hPrinter);
         }
      }

      public virtual void Dispose()
      {
          if (!m_blnDispose)
          {
              if (m_hPrinter != IntPtr.Zero)
              {
                  // Uses the managed ClosePrinter, which throws if the spooler refuses;
                  // m_blnDispose is then left unset, so a later Dispose tries again.
                  ClosePrinter();
              }
              m_blnDispose = true;
          }
      }

      /// <summary>
      /// プリンタ名
      /// </summary>
      public string PrinterName
      {
         get
         {
            return m_strPrinterName;
         }
         set
         {
            m_strPrinterName = value;
         }
      }
      /// <summary>
      /// プリンタハンドル
      /// </summary>
      public IntPtr PrinterHandle
      {
         get
         {
            return m_hPrinter;
         }
      }
      /// <summary>
      /// デバイス名名
      /// </summary>
      public string DeviceName
      {
         get
         {
            return m_strDevice;
         }
      }
      /// <summary>
      /// ドライバ名
      /// </summary>
      public string DriverName
      {
         get
         {
            return m_strDriverName;
         }
      }
      /// <summary>
      /// ポート名
      /// </summary>
      public string Port
      {
         get
         {
            return m_strPort;
         }
      }

      /// <summary>
      /// プリンタを開く
      /// </summary>
      /// <remarks>デフォルトプリンタを開きます</remarks>
      public bool OpenPrinter()
      {
         // The default printer name comes from a fresh PrintDocument, as GetDefaultPrinterName
         // shows.
         return this.OpenPrinter(GetDefaultPrinterName());
      }
      /// <summary>
      /// プリンタを開く
      /// </summary>
      /// <param name="strPrinterName">プリンタ名</param>
      /// <returns>TRUEで成功</returns>
      public bool OpenPrinter(string strPrinterName)
      {
         PRINTER_DEFAULTS pdef;
         pdef = new PRINTER_DEFAULTS();
         pdef.DesiredAccsess = PrinterBase.PRINTER_ALL_ACCESS;

         IntPtr ptrPrinterInfo = IntPtr.Zero;
         bool result = false;

         try
         {
            // If a handle is already open, nothing is done and false is returned even though a
            // printer is open; ClosePrinter must be called first to switch printers.
            if (m_hPrinter == IntPtr.Zero)
            {
               result = OpenPrinter(strPrinterName, out m_hPrinter, pdef);
               if (result)
               {
                  // The name is stored before the info is read, so it stays set even when a
                  // GetPrinter call below fails and the handle is closed.
                  m_strPrinterName = strPrinterName;
                  int  cbNeeded;
                  // This call only sizes the buffer; its return value is ignored and cbNeeded
                  // carries the byte count.
                  GetPrinter(m_hPrinter, 2, IntPtr.Zero, 0,out cbNeeded);
                  if (cbNeeded <= 0)
                  {
                     // The handle is closed before it is dropped, as Dispose and the finalizer
                     // will not see it.
                     ClosePrinter(m_hPrinter);
                     m_hPrinter = IntPtr.Zero;
                     throw ThrowError(Marshal.GetLastWin32Error(), ERR_MSG_GET);
                  }

                  ptrPrinterInfo = Marshal.AllocHGlobal(cbNeeded);
                  int iCbNeeded;
                  if (!GetPrinter(m_hPrinter, 2, ptrPrinterInfo, cbNeeded, out iCbNeeded))
                  {
                     ClosePrinter(m_hPrinter);
                     m_hPrinter = IntPtr.Zero;
                     throw ThrowError(Marshal.GetLastWin32Error(), ERR_MSG_GET);
                  }

                  PRINTER_INFO_2 pInfo = (PRINTER_INFO_2)Marshal.PtrToStructure(ptrPrinterInfo, typeof(PRINTER_INFO_2));
                  // Trim removes surrounding spaces; the port drops every colon, so LPT1: becomes
                  // LPT1, while the driver name is kept unchanged.
                  m_strDevice = pInfo.pPrinterName.Trim();
                  m_strPort = pInfo.pPortName.Replace(":", "");
                  m_strDriverName = pInfo.pDriverName;
               }
               else
               {
                  // Clears the out value written by the failed call so the handle field reads as
                  // closed.
                  m_hPrinter = IntPtr.Zero;
                  throw ThrowError(Marshal.GetLastWin32Error(), ERR_MSG_OPEN);
               }
            }
         }
         catch(Exception ex)
         {
             // Every failure, including the ApplicationException from ThrowError, is logged with
             // its stack trace under this method name and then rethrown to the caller.
             Log.getInstance().Out(Log.LogInfo.ERROR, "OpenPrinter()", ex.Message + "\n" + ex.StackTrace);
            throw ex;
         }
         finally
         {
            if (ptrPrinterInfo != IntPtr.Zero)
            {
               // Runs on success and on every throw after the allocation, so the info buffer is
               // released before the method returns.
               Marshal.FreeHGlobal(ptrPrinterInfo);
            }
         }

         return result;
      }

      /// <summary>
      /// Returns true only when an open handle was closed; with no handle open it returns false
      /// without error.
      /// </summary>
      public bool ClosePrinter()
      {
         bool result = false;
         try
         {
            if (m_hPrinter != IntPtr.Zero)
            {
               result = ClosePrinter(m_hPrinter);
               if (result)
               {
                  // Cleared only after a successful close, so on failure the handle stays recorded
                  // and a later call can retry.
                  m_hPrinter = IntPtr.Zero;
               }
               else
               {
                  throw ThrowError(Marshal.GetLastWin32Error(), ERR_MSG_CLOSE);
               }
            }
         }
         catch (Exception ex)
         {
             Log.getInstance().Out(Log.LogInfo.ERROR, "ClosePrinter()", ex.Message + "\n" + ex.StackTrace);
             throw ex;
         }
         return result;
      }

      public static string GetDefaultPrinterName()
      {
         // A new PrintDocument starts with the system default printer in its settings, so its name
         // is the default printer's name.
         PrintDocument pd = new PrintDocument();
         string strPrinterName = pd.PrinterSettings.PrinterName;
         pd = null;
         return strPrinterName;
      }

      public static string[] GetPrinterList()
      {
         // Sized from the installed list and filled in its enumeration order, so an empty list
         // yields an empty array.
         string[] strPrinterList = new string[PrinterSettings.InstalledPrinters.Count];
         int intLoop = 0;
         foreach (string strPrinterName in PrinterSettings.InstalledPrinters)
         {
            strPrinterList[intLoop++] = strPrinterName;
         }
         return strPrinterList;
      }

      /// <summary>
      /// Builds the exception but does not throw it; callers write throw ThrowError(...) so the
      /// throw stays at the failing call site.
      /// </summary>
      protected ApplicationException ThrowError(int iErrorCd ,string strMessage)
      {
         int rt;
         // The buffer holds MAX_MESSAGE_LENGTH characters, the size given to FormatMessage.
         System.Text.StringBuilder strErrMsg = new System.Text.StringBuilder(MAX_MESSAGE_LENGTH);
         IntPtr PtrBuffer = IntPtr.Zero;

         rt = FormatMessage(FORMAT_MESSAGE_IGNORE_INSERTS | FORMAT_MESSAGE_FROM_STRING,
                            PtrBuffer, iErrorCd, 0, strErrMsg, MAX_MESSAGE_LENGTH, 0);

         // FormatMessage returns 0 when it writes no text; the caller's own message is used then,
         // otherwise the text written into the buffer.
         if (rt == 0)
         {
            return new ApplicationException(strMessage);
         }
         else
         {
            return new ApplicationException(strErrMsg.ToString());
         }
      }
   }
}
