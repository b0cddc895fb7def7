/*
 * Tests check the rules the print jobs rely on: command-line switches, the plain-text and XML list
 * formats, the settings round trip, licence limits without a key, link-command splitting, plugin
 * ordering and the dialog's page-range check. Most tests call Program.Settings() first, then work
 * on shared singletons such as SettingsCtl, PrintPluginMng, LicenseCtl and Msg. The plugin test
 * reloads settings in a finally block so its additions don't carry into later tests. The list
 * tests write their files under the folder supplied by FolderTest.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CALVITRA.AllPrint;
using CALVITRA.CLib;
using Xunit;

namespace AllPrint3.Tests
{
    /// <summary>The rules the jobs rest on: options, list formats, settings, licence, link commands.</summary>
    public class RulesTests : FolderTest
    {

        /// <summary>
        /// Each call builds a new CmdLine, so switches from one parsed line cannot affect an
        /// assertion on another.
        /// </summary>
        static CmdLine Parse(params string[] args)
        {
            CmdLine c = new CmdLine();
            c.setCommandLine(args);
            return c;
        }

        [Fact]
        public void CommandLineOptions()
        {
            // Both file names after /p are collected until the next switch, and the printer, page
            // and /nomsg values are stored separately.
            CmdLine c = Parse("/p", "a.txt", "b.txt", "/printer", "P2", "/page", "1-2", "/nomsg");
            Assert.True(c.IsParmPrintFile());
            Assert.Equal(new[] { "a.txt", "b.txt" }, c.upFile);
            Assert.Equal("P2", c.upPrinter);
            Assert.Equal("1-2", c.upPage);
            Assert.True(c.IsParmNoMsg());
            // A reversed range such as "3-1" is not accepted as a page option, and /nomsg given
            // alone, without /p, is not reported.
            Assert.False(Parse("/p", "a.txt", "/page", "3-1").IsParmPage());
            Assert.False(Parse("/nomsg").IsParmNoMsg());

            // After /p, -L marks the next argument as a list file, which is stored in upPrintList
            // rather than upFile.
            CmdLine l = Parse("/p", "-L", "x.lst");
            Assert.True(l.IsParmPrintList());
            Assert.Equal("x.lst", l.upPrintList[0]);
            Assert.True(Parse("/list", "y.lst").IsParmOpenList());
            Assert.True(Parse("a.txt", "b.txt").IsParmFile());
            // A trailing /ini and its value do not become file entries, so upFile still holds
            // exactly the two names.
            Assert.Equal(new[] { "a.txt", "b.txt" }, Parse("a.txt", "b.txt", "/ini", "s.xml").upFile);
            Assert.Equal("s.xml", Parse("/ini", "s.xml").upIniFile);
        }

        [Fact]
        public void PlainTextListSkipsCommentsAndQuotes()
        {
            Program.Settings();
            string[] docs = Program.Docs(dir, "a.txt", "b c.txt");
            string lst = Path.Combine(dir, "plain.txt");
            // The list has a comment line starting with an apostrophe, a quoted path, a blank line
            // and an unquoted path containing a space; only the two paths must survive. It is
            // written in shift_jis.
            File.WriteAllText(lst, "'comment\n\"" + docs[0] + "\"\n\n" + docs[1] + "\n", Encoding.GetEncoding("shift_jis"));
            FileList fl = new FileList();
            using (clsProgressDlg dlg = new clsProgressDlg()) Assert.True(fl.getList(lst, dlg));
            // A plain list has no tab names, so every file lands in one tab with the fixed default
            // name asserted below.
            FileList.FILE_LIST tab = (FileList.FILE_LIST)fl.getData()[0];
            Assert.Equal("無題", tab.tabName);
            Assert.Equal(docs, tab.files.Cast<FileInfoList.FileInformation>().Select(f => f.FileName));
        }

        [Fact]
        public void XmlListKeepsTabsSelectedTabAndPrintSettings()
        {
            Program.Settings();
            string[] docs = Program.Docs(dir, "a.txt");
            string lst = Path.Combine(dir, "x.lst");
            // Two projects are written: the first holds one file with a confirm flag, a page count
            // and a print range, and the second holds no files. The selected-tab element is 1.
            File.WriteAllText(lst, "<?xml version=\"1.0\" encoding=\"Shift_JIS\"?><AllPrint><選択タブ>1</選択タブ>"
                + "<プロジェクト><タブ名>one</タブ名><File><ファイル名>" + docs[0] + "</ファイル名><確認>true</確認><TotalPage>3</TotalPage>"
                + "<印刷設定><印刷範囲>1-2</印刷範囲></印刷設定></File></プロジェクト>"
                + "<プロジェクト><タブ名>two</タブ名></プロジェクト></AllPrint>", Encoding.GetEncoding("shift_jis"));
            FileList fl = new FileList();
            using (clsProgressDlg dlg = new clsProgressDlg()) Assert.True(fl.getList(lst, dlg));
            // The empty second project still produces a tab, which keeps the tab count at two.
            Assert.Equal(new[] { "one", "two" }, fl.getData().Cast<FileList.FILE_LIST>().Select(t => t.tabName));
            Assert.Equal(1, fl.getSelectTabNo());
            FileInfoList.FileInformation fi = ((FileList.FILE_LIST)fl.getData()[0]).getFile(0);
            Assert.True(fi.Confirm);
            Assert.Equal(3, fi.TotalPage);
            // The shown property is the stored range with a prefix added in front of it.
            Assert.Equal("[ﾍﾟｰｼﾞ]1-2", fi.getShowPropertys()["印刷範囲"]);
        }

        [Fact]
        public void SettingsSurviveSaveAndLoad()
        {
            Program.Settings();
            SettingsCtl s = SettingsCtl.getInstance();
            s.Other.PrintTimeOut = 90;
            s.Document.ExtenFilter = "txt,doc";
            s.Link.PrintCmd["log"] = "\"/bin/true\" <filename>";
            // An empty edit command is saved alongside the print command and does not disturb the
            // reload.
            s.Link.EditCmd["log"] = "";
            s.SaveSettings();
            s.LoadSettings();
            Assert.Equal(90, s.Other.PrintTimeOut);
            Assert.Equal("txt,doc", s.Document.ExtenFilter);
            Assert.Equal("\"/bin/true\" <filename>", s.Link.PrintCmd["log"]);
            // On disk the plugin folder is stored as ".", and after loading it resolves to the
            // application path.
            Assert.Equal(Lib.GetAppPath(), s.Plugin.Folder);
            Assert.Contains("<Folder>.</Folder>", File.ReadAllText(ComObj.getInstance().m_XmlFile));
        }

        [Fact]
        public void LicenceAllowsTwoTabsAndTenFilesWithoutAKey()
        {
            // Suppressing messages keeps the failing licence checks from opening dialogs.
            Msg.getInstance().NoMsg = true;
            LicenseCtl lc = LicenseCtl.getInstance();
            Assert.False(lc.CheckKey());
            // With no key, a count of 1 passes and 2 fails for tabs, and 9 passes and 10 fails for
            // files.
            Assert.True(lc.CheckLicenseTab(null, 1));
            Assert.False(lc.CheckLicenseTab(null, 2));
            Assert.True(lc.CheckLicenseFile(null, 9));
            Assert.False(lc.CheckLicenseFile(null, 10));
        }

        [Fact]
        public void LinkCommandSplitsProgramAndFillsPlaceholders()
        {
            Program.Settings();
            CALVITRA.AllPrint.Setting.Link link = SettingsCtl.getInstance().Link;
            link.PrintCmd["abc"] = "\"/opt/p q/print\" -d <printer> <filename>";
            // The quotes around the program path are removed, keeping its space. The lookup finds
            // "abc" when asked for "ABC".
            Assert.Equal("/opt/p q/print", link.GetPrintExe("ABC"));
            // The printer placeholder becomes "AllPrint". The file name is quoted only when it
            // contains a space, as the next line shows.
            Assert.Equal("-d AllPrint \"/d/a b.abc\"", link.GetPrintOption("/d/a b.abc"));
            Assert.Equal("-d AllPrint /d/ab.abc", link.GetPrintOption("/d/ab.abc"));
            // An unconfigured extension, or a file with no extension, gives an empty string.
            Assert.Equal("", link.GetPrintExe("pdf"));
            Assert.Equal("", link.GetPrintOption("/d/README"));
            Assert.Equal("", link.GetEditOption("/d/README"));
            link.PrintCmd["q"] = "/usr/bin/lp -d <printer> <filename>";
            // Without quotes, the program is the first space-separated token.
            Assert.Equal("/usr/bin/lp", link.GetPrintExe("q"));
            Assert.Equal("-d AllPrint /d/a.q", link.GetPrintOption("/d/a.q"));
        }

        [Fact]
        public void PluginOrderRanksKnownPluginsAndKeepsOtherOnesAndTheirFlags()
        {
            Program.Settings();
            PrintPluginMng ppm = PrintPluginMng.getInstance();
            try
            {
                ppm.Add("Extra.One");
                ppm.Add("Extra.Two");
                // Setting an unknown name through the indexer adds it with its flag. After
                // sorting, the three extras come last in reverse order of addition, and
                // Extra.Three keeps false.
                ppm["Extra.Three"] = false;
                ppm.Sort();
                string[] order = Enumerable.Range(0, ppm.Count).Select(i => ppm[i]).ToArray();
                Assert.Equal("CALVITRA.Print.Plugin.PrintCommand", order[0]);
                Assert.Equal(new[] { "Extra.Three", "Extra.Two", "Extra.One" }, order.Skip(order.Length - 3));
                Assert.False(ppm["Extra.Three"]);
            }
            finally
            {
                SettingsCtl.getInstance().LoadSettings();
            }
        }

        [Fact]
        public void PageRangeCheckOfThePluginDialog()
        {
            Msg.getInstance().NoMsg = true;
            using (CALVITRA.Print.Plugin.PrintFormBase f = new CALVITRA.Print.Plugin.PrintFormBase())
            {
                // Checking the range option makes ErrorCheck validate the range text. The helper
                // returns true when the check reports an error.
                f.rdo印刷ページ_ページ範囲.Checked = true;
                Func<string, bool> invalid = t => { f.txt印刷範囲.Text = t; return (bool)Program.Call(f, "ErrorCheck"); };
                // A comma list and a one-page range pass; empty, reversed, open-ended, "12345" and
                // letters are rejected.
                Assert.False(invalid("1-3,5"));
                Assert.False(invalid("4-4"));
                Assert.True(invalid(""));
                Assert.True(invalid("8-4"));
                Assert.True(invalid("1-"));
                Assert.True(invalid("12345"));
                Assert.True(invalid("a"));
            }
        }
    }
}
