/*
 * Tests archive handling end to end. It covers ArchiveCtl packing and unpacking with the archiver
 * libraries listed by Lib.GetArchiveDllInfo, clean-up after a failed unpack, and the two ways a
 * zip reaches printing: from the command line and by adding it to the main window. Every zip is
 * built by the Zip helper, which packs a folder of two-page text files through the Zip32j.dll
 * entry, and the UnZip.dll entry unpacks it. Tests that go through Startup or the form first
 * register every library that has an extract command in ComObj's m_ExtractDll table, keyed by
 * extension.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVITRA.AllPrint;
using CALVITRA.CLib;
using Xunit;

namespace AllPrint3.Tests
{
    /// <summary>Archives through ArchiveDll.config, ArchiveCtl and the stand-in archiver libraries.</summary>
    public class ArchiveTests : FolderTest
    {

        /// <summary>
        /// Picks the one list entry whose library file has this name; Single throws when there is
        /// none or more than one, so a missing or doubled entry fails the test here.
        /// </summary>
        static Lib.ArchiveDllInfo Dll(string name)
        {
            return Lib.GetArchiveDllInfo().Single(i => i.FileName == name);
        }

        /// <summary>A zip made by the packing library from files in a folder of the test's.</summary>
        string Zip(string name, params string[] files)
        {
            // The source folder is named src_ plus the zip's name, so several zips can share the
            // test folder; the mask *.* packs every file in it.
            string src = Path.Combine(dir, "src_" + name);
            Directory.CreateDirectory(src);
            Program.Docs(src, files);
            string zip = Path.Combine(dir, name + ".zip");
            Lib.ArchiveDllInfo z = Dll("Zip32j.dll");
            using (ArchiveCtl ac = new ArchiveCtl(z.FileName, z.FunctionName))
                Assert.True(ac.Compress(z.CmdToCompressFolder, zip, src, "*.*"));
            return zip;
        }

        [Fact]
        public void CommandBuildingPacksAndUnpacksFoldersListsAndSpaces()
        {
            // The name "a b" puts a space in the zip path and in the folder it unpacks into.
            string zip = Zip("a b", "x.txt", "y.txt");
            Lib.ArchiveDllInfo u = Dll("UnZip.dll");
            using (ArchiveCtl ac = new ArchiveCtl(u.FileName, u.FunctionName))
            {
                Assert.True(ac.CheckArchive(zip));
                // A plain text file written by Docs is not taken for an archive.
                Assert.False(ac.CheckArchive(Program.Docs(dir, "plain.txt")[0]));
                // The target is given with a Windows backslash and still lands in "out dir"; the
                // unpack makes a folder named after the zip, "a b", inside it.
                Assert.True(ac.ExtractMakeDir(u.CmdToExtract, zip, dir + "\\out dir"));
            }
            Assert.Equal(new[] { "x.txt", "y.txt" }, Directory.GetFiles(Path.Combine(dir, "out dir", "a b")).Select(Path.GetFileName).OrderBy(n => n));

            // The second half packs the unpacked files as a list of single files instead of a
            // folder, then unpacks that zip into the test folder, where it gets its own "list"
            // folder; y.txt still holds the two pages Docs wrote, form feed included.
            Lib.ArchiveDllInfo z = Dll("Zip32j.dll");
            string listZip = Path.Combine(dir, "list.zip");
            using (ArchiveCtl ac = new ArchiveCtl(z.FileName, z.FunctionName))
                Assert.True(ac.Compress(z.CmdToCompressFile, listZip, Directory.GetFiles(Path.Combine(dir, "out dir", "a b"))));
            using (ArchiveCtl ac = new ArchiveCtl(u.FileName, u.FunctionName))
                Assert.True(ac.ExtractMakeDir(u.CmdToExtract, listZip, dir));
            Assert.Equal("page1\fpage2\n", File.ReadAllText(Path.Combine(dir, "list", "y.txt")));
        }

        [Fact]
        public void AFailedUnpackKeepsAFolderThatWasThereAndRemovesANewOne()
        {
            string zip = Zip("z", "x.txt");
            // "kept" exists before the unpack and holds a file of the test's own; "new" does not
            // exist yet.
            Directory.CreateDirectory(Path.Combine(dir, "kept"));
            File.WriteAllText(Path.Combine(dir, "kept", "mine.txt"), "mine");
            Lib.ArchiveDllInfo u = Dll("UnZip.dll");
            using (ArchiveCtl ac = new ArchiveCtl(u.FileName, u.FunctionName))
            {
                // A switch the library does not know: the checks pass and the unpacking fails.
                Assert.False(ac.ExtractMakeDir("-q", zip, dir, "kept"));
                Assert.False(ac.ExtractMakeDir("-q", zip, dir, "new"));
            }
            // After both failures the existing folder and its file are as they were, while the
            // folder the unpack would have made is gone.
            Assert.Equal("mine", File.ReadAllText(Path.Combine(dir, "kept", "mine.txt")));
            Assert.False(Directory.Exists(Path.Combine(dir, "new")));
        }

        [Fact]
        public void AListWithTwoFilesOfOneNameFailsWithoutSpoilingTheNextList()
        {
            Directory.CreateDirectory(Path.Combine(dir, "one"));
            Directory.CreateDirectory(Path.Combine(dir, "two"));
            // Both folders hold a file named same.txt, so the list below carries two entries with
            // one name.
            string[] one = Program.Docs(Path.Combine(dir, "one"), "same.txt");
            string[] two = Program.Docs(Path.Combine(dir, "two"), "same.txt");
            Lib.ArchiveDllInfo z = Dll("Zip32j.dll");
            using (ArchiveCtl ac = new ArchiveCtl(z.FileName, z.FunctionName))
            {
                // The list with the clash fails, and the next call on the same ArchiveCtl
                // succeeds, so the failure leaves nothing behind that spoils it.
                Assert.False(ac.Compress(z.CmdToCompressFile, Path.Combine(dir, "both.zip"), new[] { one[0], two[0] }));
                Assert.True(ac.Compress(z.CmdToCompressFile, Path.Combine(dir, "one.zip"), one));
            }
        }

        [Fact]
        public void AnsweringNoForAFileInAZipDropsTheCommandLineJob()
        {
            Program.Settings("<Document><WarringMsg>true</WarringMsg></Document>");
            foreach (Lib.ArchiveDllInfo i in Lib.GetArchiveDllInfo().Where(i => i.CmdToExtract.Length > 0))
                ComObj.getInstance().m_ExtractDll[i.Exten] = i;
            // Startup keeps its settings object in a private static field; it is set here by
            // reflection to the loaded SettingsCtl singleton before PrintFileAdd runs.
            typeof(Startup).GetField("m_setCtl", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, SettingsCtl.getInstance());
            // The zip holds only a.csv, and the settings link a print command to txt alone.
            string zip = Zip("mixed" + tag, "a.csv");
            // A Windows Forms timer ticks on the UI thread's message loop, which the modal box
            // keeps running while it waits. Polling every 100 ms therefore finds the box's No
            // button, and the timer stops on the first find so it clicks only once.
            Timer t = new Timer { Interval = 100 };
            t.Tick += (o, e) =>
            {
                // The question "このファイルは扱えません。継続しますか？" is answered No (the button's text in Mono's box).
                Button no = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<Button>()).FirstOrDefault(b => b.Text == "No");
                if (no == null) return;
                t.Stop();
                no.PerformClick();
            };
            // NoMsg is turned off so the box really opens, and it is set again in finally because
            // the other tests run with it on, as Program.Settings leaves it.
            Msg.getInstance().NoMsg = false;
            try
            {
                t.Start();
                using (PrintCtl pc = new PrintCtl(null))
                    Assert.False((bool)Program.Call(typeof(Startup), "PrintFileAdd", zip, pc, ""));
            }
            finally
            {
                Msg.getInstance().NoMsg = true;
            }
        }

        [Fact]
        public void CommandLineUnpacksAZipAndPrintsWhatIsInside()
        {
            // The zip is docs.zip in the test folder, which is the working folder of the run
            // below, so the bare name on the command line finds it.
            Zip("docs", tag + "1.txt", tag + "2.txt");
            // other.xml is a second settings file linking txt to the lp-print command; /ini names
            // it for the run.
            File.WriteAllText(Path.Combine(dir, "other.xml"), "<?xml version=\"1.0\" standalone=\"yes\"?><AllPrint><Link><Exten>txt</Exten><PrintCmd>"
                + System.Security.SecurityElement.Escape(Program.PrintCommand) + "</PrintCmd><EditCmd /></Link></AllPrint>");
            // Exit code 0 and exactly one job per file show that the zip was unpacked and each
            // text file inside it printed once.
            Assert.Equal(0, Program.RunExe(dir, "/p", "docs.zip", "/nomsg", "/ini", "other.xml"));
            Assert.Single(Program.Printed(tag + "1.txt", 1));
            Assert.Single(Program.Printed(tag + "2.txt", 1));
        }

        [Fact]
        public void AddingAZipToTheWindowUnpacksItIntoANewTab()
        {
            string fixedDir = Path.Combine(dir, "fixed");
            Directory.CreateDirectory(fixedDir);
            // With these settings the unpack goes into fixedDir, checked below through
            // fixedDir/docs/a.txt, and with Open set the folder also appears in explorer.log in
            // the spool.
            Program.Settings("<Extract><Shitei>true</Shitei><FolderName>" + fixedDir + "</FolderName><Open>true</Open></Extract>");
            foreach (Lib.ArchiveDllInfo i in Lib.GetArchiveDllInfo().Where(i => i.CmdToExtract.Length > 0))
                ComObj.getInstance().m_ExtractDll[i.Exten] = i;
            string zip = Zip("docs", "a.txt", "b.txt");
            ComObj.getInstance().m_CmdLine = new CmdLine();
            using (frmDocPrint form = new frmDocPrint())
            {
                TabControl tabs = Program.Field<TabControl>(form, "tabFile");
                // s_FileAdd is private, hence Program.Call; adding the zip to the selected tab
                // opens a second tab that lists the unpacked files, read here through the form's
                // private m_TabCon.
                Program.Call(form, "s_FileAdd", new[] { zip }, tabs.SelectedTab);
                Assert.Equal(2, tabs.TabCount);
                ListView list = Program.Field<TabCon>(form, "m_TabCon").GetListView();
                Assert.Equal(new[] { "a.txt", "b.txt" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n));
            }
            Assert.True(File.Exists(Path.Combine(fixedDir, "docs", "a.txt")));
            Assert.Contains(fixedDir, File.ReadAllText(Path.Combine(Program.Spool, "explorer.log")));
        }
    }
}
