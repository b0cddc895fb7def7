/*
 * Tests CALVITRA.CLib helpers that need no printer: path conversion relative to the application
 * folder, key-press character filters, range checks, joining a table, recursive file listing and
 * late-bound member access. It also covers list view sorting, the Log singleton's kinds and
 * roll-over, and the Msg singleton's silent answers. Tests that change a singleton restore it in
 * finally, since the same instance serves every later test in the run.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using CALVITRA.CLib;
using Xunit;

namespace AllPrint3.Tests
{
    public class LibTests
    {
        [Fact]
        public void RelativePathRoundTripsInsideAppFolderAndKeepsOutsidePaths()
        {
            string app = Lib.GetAppPath();
            // The application folder itself maps to "." and back; paths under it become .\ paths
            // with backslashes, and a path outside it, such as /var/tmp/x.log, passes through both
            // methods unchanged.
            Assert.Equal(".", Lib.GetRelativePath(app));
            Assert.Equal(app, Lib.GetAbsolutePath(Lib.GetRelativePath(app)));
            // An empty relative path resolves to a folder that exists.
            Assert.True(Directory.Exists(Lib.GetAbsolutePath("")));
            string inside = app + "\\logs\\a.log";
            Assert.Equal(".\\logs\\a.log", Lib.GetRelativePath(inside));
            Assert.Equal(inside, Lib.GetAbsolutePath(Lib.GetRelativePath(inside)));
            Assert.Equal("/var/tmp/x.log", Lib.GetRelativePath("/var/tmp/x.log"));
            Assert.Equal("/var/tmp/x.log", Lib.GetAbsolutePath("/var/tmp/x.log"));
        }

        [Fact]
        public void KeyFiltersAndRangeCheck()
        {
            Assert.True(Lib.IsFileNameChar('a'));
            // Backspace passes the file name and number filters alongside the allowed characters.
            Assert.True(Lib.IsFileNameChar('\b'));
            Assert.False(Lib.IsFileNameChar('*'));
            Assert.False(Lib.IsFileNameChar('\\'));
            // Folder names differ from file names by allowing the path separator and the drive
            // colon; ? is still refused.
            Assert.True(Lib.IsFolderNameChar('\\'));
            Assert.True(Lib.IsFolderNameChar(':'));
            Assert.False(Lib.IsFolderNameChar('?'));
            Assert.True(Lib.IsNumberChar('7'));
            Assert.True(Lib.IsNumberChar('\b'));
            Assert.False(Lib.IsNumberChar('x'));
            // Both bounds are inclusive: 0 in 0..300 and 1800 in 60..1800 pass, while 59 in
            // 60..1800 fails.
            Assert.True(Lib.chkNumberRange(0, 0, 300));
            Assert.True(Lib.chkNumberRange(1800, 60, 1800));
            Assert.False(Lib.chkNumberRange(59, 60, 1800));
        }

        [Fact]
        public void HashToStringJoinsWithComma()
        {
            Hashtable ht = new Hashtable();
            ht["印刷範囲"] = "[ﾍﾟｰｼﾞ]1-2";
            ht["PrinterName"] = "[ﾌﾟﾘﾝﾀ]P";
            // The values, not the keys, are joined with commas and no spaces; an empty table gives
            // an empty string.
            Assert.Equal("[ﾌﾟﾘﾝﾀ]P,[ﾍﾟｰｼﾞ]1-2", Lib.HashToString(ht));
            Assert.Equal("", Lib.HashToString(new Hashtable()));
        }

        [Fact]
        public void GetAllFilesWalksFolderBeforeSubfolders()
        {
            // sub/b.txt is written before a.txt, so the expected order cannot come from creation
            // order; the result holds full paths, with the folder's own files before those of its
            // subfolders.
            string root = Path.Combine(Path.GetTempPath(), "lib_allfiles_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            File.WriteAllText(Path.Combine(root, "sub", "b.txt"), "b");
            File.WriteAllText(Path.Combine(root, "a.txt"), "a");
            ArrayList files = new ArrayList();
            Lib.GetAllFiles(root, "*.*", ref files);
            Assert.Equal(new[] { Path.Combine(root, "a.txt"), Path.Combine(root, "sub", "b.txt") }, (string[])files.ToArray(typeof(string)));
            Directory.Delete(root, true);
        }

        /// <summary>
        /// An ordinary class with a property, a C# indexer, which reflection names Item, and a
        /// two-argument method, as targets for the late-binding helpers.
        /// </summary>
        public class Late
        {
            public int Count { get; set; }
            public int this[int i] { get { return i * 10; } }
            public string Join(string a, string b) { return a + "|" + b; }
        }

        [Fact]
        public void LateBindingHelpersReachMembersByName()
        {
            Late o = new Late();
            Lib.setBindingProperty(o, "Count", 3);
            Assert.Equal(3, (int)Lib.getBindingProperty(o, "Count"));
            Assert.Equal(20, (int)Lib.getBindingProperty(o, "Item", new object[] { 2 }));
            Assert.Equal("x|y", Lib.doBindingMethod(o, "Join", new object[] { "x", "y" }));
            // Named arguments map values by parameter name: b gets "x" and a gets "y", so Join
            // returns "y|x".
            Assert.Equal("y|x", Lib.doBindingMethod(o, "Join", new object[] { "x", "y" }, new[] { "b", "a" }));
            // For an ordinary object that is not a COM object, the helper returns 0.
            Assert.Equal(0, Lib.ReleaseComObject(o));
        }
    }

    public class ListViewItemComparerTests
    {
        static ListViewItem Row(string a, string size, string date)
        {
            return new ListViewItem(new[] { a, size, date });
        }

        [Fact]
        public void ModesCompareTextSizesAndDatesAndSameColumnReverses()
        {
            ListViewItemComparer c = new ListViewItemComparer();
            // Column 1 uses Integer mode, which reads sizes with their units: 900 KB sorts before
            // 1.2 MB, where text order would put "9" after "1".
            c.ColumnModes = new[] { ListViewItemComparer.ComparerMode.String, ListViewItemComparer.ComparerMode.Integer, ListViewItemComparer.ComparerMode.DateTime };
            ListViewItem x = Row("b", "900 KB", "2020/01/02 0:00:00");
            ListViewItem y = Row("a", "1.2 MB", "2019/12/31 0:00:00");

            // Column 0 compares text, so b sorts after a. Choosing column 1 sorts ascending, and
            // choosing it again reverses the sign. Moving to column 2 sorts ascending again, and
            // 2020/01/02 comes after 2019/12/31.
            c.Column = 0;
            Assert.True(c.Compare(x, y) > 0);
            c.Column = 1;
            Assert.True(c.Compare(x, y) < 0);
            c.Column = 1;
            Assert.True(c.Compare(x, y) > 0);
            c.Column = 2;
            Assert.True(c.Compare(x, y) > 0);
            // String is the enum's zero value, so a mode left unset compares as text.
            Assert.Equal(ListViewItemComparer.ComparerMode.String, default(ListViewItemComparer.ComparerMode));
        }
    }

    [Collection("Log")]
    public class LogTests
    {
        /// <summary>
        /// The log file is read back as Shift_JIS, the encoding the test expects Log to write.
        /// </summary>
        static readonly System.Text.Encoding SJIS = System.Text.Encoding.GetEncoding("shift_jis");

        [Fact]
        public void OutputBitsSelectKindsAndOversizeFileRollsToBak()
        {
            string file = Path.Combine(Path.GetTempPath(), "log_" + Guid.NewGuid().ToString("N") + ".log");
            Log log = Log.getInstance();
            log.FileName = file;
            // At 64 bytes the two entries written below already pass the limit, so the third write
            // rolls the file over.
            log.LogSize = 64;
            log.Backup = true;
            // Output is a bit mask of kinds: with ERROR|INFO, DEBUG, TRACE and Exclamation entries
            // write nothing, not even an empty file, while APPLICATION and INFO entries are
            // written.
            log.Output = Log.ERROR | Log.INFO;
            try
            {
                log.Out(Log.LogInfo.DEBUG, "m", "debug");
                log.Out(Log.LogInfo.TRACE, "m", "trace");
                log.Out(Log.LogInfo.Exclamation, "m", "warn");
                Assert.False(File.Exists(file));
                log.Out(Log.LogInfo.APPLICATION, "m", "app");
                log.Out(Log.LogInfo.INFO, "m", "info");
                string text = File.ReadAllText(file, SJIS);
                // Each entry carries its kind in brackets, then the module name in 【】, then the
                // message.
                Assert.Contains("[APPLICATION]【m】app", text);
                Assert.Contains("[INFO]【m】info", text);
                Assert.DoesNotContain("trace", text);

                // The file is now over LogSize, so this write first moves it to the .bak file
                // (Backup is on) and starts a new file without the old entries.
                log.Out(Log.LogInfo.ERROR, "m", "next");
                Assert.DoesNotContain("app", File.ReadAllText(file, SJIS));
                Assert.Contains("app", File.ReadAllText(file + ".bak", SJIS));
            }
            finally
            {
                // Output 0 turns logging off again for the shared singleton.
                log.Output = 0;
                File.Delete(file);
                File.Delete(file + ".bak");
            }
        }
    }

    [Collection("Log")]
    public class MsgTests
    {
        [Fact]
        public void NoMsgAnswersWithoutABox()
        {
            Msg msg = Msg.getInstance();
            msg.NoMsg = true;
            try
            {
                // With NoMsg set no box opens and each call returns a fixed answer: Yes, OK, No
                // for a Yes/No/Cancel box whose default is Button2, and OK for Infomation.
                Assert.Equal(DialogResult.Yes, msg.MsgYesNo(null, "q"));
                Assert.Equal(DialogResult.OK, msg.MsgOkCancel(null, "q"));
                Assert.Equal(DialogResult.No, msg.MsgYesNoCancel(null, "q", MessageBoxDefaultButton.Button2));
                Assert.Equal(DialogResult.OK, msg.Infomation(null, "i"));
            }
            finally
            {
                msg.NoMsg = false;
            }
        }
    }
}
