using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVITRA.AllPrint;
using Xunit;

namespace AllPrint3.Tests
{
    /// <summary>The window's jobs, through frmDocPrint as the program starts it.</summary>
    public class WindowTests : FolderTest
    {
        frmDocPrint form;

        /// <summary>Starts the window in the test's folder; files are given by name, as a user in that folder would.</summary>
        frmDocPrint Start(params string[] files)
        {
            // Files are passed by name only, so the window finds them only with dir as the current
            // directory.
            Directory.SetCurrentDirectory(dir);
            ComObj.getInstance().m_CmdLine = new CmdLine();
            ComObj.getInstance().m_CmdLine.setCommandLine(files.Select(Path.GetFileName).ToArray());
            form = new frmDocPrint();
            Application.DoEvents();
            return form;
        }

        public override void Dispose()
        {
            // The form goes before the folder is deleted.
            if (form != null) { form.Dispose(); }
            base.Dispose();
        }

        TabControl Tabs { get { return Program.Field<TabControl>(form, "tabFile"); } }
        ListView List { get { return ((TabCon)Program.Field<TabCon>(form, "m_TabCon")).GetListView(); } }

        void Act(string action)
        {
            // E_ACT is a private nested enum, and actions are its member names parsed at run time.
            // A renamed member fails only when the test runs.
            Type e = typeof(frmDocPrint).GetNestedType("E_ACT", System.Reflection.BindingFlags.NonPublic);
            Program.Call(form, "execAction", Enum.Parse(e, action));
            Application.DoEvents();
        }

        [Fact]
        public void PlainStartShowsUntitledTabWithDefaultPrinter()
        {
            Program.Settings();
            Start();
            Assert.Equal(new[] { "無題(1)" }, Tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
            Assert.Equal("AllPrint", Program.Field<ComboBox>(form, "cboPrinter").Text);
        }

        [Fact]
        public void FileArgumentsFillATabWithTypeAndSize()
        {
            Program.Settings();
            string[] docs = Program.Docs(dir, "b.txt", "a.txt");
            Start(docs);
            Assert.Equal(new[] { "b.txt", "a.txt" }, List.Items.Cast<ListViewItem>().Select(i => i.Text));
            // Column 3 shows the type and column 2 the size. The 12-byte file shows as 1 KB, so
            // sizes are rounded up.
            Assert.Equal("TXT ファイル", List.Items[0].SubItems[3].Text);
            Assert.Equal("1 KB", List.Items[0].SubItems[2].Text);
        }

        [Fact]
        public void ListEditingSelectsClearsMovesAndSorts()
        {
            Program.Settings();
            Start(Program.Docs(dir, "b.txt", "a.txt", "c.txt"));
            Act("全選択");
            Act("全解除");
            Assert.Empty(List.SelectedItems);
            Act("全選択");
            Assert.Equal(3, List.SelectedItems.Count);
            Act("全解除");
            List.Items[1].Selected = true;
            // The selected second item moves to the top: b,a,c becomes a,b,c.
            Act("UP");
            Assert.Equal("a.txt", List.Items[0].Text);
            // A click on column 0 sorts by name.
            Program.Call(Program.Field<TabCon>(form, "m_TabCon"), "ColumnClick", List, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "a.txt", "b.txt", "c.txt" }, List.Items.Cast<ListViewItem>().Select(i => i.Text));
            Act("全解除");
            List.Items[0].Selected = true;
            List.Items[1].Selected = true;
            // a and b are selected and removed, leaving c.
            Act("一覧から文書を削除");
            Assert.Equal(new[] { "c.txt" }, List.Items.Cast<ListViewItem>().Select(i => i.Text));
            Act("一覧のクリア");
            Assert.Empty(List.Items);
        }

