/*
 * Drives the print plugins through PrintCtl and directly, sending jobs to the AllPrint queue and
 * reading them back from the spool's out folder. Each test writes Program.Settings first. The
 * theory lets Startup.CheckFile build the file's FileInformation, sets one print property on it
 * and compares the job's text with the pages that setting should pick. Test files carry the test's
 * tag in their names, so Program.Printed counts only this test's jobs.
 */
using System;
using System.IO;
using System.Linq;
using CALVITRA.AllPrint;
using Xunit;

namespace AllPrint3.Tests
{
    /// <summary>Each plugin prints its document through PrintCtl, on the stand-in hosts, with the settings the plugins apply.</summary>
    public class PluginTests : FolderTest
    {

        /// <summary>
        /// In the text \f ends a page and \v a sheet, so s1p1\fs1p2\vs2p1 is two pages of sheet 1
        /// and one page of sheet 2; PrintActive TRUE gives the first sheet's pages, and range 3
        /// counts pages across sheets, giving s2p1.
        /// </summary>
        [Theory]
        [InlineData("doc", "w1\fw2\fw3\n", "印刷範囲", "2-3", "w2\fw3\n")]
        [InlineData("xls", "s1p1\fs1p2\vs2p1\n", "PrintActive", "TRUE", "s1p1\fs1p2")]
        [InlineData("xls", "s1p1\fs1p2\vs2p1\n", "印刷範囲", "3", "s2p1\n")]
        [InlineData("vsd", "v1\fv2\n", "印刷範囲", "2-2", "v2\n")]
        [InlineData("pdf", "p1\fp2\fp3\n", "印刷範囲", "1,3", "p1")]
        [InlineData("html", "<p>hi</p>\n", "", "", "<p>hi</p>\n")]
        public void PluginPrintsItsDocumentWithItsSettings(string ext, string text, string property, string value, string printed)
        {
            // Each document ends by its own end or its own job leaving the queue (no other job is there),
            // well before the print timeout.
            Program.Settings("<Other><PrintTimeOut>15</PrintTimeOut></Other>");
            // Waits at most ten seconds (100 rounds of 100 ms) for the AllPrint queue to drop jobs
            // left from earlier tests.
            for (int i = 0; i < 100 && Program.Lpstat("-o AllPrint").Length > 0; i++) System.Threading.Thread.Sleep(100);
            string file = Path.Combine(dir, tag + "." + ext);
            File.WriteAllText(file, text);
            FileInfoList.FileInformation fi = new FileInfoList.FileInformation();
            object[] args = { file, fi };
            // CheckFile fills the FileInformation passed by reference; the reflection call writes
            // it back into args[1], which is read out on the next line.
            Assert.True((bool)Program.Call(typeof(Startup), "CheckFile", args));
            fi = (FileInfoList.FileInformation)args[1];
            if (property.Length > 0) fi.setProperty(property, value);
            using (PrintCtl pc = new PrintCtl(null))
            {
                pc.PrinterName = "AllPrint";
                pc.ArrayFile.Add(fi);
                System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                Assert.True(pc.PrintOut());
                Assert.InRange(sw.Elapsed.TotalSeconds, 0, 14);
            }
            // The first job by file name is compared; for range 1,3 that job holds p1 only.
            string job = Program.Printed(tag + "." + ext, 1).OrderBy(f => f).First();
            Assert.Equal(printed, File.ReadAllText(job));
        }

        static CALVITRA.Print.Plugin.IPrintPlugin Plugin(string name)
        {
            // Looks the plugin up by full type name in ComObj's plugin table and makes a new
            // instance, which the callers dispose.
            return ((PrintPluginInfo)ComObj.getInstance().m_Plugins["CALVITRA.Print.Plugin." + name]).CreateInstance();
        }

        [Theory]
        [InlineData("PrintAcrobat")]
        [InlineData("PrintVisio")]
        public void APluginRefusesAFileWithoutExtension(string name)
        {
            Program.Settings();
            string file = Path.Combine(dir, "README");
            File.WriteAllText(file, "readme\n");
            using (CALVITRA.Print.Plugin.IPrintPlugin p = Plugin(name))
                Assert.False(p.isPrint(file));
        }

        [Theory]
        [InlineData("PrintWord", "doc")]
        [InlineData("PrintVisio", "vsd")]
        public void OnePluginPrintsTheSameDocumentTwice(string name, string ext)
        {
            Program.Settings();
            string file = Path.Combine(dir, tag + "." + ext);
            File.WriteAllText(file, "p1\fp2\n");
            using (CALVITRA.Print.JobCtl.PrinterWatch pw = new CALVITRA.Print.JobCtl.PrinterWatch())
            using (CALVITRA.Print.Plugin.IPrintPlugin p = Plugin(name))
            {
                // One instance with one PrinterWatch prints twice, and both jobs must reach the
                // out folder.
                p.PrtWatch = pw;
                p.FileName = file;
                Assert.True(p.PrintOut());
                Assert.True(p.PrintOut());
            }
            Assert.Equal(2, Program.Printed(tag + "." + ext, 2).Length);
        }
    }
}
