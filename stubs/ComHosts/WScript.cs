// Stand-ins for the Windows Script Host objects that AllPrint creates by ProgID (found by
// Lib.GetTypeFromProgID through [ProgId]): WScript.Network sets the default printer of the CUPS spooler,
// WScript.Shell writes shortcut files. Only the members that the code calls are here.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace WScript
{
    [ProgId("WScript.Network")]
    public class Network
    {
        /// <summary>
        /// Makes the queue the CUPS default (lpadmin -d); an unknown queue throws. As on Windows, this
        /// process then sees the new default too: Mono reads the default once per process and keeps
        /// it in PrintingServicesUnix.default_printer, which is set here.
        /// </summary>
        public void SetDefaultPrinter(object name)
        {
            ComHosts.Host.Run("lpadmin", "-d \"" + name + "\"", null);
            Type unix = typeof(System.Drawing.Printing.PrinterSettings).Assembly.GetType("System.Drawing.Printing.PrintingServicesUnix");
            FieldInfo cached = unix == null ? null : unix.GetField("default_printer", BindingFlags.NonPublic | BindingFlags.Static);
            if (cached != null) cached.SetValue(null, name.ToString());
        }
    }

    [ProgId("WScript.Shell")]
    public class Shell
    {
        public object CreateShortcut(object path)
        {
            return new Shortcut((string)path);
        }
    }

    /// <summary>A shortcut file: TargetPath, Arguments and WorkingDirectory as "name=value" lines.</summary>
    public class Shortcut
    {
        private readonly string m_path;
        public Shortcut(string path) { m_path = path; }
        public object TargetPath { get; set; }
        public object Arguments { get; set; }
        public object WorkingDirectory { get; set; }
        /// <summary>Writes the file; its folder (Desktop, SendTo) is made if this machine lacks it.</summary>
        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(m_path.Replace('\\', Path.DirectorySeparatorChar)));
            File.WriteAllText(m_path, "TargetPath=" + TargetPath + "\nArguments=" + Arguments + "\nWorkingDirectory=" + WorkingDirectory + "\n");
        }
    }
}