        [Fact]
        public void DroppedFilesAreAddedSortedAndUnprintableOnesAreRefused()
        {
            // With WarringMsg on, the refused file is recorded in the log file that the test
            // reads.
            Program.Settings("<Document><WarringMsg>true</WarringMsg></Document>");
            Start();
            string[] docs = Program.Docs(dir, "b.txt", "a.txt", "c.csv");
            DataObject data = new DataObject(DataFormats.FileDrop, docs);
            Program.Call(form, "EV_lstFile_DragDrop", List, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));
            // Dropped files are shown sorted. c.csv has no link command and is left out.
            Assert.Equal(new[] { "a.txt", "b.txt" }, List.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Contains("このファイルは扱えません", File.ReadAllText(ComObj.getInstance().m_LogFile, System.Text.Encoding.GetEncoding("shift_jis")));
        }

        [Fact]
        public void PrintSettingsDialogStoresAPageRangeAndClearRemovesIt()
        {
            Program.Settings();
            Start(Program.Docs(dir, "a.txt"));
            // The action opens a dialog and returns only once it is closed, so the timer fills the
            // dialog and presses OK.
            Timer t = new Timer { Interval = 200 };
            t.Tick += (o, e) =>
            {
                CALVITRA.Print.Plugin.PrintFormBase f = Application.OpenForms.OfType<CALVITRA.Print.Plugin.PrintFormBase>().FirstOrDefault();
                if (f == null) return;
                t.Stop();
                f.rdo印刷ページ_ページ範囲.Checked = true;
                f.txt印刷範囲.Text = "1-2";
                ((Button)typeof(CALVITRA.Print.Plugin.PrintFormBase).GetField("btnOK", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f)).PerformClick();
            };
            t.Start();
            Act("印刷設定");
            // Column 6 shows the print range. Clear empties it.
            Assert.Equal("[ﾍﾟｰｼﾞ]1-2", List.Items[0].SubItems[6].Text);
            Act("印刷設定クリア");
            Assert.Equal("", List.Items[0].SubItems[6].Text);
        }

        [Fact]
        public void OpeningADocumentStartsItsEditorCommand()
        {
            string opened = Path.Combine(dir, "opened.txt");
            // <filename> becomes $0 of sh -c, so the editor command writes the document's path
            // into opened.
            Program.Settings("", "\"/bin/sh\" -c \"printf %s \\\"$0\\\" > " + opened + "\" <filename>");
            Start();
            Program.Call(form, "s_FileAdd", Program.Docs(dir, "a.txt"), Tabs.SelectedTab);
            // The active index chooses which document the action opens.
            typeof(frmDocPrint).GetField("m_intActiveIndex", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, 0);
            Act("文書を開く");
            // The editor runs as a separate process, so the test polls for up to 5 s.
            for (int i = 0; i < 50 && !File.Exists(opened); i++) System.Threading.Thread.Sleep(100);
            Assert.StartsWith(dir, File.ReadAllText(opened));
            Assert.EndsWith("a.txt", File.ReadAllText(opened));
        }

        [Fact]
        public void RenamingATabRejectsADuplicateName()
        {
            Program.Settings();
            Start();
            Program.Call(form, "f_AddTab", "second");
            Act("タブ名前変更");
            TextBox box = Program.Field<TextBox>(form, "txtTabNameInput");
            box.Text = "無題(1)";
            // Return confirms the name. The name of the first tab is refused, so the selected tab
            // keeps "second".
            Program.Call(form, "EV_txtTabNameInput_KeyDown", box, new KeyEventArgs(Keys.Return));
            Assert.Equal("second", Tabs.SelectedTab.Text);
            box.Text = "renamed";
            Program.Call(form, "EV_txtTabNameInput_KeyDown", box, new KeyEventArgs(Keys.Return));
            Assert.Equal("renamed", Tabs.SelectedTab.Text);
            Assert.False(box.Visible);
        }

