/*
 * Provides shared helpers for the tests. They locate the solution folder, the spool and its out
 * folder where printed jobs land, write and load the settings file, wait for printed jobs, start
 * CUPS clients and AllPrint3.exe under Mono, and reach private members by reflection. FolderTest
 * gives each test its own temporary folder and tag and deletes the folder afterwards. Tests in the
 * assembly run one at a time, since they share the program's singletons, its settings file and one
 * print queue.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using CALVITRA.AllPrint;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AllPrint3.Tests
{
    /// <summary>The program's own files and folders as the tests see them.</summary>
    static class Program
    {
        public static readonly string Root = FindRoot();
        /// <summary>
        /// ALLPRINT_SPOOL overrides the spool folder; Printed looks for finished jobs in its out
        /// subfolder.
        /// </summary>
        public static readonly string Spool = Environment.GetEnvironmentVariable("ALLPRINT_SPOOL") ?? "/tmp/allprint-cups";
        public static string Out { get { return Path.Combine(Spool, "out"); } }
        /// <summary>
        /// &lt;printer&gt; and &lt;filename&gt; stay as literal placeholders in the settings, and
        /// the paths are quoted so folders with spaces stay one argument.
        /// </summary>
        public static string PrintCommand { get { return "\"" + Path.Combine(Root, "stubs", "bin", "lp-print") + "\" -d <printer> -t \"<filename>\" \"<filename>\""; } }

        static string FindRoot()
        {
            // Climbs from the test binaries' folder to the first folder holding AllPrint3.sln;
            // TrimEnd drops a trailing slash so that GetDirectoryName goes up a level instead of
            // only removing the slash.
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "AllPrint3.sln"))) d = Path.GetDirectoryName(d.TrimEnd('/'));
            return d;
        }

        public static string TempDir()
        {
            string d = Path.Combine(Path.GetTempPath(), "ap3test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        public static string[] Docs(string dir, params string[] names)
        {
            // Each file gets the same two pages, page1 and page2, split by a form feed; paths come
            // back in the order of the names.
            return names.Select(n => { string f = Path.Combine(dir, n); File.WriteAllText(f, "page1\fpage2\n"); return f; }).ToArray();
        }

        /// <summary>Writes the settings file the program reads (AllPrint3.exe.xml beside the exe) and loads it.</summary>
        public static void Settings(string extra = "", string editCmd = "")
        {
            // extra goes in as raw XML after the fixed sections, while both command strings are
            // escaped.
            string xml = "<?xml version=\"1.0\" standalone=\"yes\"?>\n<AllPrint>\n"
                + "<Link><Exten>txt</Exten><PrintCmd>" + System.Security.SecurityElement.Escape(PrintCommand) + "</PrintCmd><EditCmd>" + System.Security.SecurityElement.Escape(editCmd) + "</EditCmd></Link>\n"
                + "<StartUpEnd><ListSaveConfirm>false</ListSaveConfirm></StartUpEnd>\n"
                + extra + "</AllPrint>\n";
            File.WriteAllText(ComObj.getInstance().m_XmlFile, xml);
            // Resetting the command line, both archiver tables and the list file keeps an earlier
            // test's state out of this one; NoMsg is then set so that no box waits for a click.
            ComObj.getInstance().m_CmdLine = new CmdLine();
            ComObj.getInstance().m_CompressDll = new System.Collections.Hashtable();
            ComObj.getInstance().m_ExtractDll = new System.Collections.Hashtable();
            File.Delete(ComObj.getInstance().m_ListFile);
            SettingsCtl.getInstance().LoadSettings();
            CALVITRA.CLib.Msg.getInstance().NoMsg = true;
        }

        /// <summary>Jobs that reached the printer stand-in whose title ends with the name.</summary>
        public static string[] Printed(string name, int expected, int seconds = 20)
        {
            string[] found = new string[0];
            // Polls every 100 ms for up to seconds × 10 rounds (200 rounds, about 20 s, by
            // default) until at least expected files end with name. It returns what it found even
            // when that is fewer, leaving the check to the caller.
            for (int i = 0; i < seconds * 10 && found.Length < expected; i++)
            {
                found = Directory.GetFiles(Out).Where(f => f.EndsWith(name)).ToArray();
                if (found.Length < expected) System.Threading.Thread.Sleep(100);
            }
            return found;
        }

        /// <summary>Runs a CUPS client and returns what it printed.</summary>
        public static string Run(string program, string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo(program, args) { UseShellExecute = false, RedirectStandardOutput = true };
            // Standard output is read to the end before WaitForExit, so a client that fills the
            // pipe cannot hang waiting for a reader.
            using (Process p = Process.Start(psi)) { string o = p.StandardOutput.ReadToEnd(); p.WaitForExit(); return o; }
        }

        public static string Lpstat(string args)
        {
            return Run("lpstat", args);
        }

        /// <summary>Runs bin/AllPrint3.exe as the user would, with the stand-ins' environment.</summary>
        public static int RunExe(string workDir, params string[] args)
        {
            // Each argument is wrapped in double quotes, so names with spaces arrive as one
            // argument.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Root, "bin", "AllPrint3.exe") + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
            psi.UseShellExecute = false;
            psi.WorkingDirectory = workDir;
            using (Process p = Process.Start(psi))
            {
                // A run still going after 120 s is killed and reported as -1.
                if (!p.WaitForExit(120000)) { p.Kill(); return -1; }
                return p.ExitCode;
            }
        }

        public static object Call(object target, string name, params object[] args)
        {
            // A Type target means a static method, invoked with null; the first method with this
            // name and argument count is taken, whatever its visibility.
            Type t = target as Type ?? target.GetType();
            MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == name && x.GetParameters().Length == args.Length);
            try { return m.Invoke(target is Type ? null : target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static T Field<T>(object target, string name)
        {
            // Reads a private instance field declared on the target's runtime type.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }
    }

    /// <summary>A test with its own temporary folder and a tag that makes its file names unique.</summary>
    public abstract class FolderTest : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance of the test class for each test, so each test gets a fresh
        /// folder and an eight-character tag.
        /// </summary>
        protected readonly string dir = Program.TempDir();
        protected readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public virtual void Dispose()
        {
            // The current directory moves to the temp folder first, so the folder being deleted is
            // not the process's current one.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(dir, true);
        }
    }
}
