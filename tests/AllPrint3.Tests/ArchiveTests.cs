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

        static Lib.ArchiveDllInfo Dll(string name)
        {
            return Lib.GetArchiveDllInfo().Single(i => i.FileName == name);
        }

        /// <summary>A zip made by the packing library from files in a folder of the test's.</summary>
        string Zip(string name, params string[] files)
        {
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
            string zip = Zip("a b", "x.txt", "y.txt");
            Lib.ArchiveDllInfo u = Dll("UnZip.dll");
            using (ArchiveCtl ac = new ArchiveCtl(u.FileName, u.FunctionName))
            {
                Assert.True(ac.CheckArchive(zip));
                Assert.False(ac.CheckArchive(Program.Docs(dir, "plain.txt")[0]));
                Assert.True(ac.ExtractMakeDir(u.CmdToExtract, zip, dir + "\\out dir"));
            }
            Assert.Equal(new[] { "x.txt", "y.txt" }, Directory.GetFiles(Path.Combine(dir, "out dir", "a b")).Select(Path.GetFileName).OrderBy(n => n));

            Lib.ArchiveDllInfo z = Dll("Zip32j.dll");
            string listZip = Path.Combine(dir, "list.zip");
            using (ArchiveCtl ac = new ArchiveCtl(z.FileName, z.FunctionName))
                Assert.True(ac.Compress(z.CmdToCompressFile, listZip, Directory.GetFiles(Path.Combine(dir, "out dir", "a b"))));
            using (ArchiveCtl ac = new ArchiveCtl(u.FileName, u.FunctionName))
                Assert.True(ac.ExtractMakeDir(u.CmdToExtract, listZip, dir));
            Assert.Equal("page1\fpage2\n", File.ReadAllText(Path.Combine(dir, "list", "y.txt")));
        }

        [Fact]
        public void CommandLineUnpacksAZipAndPrintsWhatIsInside()
        {
            Zip("docs", tag + "1.txt", tag + "2.txt");
            File.WriteAllText(Path.Combine(dir, "other.xml"), "<?xml version=\"1.0\" standalone=\"yes\"?><AllPrint><Link><Exten>txt</Exten><PrintCmd>"
                + System.Security.SecurityElement.Escape(Program.PrintCommand) + "</PrintCmd><EditCmd /></Link></AllPrint>");
            Assert.Equal(0, Program.RunExe(dir, "/p", "docs.zip", "/nomsg", "/ini", "other.xml"));
            Assert.Single(Program.Printed(tag + "1.txt", 1));
            Assert.Single(Program.Printed(tag + "2.txt", 1));
        }

        [Fact]
        public void AddingAZipToTheWindowUnpacksItIntoANewTab()
        {
            string fixedDir = Path.Combine(dir, "fixed");
            Directory.CreateDirectory(fixedDir);
            Program.Settings("<Extract><Shitei>true</Shitei><FolderName>" + fixedDir + "</FolderName><Open>true</Open></Extract>");
            foreach (Lib.ArchiveDllInfo i in Lib.GetArchiveDllInfo().Where(i => i.CmdToExtract.Length > 0))
                ComObj.getInstance().m_ExtractDll[i.Exten] = i;
            string zip = Zip("docs", "a.txt", "b.txt");
            ComObj.getInstance().m_CmdLine = new CmdLine();
            using (frmDocPrint form = new frmDocPrint())
            {
                TabControl tabs = Program.Field<TabControl>(form, "tabFile");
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