        /// <summary>Drops data on the middle of a tab's header, as a drag from the list or a tab does.</summary>
        void DropOnTab(int index, object data, int keyState)
        {
            System.Drawing.Rectangle r = Tabs.GetTabRect(index);
            // DragEventArgs carries screen coordinates, so the middle of the tab header is
            // converted to screen.
            System.Drawing.Point p = Tabs.PointToScreen(new System.Drawing.Point(r.Left + r.Width / 2, r.Top + r.Height / 2));
            DataObject d = new DataObject();
            // Stored under the data's own type, an ArrayList of items or a TabPage, which the
            // handler tells apart.
            d.SetData(data.GetType(), data);
            Program.Call(form, "EV_tabFile_DragDrop", Tabs, new DragEventArgs(d, keyState, p.X, p.Y, DragDropEffects.All, DragDropEffects.Move));
        }

        [Fact]
        public void DroppingItemsOrATabOnAnotherTabCopiesOrMergesThem()
        {
            Program.Settings();
            Start();
            Program.Call(form, "s_FileAdd", Program.Docs(dir, "a.txt"), Tabs.SelectedTab);
            // The item's Tag is its index in m_FileInfoList under the tab's handle.
            FileInfoList.FileInformation fi = Program.Field<FileInfoList>(form, "m_FileInfoList").GetFileFromList(Tabs.SelectedTab.Handle, (int)List.Items[0].Tag);
            Program.Call(form, "f_AddTab", "second");
            Tabs.SelectedIndex = 0;
            // Key state 8 is Ctrl. Dropping the item copies it to the second tab and selects that
            // tab.
            DropOnTab(1, new System.Collections.ArrayList { fi }, 8);
            Assert.Equal(1, Tabs.SelectedIndex);
            Assert.Equal("a.txt", List.Items[0].Text);

            TabPage second = Tabs.TabPages[1];
            Program.Call(form, "s_FileAdd", Program.Docs(dir, "b.txt"), second);
            // A tab dropped with no keys merges into the target: the second tab goes, and its a
            // and b follow the first tab's a.
            DropOnTab(0, second, 0);
            Assert.Equal(new[] { "無題(1)" }, Tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
            Assert.Equal(new[] { "a.txt", "a.txt", "b.txt" }, List.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void RefreshShowsTheDocumentsCurrentSize()
        {
            Program.Settings();
            Start();
            string[] docs = Program.Docs(dir, "a.txt");
            Program.Call(form, "s_FileAdd", docs, Tabs.SelectedTab);
            File.WriteAllText(docs[0], new string('x', 5000));
            Act("更新");
            Assert.Equal("5 KB", List.Items[0].SubItems[2].Text);
        }

        [Fact]
        public void WithNoTabThereIsNoListItemUnderTheMouse()
        {
            TabControl none = new TabControl();
            // With no tab, this gives null rather than throwing.
            Assert.Null(new TabCon(ref none).GetListViewItem());
        }

        [Fact]
        public void TabsAddAndDeleteWithinTheLicenceLimit()
        {
            Program.Settings();
            Start();
            Assert.True((bool)Program.Call(form, "f_AddTab"));
            Assert.Equal(2, Tabs.TabCount);
            // Without a key, a third tab is refused.
            Assert.False((bool)Program.Call(form, "f_AddTab"));
            Assert.Equal(2, Tabs.TabCount);
            Act("タブの削除");
            Assert.Equal(1, Tabs.TabCount);
        }

        [Fact]
        public void AddingTheEleventhFileIsRefusedWithoutAKey()
        {
            Program.Settings();
            Start();
            string[] docs = Program.Docs(dir, Enumerable.Range(1, 11).Select(i => "d" + i.ToString("00") + ".txt").ToArray());
            Program.Call(form, "s_FileAdd", docs, Tabs.SelectedTab);
            // The eleventh file is refused. No licence file in bin confirms that no key applied.
            Assert.Equal(10, List.Items.Count);
            Assert.False(File.Exists(Path.Combine(Program.Root, "bin", "AllPrint3.lic")));
        }

        [Fact]
        public void SavedListOpensIntoANewTab()
        {
            Program.Settings();
            Start(Program.Docs(dir, "a.txt", "b.txt"));
            string lst = Path.Combine(dir, "saved.lst");
            Program.Call(form, "s_文書リストを保存_書込み", lst);
            Act("一覧のクリア");
            // The list opens into a new tab beside the cleared one, so there are two tabs.
            Program.Call(form, "s_文書リストをリストへ設定", lst);
            Assert.Equal(2, Tabs.TabCount);
            Assert.Equal(2, List.Items.Count);
            Assert.Equal("b.txt", List.Items[1].Text);
        }

        [Fact]
        public void ClosingSavesAllTabsAndTheNextStartReloadsThem()
        {
            Program.Settings();
            Start(Program.Docs(dir, "a.txt"));
            Program.Call(form, "f_AddTab", "second");
            Program.Call(form, "s_FileAdd", Program.Docs(dir, "b.txt"), Tabs.SelectedTab);
            // Closing writes every tab to the list file. Settings deleted that file, so the first
            // start had no saved tabs.
            form.Close();
            form.Dispose();
            Assert.True(File.Exists(ComObj.getInstance().m_ListFile));
            Start();
            Assert.Equal(new[] { "無題(1)", "second" }, Tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
            Tabs.SelectedIndex = 1;
            Assert.Equal("b.txt", List.Items[0].Text);
        }

        [Fact]
        public void OpeningAFoldersDocumentRecordsItForExplorer()
        {
            Program.Settings();
            Start();
            Program.Call(form, "s_FileAdd", Program.Docs(dir, "a.txt"), Tabs.SelectedTab);
            string log = Path.Combine(Program.Spool, "explorer.log");
            File.Delete(log);
            List.Items[0].Selected = true;
            Act("文書のあるフォルダを開く");
            for (int i = 0; i < 50 && !File.Exists(log); i++) System.Threading.Thread.Sleep(100);
            // The folder-open action leaves the folder path, as one line, in explorer.log under
            // the spool folder.
            Assert.Equal(dir + "\n", File.ReadAllText(log));
        }

        [Fact]
        public void PrintingTheTabSendsEachDocumentToTheQueue()
        {
            Program.Settings();
            // Unique names keep each title from matching a spool file of another run.
            string[] docs = Program.Docs(dir, "w1-" + Guid.NewGuid().ToString("N") + ".txt", "w2-" + Guid.NewGuid().ToString("N") + ".txt");
            Start(docs);
            Act("一覧文書印刷");
            Assert.Single(Program.Printed(Path.GetFileName(docs[0]).Replace('/', '_'), 1));
            Assert.Single(Program.Printed(Path.GetFileName(docs[1]).Replace('/', '_'), 1));
        }
    }
}

namespace AllPrint3.Tests
{
    /// <summary>
    /// Not a FolderTest: these tests have no temporary folder of their own.
    /// </summary>
    public class SettingsDialogTests
    {
        [Fact]
        public void DesktopShortcutButtonsCreateAndDeleteTheShortcut()
        {
            Program.Settings();
            string lnk = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "AllPrint3.lnk");
            using (frm環境設定 dlg = new frm環境設定())
            {
                Program.Call(dlg, "EV_その他_Button_Click", Program.Field<Button>(dlg, "btnその他_デスクトップ開く_作成"), EventArgs.Empty);
                Assert.Contains("TargetPath=" + ComObj.getInstance().m_AppFileName, File.ReadAllText(lnk));
                Program.Call(dlg, "EV_その他_Button_Click", Program.Field<Button>(dlg, "btnその他_デスクトップ開く_削除"), EventArgs.Empty);
                Assert.False(File.Exists(lnk));
            }
        }

        [Theory]
        [InlineData("EV_起動終了_TxtBox_KeyPress", "txt起動終了_幅")]
        [InlineData("EV_その他_TxtBox_KeyPress", "txtその他_印刷間隔")]
        public void NumberBoxesRefuseLettersAndTakeDigits(string handler, string box)
        {
            Program.Settings();
            using (frm環境設定 dlg = new frm環境設定())
            {
                // Handled true means the key was refused.
                KeyPressEventArgs letter = new KeyPressEventArgs('x'), digit = new KeyPressEventArgs('1');
                Program.Call(dlg, handler, Program.Field<TextBox>(dlg, box), letter);
                Program.Call(dlg, handler, Program.Field<TextBox>(dlg, box), digit);
                Assert.True(letter.Handled);
                Assert.False(digit.Handled);
            }
        }

        /// <summary>Edits the association row of the extension through the 変更 dialog, as a user does.</summary>
        static void EditAssociation(frm環境設定 dlg, string row, string exten, string command)
        {
            ListView list = Program.Field<ListView>(dlg, "lvw関連付け_リスト");
            // Mono keeps a selection only once the list has its window.
            if (list.Handle != IntPtr.Zero) list.Items.Cast<ListViewItem>().Single(i => i.Text == row).Selected = true;
            Timer t = new Timer { Interval = 100 };
            t.Tick += (o, e) =>
            {
                frmExten f = Application.OpenForms.OfType<frmExten>().FirstOrDefault();
                if (f == null) return;
                t.Stop();
                f.txt拡張子.Text = exten;
                f.txt印刷時起動コマンド.Text = command;
                f.btn登録.PerformClick();
            };
            t.Start();
            // EditList opens frmExten and waits for it, so the timer fills it and registers.
            Program.Call(dlg, "EditList");
        }

        [Fact]
        public void EditingAnAssociationReplacesItsRowAndTakesACaseOnlyChange()
        {
            Program.Settings();
            using (frm環境設定 dlg = new frm環境設定())
            {
                ListView list = Program.Field<ListView>(dlg, "lvw関連付け_リスト");
                // A change in case only keeps the txt row and takes the new command.
                EditAssociation(dlg, "txt", "TXT", "\"/bin/true\" <filename>");
                Assert.Equal("\"/bin/true\" <filename>", list.Items.Cast<ListViewItem>().Single(i => i.Text == "txt").SubItems[1].Text);
                // A new extension replaces the row instead of adding one.
                EditAssociation(dlg, "txt", "log", "\"/bin/true\" <filename>");
                Assert.Equal(new[] { "log" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void LeavingThePluginFolderBoxKeepsThePluginChecks()
        {
            Program.Settings();
            using (frm環境設定 dlg = new frm環境設定())
            {
                ListView plugins = Program.Field<ListView>(dlg, "lvwプラグイン_リスト");
                plugins.Items[0].Checked = false;
                // Validating the folder box must not reset the plugin checks.
                Program.Call(dlg, "EV_プラグイン_TxtBox_Validating", Program.Field<TextBox>(dlg, "txtプラグイン_フォルダ"), new System.ComponentModel.CancelEventArgs());
                Assert.False(plugins.Items[0].Checked);
            }
        }

        [Fact]
        public void SaveButtonWritesTheSettingsFile()
        {
            Program.Settings();
            using (frm環境設定 dlg = new frm環境設定())
            {
                Program.Field<TextBox>(dlg, "txtその他_最大タブ数").Text = "5";
                // Saved while the dialog is open. The reload below proves TabNum came from the
                // file and that the txt link was kept.
                Program.Call(dlg, "設定保存");
            }
            SettingsCtl.getInstance().LoadSettings();
            Assert.Equal(5, SettingsCtl.getInstance().Other.TabNum);
            Assert.Contains("txt", SettingsCtl.getInstance().Link.PrintCmd.Keys.Cast<string>());
        }
    }
}
