// The file that a stand-in host opens, and how it prints (used by Office.cs and Viewers.cs).
// Plain rule for pages: the file's text, pages separated by form feeds ("\f"); an Excel workbook's
// worksheets are separated by vertical tabs ("\v"). A real PDF ("%PDF") counts its "/Type /Page"
// objects and is printed whole with a page range for CUPS. Printing hands the pages to CUPS with lp.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ComHosts
{
    public class Document
    {
        public readonly string Path;
        public readonly string Text;
        public readonly bool IsPdf;

        public Document(string path)
        {
            Path = path;
            byte[] data = File.ReadAllBytes(path);
            Text = Encoding.UTF8.GetString(data);
            IsPdf = Text.StartsWith("%PDF");
        }

        public List<string> Pages(string text)
        {
            if (IsPdf)
            {
                int n = Regex.Matches(text, @"/Type\s*/Page(?![s\w])").Count;
                return Enumerable.Repeat("", Math.Max(n, 1)).ToList();
            }
            return text.Split('\f').ToList();
        }

        public int PageCount { get { return Pages(Text).Count; } }

        /// <summary>Prints pages first..last (1-based, inclusive; 0 = all) of the text on the printer ("" = the CUPS default).</summary>
        public void Print(string printer, string text, int first, int last)
        {
            string args = (printer.Length > 0 ? "-d \"" + printer + "\" " : "") + "-t \"" + System.IO.Path.GetFileName(Path) + "\"";
            if (IsPdf)
            {
                // Mono reads the program's Windows-style paths (MONO_IOMAP); lp needs "/".
                Host.Run("lp", args + (first > 0 ? " -P " + first + "-" + last : "") + " \"" + Path.Replace('\\', '/') + "\"", null);
                return;
            }
            List<string> pages = Pages(text);
            if (first > 0) pages = pages.Skip(first - 1).Take(last - first + 1).ToList();
            Host.Run("lp", args, string.Join("\f", pages));
        }
    }

    public static class Host
    {
        /// <summary>Runs a CUPS client with the arguments, the text (if any) on its standard input; a failure throws.</summary>
        public static void Run(string exe, string args, string input)
        {
            ProcessStartInfo psi = new ProcessStartInfo(exe, args);
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = input != null;
            psi.RedirectStandardError = true;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                if (input != null)
                {
                    byte[] b = Encoding.UTF8.GetBytes(input);
                    p.StandardInput.BaseStream.Write(b, 0, b.Length);
                    p.StandardInput.Close();
                }
                p.StandardOutput.ReadToEnd();
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException(exe + ": " + err.Trim());
            }
        }

        /// <summary>
        /// Starts the placeholder process that stands for a host's window: its command line carries
        /// the window class, if any, and the caption ("allprint-window [CLASS] caption"), where the
        /// user32 stand-in's FindWindow finds it. Returns its pid.
        /// </summary>
        public static int Window(string caption, string windowClass = "")
        {
            string name = "allprint-window " + (windowClass.Length > 0 ? "[" + windowClass + "] " : "") + caption;
            ProcessStartInfo psi = new ProcessStartInfo("bash", "-c \"exec -a '" + name + "' sleep 86400\"");
            psi.UseShellExecute = false;
            Process p = Process.Start(psi);
            for (int i = 0; i < 50 && !File.ReadAllText("/proc/" + p.Id + "/cmdline").StartsWith("allprint-window"); i++)
                System.Threading.Thread.Sleep(20);
            return p.Id;
        }

        /// <summary>The queue name in Word's "NAME on PORT:" form or a plain name.</summary>
        public static string Queue(object activePrinter)
        {
            string s = activePrinter == null ? "" : activePrinter.ToString();
            int on = s.IndexOf(" on ");
            return on >= 0 ? s.Substring(0, on) : s;
        }
    }
}
