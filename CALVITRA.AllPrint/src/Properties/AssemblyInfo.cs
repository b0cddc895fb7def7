using System.Reflection;

[assembly: AssemblyTitle("AllPrint for .NET3")]
[assembly: AssemblyProduct("AllPrint for .NET3")]
[assembly: AssemblyCopyright("Copyright(c) 2003-2012 calrono")]
[assembly: AssemblyVersion("3.0.0.0")]
[assembly: AssemblyFileVersion("3.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AllPrint3.Tests")]
