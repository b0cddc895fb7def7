/*
 * Main window of a batch document-printing tool: files are grouped into tabs, each holding its own
 * list view driven by m_TabCon, and every file's record (name, page count, print options) lives in
 * m_FileInfoList keyed by the tab page's handle plus a per-tab file number kept in each row's Tag.
 * All buttons, menu items and toolbar buttons go through EV_BUTTON_Click or EV_TOOLBAR_ButtonClick
 * to execAction, which hands off to one do… method per E_ACT value. Files arrive from the open
 * dialog, drag and drop, the command line or saved list files, and f_FileAdd decides per extension
 * whether each one is listed, caching the verdict in m_htExten. Printing collects FileInformation
 * records and passes them to PrintCtl with the chosen printer and copy count. On close the tabs
 * are written to an XML list file, and init reads it back on the next start.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Text;

using CALVITRA;
using CALVITRA.Print;
using CALVITRA.Print.JobCtl;
using CALVITRA.Print.Plugin;
using CALVITRA.AllPrint;
using CALVITRA.AllPrint.Setting;
using CALVITRA.CLib;

namespace CALVITRA.AllPrint
{
    /// <summary>
    /// メインフォームのクラス
    /// </summary>
    public class frmDocPrint : System.Windows.Forms.Form
    {
        /// <summary>ファイル一覧に使用するハッシュテーブル</summary>
        private System.Collections.Hashtable m_htList = new System.Collections.Hashtable();
        /// <summary>ファイルインフォリストクラス</summary>
        private FileInfoList m_FileInfoList = new FileInfoList();
        /// <summary>設定値を保持するクラス</summary>
        private SettingsCtl m_SettingsCtl;
        /// <summary>拡張子ハッシュ</summary>
        System.Collections.Hashtable m_htExten = new System.Collections.Hashtable();
        /// <summary>マウスドラッグ時の座標</summary>
        System.Drawing.Point m_mousePoint = System.Drawing.Point.Empty;
        /// <summary>MouseMove座標</summary>
        System.Drawing.Point m_mousePointPrev = System.Drawing.Point.Empty;
        /// <summary>マウス移動時が最後に現在位置しているリストビューのインデックス</summary>
        private int m_intMouseIndex;
        /// <summary>アクティブなリストビューのインデックス</summary>
        private int m_intActiveIndex;
        /// <summary>ファイル操作用クラス</summary>
        private FileCon m_FileCon;
        /// <summary>２つ目以降の同一すとぷ自動設定</summary>
        private bool m_blnNextNotConfirm;
        /// <summary>タブ制御クラス</summary>
        private TabCon m_TabCon;
        /// <summary>マウスドラッグ時の座標</summary>
        Point m_tabMouse = Point.Empty;
        /// <summary>解凍時作業用</summary>
        string m_ExtractFolder = "";

        /// <summary>
        /// Controls created by InitializeComponent; the constructor's later call to f_setEventInit
        /// routes the menu items and buttons among them to EV_BUTTON_Click, and the toolbar buttons
        /// to EV_TOOLBAR_ButtonClick.
        /// </summary>
        private System.Windows.Forms.MainMenu mnuメイン;
        private System.Windows.Forms.MenuItem menuファイル;
        private System.Windows.Forms.MenuItem mun文書追加;
        private System.Windows.Forms.MenuItem mnuリスト開く;
        private System.Windows.Forms.MenuItem mnuリスト保存;
        private System.Windows.Forms.MenuItem mnuSep1;
        private System.Windows.Forms.MenuItem mnuSep2;
        private System.Windows.Forms.MenuItem mnuSep3;
        private System.Windows.Forms.MenuItem mnuSep4;
        private System.Windows.Forms.MenuItem mnu閉じる;
        private System.Windows.Forms.MenuItem mnu編集;
        private System.Windows.Forms.MenuItem mnuタブ;
        private System.Windows.Forms.MenuItem mnuタブ追加;
        private System.Windows.Forms.MenuItem mnuタブ削除;
        private System.Windows.Forms.MenuItem mnu全選択;
        private System.Windows.Forms.MenuItem mnu全解除;
        private System.Windows.Forms.MenuItem mnu選択文書削除;
        private System.Windows.Forms.MenuItem mnuクリア;
        private System.Windows.Forms.MenuItem mnuその他;
        private System.Windows.Forms.MenuItem mnu環境設定;
        private System.Windows.Forms.MenuItem mnuコマンドライン;
        private System.Windows.Forms.MenuItem mnuバージョン情報;
        private System.Windows.Forms.Panel pnlOption;
        private System.Windows.Forms.ComboBox cboPrinter;
        private System.Windows.Forms.Button btnプリンタ設定;
        private System.Windows.Forms.TextBox txt印刷部数;
        private System.Windows.Forms.Label lbl印刷先プリンタ;
        private System.Windows.Forms.Button btn閉じる;
        private System.Windows.Forms.Button btn文書リストを保存;
        private System.Windows.Forms.Button btnExplorer;
        private System.Windows.Forms.Button btn文書追加;
        private System.Windows.Forms.Button btn文書リストを開く;
        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.ContextMenu cmnuList;
        private System.Windows.Forms.MenuItem smnu開く;
        private System.Windows.Forms.MenuItem smnuExplorerByPath;
        private System.Windows.Forms.MenuItem smnuSep1;
        private System.Windows.Forms.MenuItem smnu削除;
        private System.Windows.Forms.MenuItem smnuSep2;
        private System.Windows.Forms.MenuItem smnu印刷;
        private System.Windows.Forms.MenuItem smnu印刷設定Root;
        private System.Windows.Forms.MenuItem smnu印刷設定;
        private System.Windows.Forms.MenuItem smnu印刷設定クリア;
        private System.Windows.Forms.MenuItem smnu印刷設定ALLクリア;
        private System.Windows.Forms.MenuItem smnuSep3;
        private System.Windows.Forms.MenuItem smnuプロバティ;
        private System.Windows.Forms.MenuItem smnuSep21;
        private System.Windows.Forms.Panel pnlMainButton;
        private System.Windows.Forms.ToolBar tbarList;
        private System.Windows.Forms.ToolBarButton tbtnUp;
        private System.Windows.Forms.ToolBarButton tbtnDown;
        private System.Windows.Forms.ToolBarButton tbtnListSep1;
        private System.Windows.Forms.ToolBarButton tbtn全選択;
        private System.Windows.Forms.ToolBarButton tbtn全解除;
        private System.Windows.Forms.ToolBarButton tbtnListSep2;
        private System.Windows.Forms.ToolBarButton tbtn一覧から削除;
        private System.Windows.Forms.ToolBarButton tbtn一覧のクリア;
        private System.Windows.Forms.ToolBarButton tbtnListSep3;
        private System.Windows.Forms.ToolBarButton tbtnタブの追加;
        private System.Windows.Forms.ToolBarButton tbtnタブの削除;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.TabControl tabFile;
        private System.Windows.Forms.TextBox txtTabNameInput;
        private System.Windows.Forms.Panel pnlListToolBar;
        private System.Windows.Forms.Panel pnlList;
        private System.Windows.Forms.Button btn選択文書印刷;
        private System.Windows.Forms.Button btnリスト文書圧縮保存;
        private System.Windows.Forms.Button btn全タブ文書印刷;
        private System.Windows.Forms.Button btn一覧文書全印刷;
        private System.Windows.Forms.MenuItem mnu全タブ文書印刷;
        private System.Windows.Forms.MenuItem mnu印刷;
        private System.Windows.Forms.MenuItem mnuExplorer;
        private System.Windows.Forms.MenuItem mnu文書のあるフォルダを開く;
        private System.Windows.Forms.MenuItem mnuリスト文書圧縮保存;
        private System.Windows.Forms.MenuItem mnu文書を開く;
        private System.Windows.Forms.MenuItem mnu選択文書印刷;
        private System.Windows.Forms.MenuItem mnu一覧文書印刷;
        private System.Windows.Forms.MenuItem smnuタブ_タブ追加;
        private System.Windows.Forms.MenuItem smnuタブ_タブ削除;
        private System.Windows.Forms.MenuItem mnuタブ名変更;
        private System.Windows.Forms.MenuItem smnuタブ_名前変更;
        private System.Windows.Forms.ContextMenu cmnuTab;
        private System.Windows.Forms.OpenFileDialog dlgFileOpen;
        private System.Windows.Forms.ToolBarButton tbtn更新;
        private System.Windows.Forms.Label lbl印刷部数_部;
        private System.Windows.Forms.Label lbl印刷部数;
        private System.Windows.Forms.SaveFileDialog dlgFileSave;
        private System.Windows.Forms.ToolTip ttipListBox;
        /// <summary>
        /// Container that owns the image list, tooltip and main menu; Dispose releases it only when
        /// called with disposing set to true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmDocPrint()
        {
            // The order matters: controls must exist before f_setEventInit can subscribe to them,
            // and handlers are attached before init so that the tab changes and list loads done in
            // init already reach EV_tabFile_Chenge and the other handlers.
            InitializeComponent();
            f_setEventInit();
            init();

            // Brings the window to the front once init has sized, placed and filled it.
            this.Activate();
        }

        #region [ デストラクタ ] -----------------------------------------------------------
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~frmDocPrint()
        {
            // Finalizer: drops the references to the file and tab helper objects and asks the
            // runtime for a full collection.
            m_FileCon = null;
            m_TabCon = null;
            GC.Collect();
        }
        #endregion------------------------------------------------------------------------------

        #region [ デフォルトの Dispose 実装 ] ------------------------------------------------
        /// <summary>
        /// 使用中のリソースに対し、後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: the designer container is released only on an explicit
            // Dispose (disposing true), never from the finalizer path.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // Lets Form release the window handle and its child controls.
            base.Dispose(disposing);
        }
        #endregion

        #region [ Windows フォーム デザイナで生成されたコード ]
        /// <summary>
        /// Designer layout: three docked areas, namely pnlMain (fill) with the list toolbar and the
        /// tab control, pnlOption (bottom) with the printer combo and the copies box, and
        /// pnlMainButton (right) with the action buttons. txt印刷部数 is limited to three characters,
        /// so at most 999 copies can be typed. tabFile uses OwnerDrawFixed, so EV_tabFile_DrawItem
        /// paints every tab header. txtTabNameInput starts hidden and disabled and is only shown as
        /// the in-place tab rename editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocPrint));
            this.mnuメイン = new System.Windows.Forms.MainMenu(components);
            this.menuファイル = new System.Windows.Forms.MenuItem();
            this.mun文書追加 = new System.Windows.Forms.MenuItem();
            this.mnu文書を開く = new System.Windows.Forms.MenuItem();
            this.mnuリスト開く = new System.Windows.Forms.MenuItem();
            this.mnuリスト保存 = new System.Windows.Forms.MenuItem();
            this.mnuSep1 = new System.Windows.Forms.MenuItem();
            this.mnuExplorer = new System.Windows.Forms.MenuItem();
            this.mnu文書のあるフォルダを開く = new System.Windows.Forms.MenuItem();
            this.mnuSep3 = new System.Windows.Forms.MenuItem();
            this.mnu印刷 = new System.Windows.Forms.MenuItem();
            this.mnu選択文書印刷 = new System.Windows.Forms.MenuItem();
            this.mnu一覧文書印刷 = new System.Windows.Forms.MenuItem();
            this.mnu全タブ文書印刷 = new System.Windows.Forms.MenuItem();
            this.mnuSep4 = new System.Windows.Forms.MenuItem();
            this.mnuリスト文書圧縮保存 = new System.Windows.Forms.MenuItem();
            this.mnuSep2 = new System.Windows.Forms.MenuItem();
            this.mnu閉じる = new System.Windows.Forms.MenuItem();
            this.mnu編集 = new System.Windows.Forms.MenuItem();
            this.mnuタブ = new System.Windows.Forms.MenuItem();
            this.mnuタブ追加 = new System.Windows.Forms.MenuItem();
            this.mnuタブ削除 = new System.Windows.Forms.MenuItem();
            this.mnuタブ名変更 = new System.Windows.Forms.MenuItem();
            this.mnu全選択 = new System.Windows.Forms.MenuItem();
            this.mnu全解除 = new System.Windows.Forms.MenuItem();
            this.mnu選択文書削除 = new System.Windows.Forms.MenuItem();
            this.mnuクリア = new System.Windows.Forms.MenuItem();
            this.mnuその他 = new System.Windows.Forms.MenuItem();
            this.mnu環境設定 = new System.Windows.Forms.MenuItem();
            this.mnuコマンドライン = new System.Windows.Forms.MenuItem();
            this.mnuバージョン情報 = new System.Windows.Forms.MenuItem();
            this.pnlOption = new System.Windows.Forms.Panel();
            this.cboPrinter = new System.Windows.Forms.ComboBox();
            this.btnプリンタ設定 = new System.Windows.Forms.Button();
            this.lbl印刷部数_部 = new System.Windows.Forms.Label();
            this.txt印刷部数 = new System.Windows.Forms.TextBox();
            this.lbl印刷部数 = new System.Windows.Forms.Label();
            this.lbl印刷先プリンタ = new System.Windows.Forms.Label();
            this.pnlMainButton = new System.Windows.Forms.Panel();
            this.btn閉じる = new System.Windows.Forms.Button();
            this.btn選択文書印刷 = new System.Windows.Forms.Button();
            this.btn一覧文書全印刷 = new System.Windows.Forms.Button();
            this.btn全タブ文書印刷 = new System.Windows.Forms.Button();
            this.btnリスト文書圧縮保存 = new System.Windows.Forms.Button();
            this.btn文書リストを保存 = new System.Windows.Forms.Button();
            this.btnExplorer = new System.Windows.Forms.Button();
            this.btn文書追加 = new System.Windows.Forms.Button();
            this.btn文書リストを開く = new System.Windows.Forms.Button();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.cmnuList = new System.Windows.Forms.ContextMenu();
            this.smnu開く = new System.Windows.Forms.MenuItem();
            this.smnuExplorerByPath = new System.Windows.Forms.MenuItem();
            this.smnuSep1 = new System.Windows.Forms.MenuItem();
            this.smnu削除 = new System.Windows.Forms.MenuItem();
            this.smnuSep2 = new System.Windows.Forms.MenuItem();
            this.smnu印刷 = new System.Windows.Forms.MenuItem();
            this.smnu印刷設定Root = new System.Windows.Forms.MenuItem();
            this.smnu印刷設定 = new System.Windows.Forms.MenuItem();
            this.smnu印刷設定クリア = new System.Windows.Forms.MenuItem();
            this.smnu印刷設定ALLクリア = new System.Windows.Forms.MenuItem();
            this.smnuSep3 = new System.Windows.Forms.MenuItem();
            this.smnuプロバティ = new System.Windows.Forms.MenuItem();
            this.cmnuTab = new System.Windows.Forms.ContextMenu();
            this.smnuタブ_タブ追加 = new System.Windows.Forms.MenuItem();
            this.smnuタブ_タブ削除 = new System.Windows.Forms.MenuItem();
            this.smnuSep21 = new System.Windows.Forms.MenuItem();
            this.smnuタブ_名前変更 = new System.Windows.Forms.MenuItem();
            this.tbtnUp = new System.Windows.Forms.ToolBarButton();
            this.tbtnDown = new System.Windows.Forms.ToolBarButton();
            this.tbtnListSep1 = new System.Windows.Forms.ToolBarButton();
            this.tbtn全選択 = new System.Windows.Forms.ToolBarButton();
            this.tbtn全解除 = new System.Windows.Forms.ToolBarButton();
            this.tbtnListSep2 = new System.Windows.Forms.ToolBarButton();
            this.tbtn一覧から削除 = new System.Windows.Forms.ToolBarButton();
            this.tbtn一覧のクリア = new System.Windows.Forms.ToolBarButton();
            this.tbtnListSep3 = new System.Windows.Forms.ToolBarButton();
            this.tbtnタブの追加 = new System.Windows.Forms.ToolBarButton();
            this.tbtnタブの削除 = new System.Windows.Forms.ToolBarButton();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlList = new System.Windows.Forms.Panel();
            this.txtTabNameInput = new System.Windows.Forms.TextBox();
            this.tabFile = new System.Windows.Forms.TabControl();
            this.pnlListToolBar = new System.Windows.Forms.Panel();
            this.tbarList = new System.Windows.Forms.ToolBar();
            this.tbtn更新 = new System.Windows.Forms.ToolBarButton();
            this.dlgFileOpen = new System.Windows.Forms.OpenFileDialog();
            this.dlgFileSave = new System.Windows.Forms.SaveFileDialog();
            this.ttipListBox = new System.Windows.Forms.ToolTip(this.components);
            this.pnlOption.SuspendLayout();
            this.pnlMainButton.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlList.SuspendLayout();
            this.pnlListToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuメイン
            // 
            this.mnuメイン.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuファイル,
            this.mnu編集,
            this.mnuその他});
            // 
            // menuファイル
            // 
            this.menuファイル.Index = 0;
            this.menuファイル.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mun文書追加,
            this.mnu文書を開く,
            this.mnuリスト開く,
            this.mnuリスト保存,
            this.mnuSep1,
            this.mnuExplorer,
            this.mnu文書のあるフォルダを開く,
            this.mnuSep3,
            this.mnu印刷,
            this.mnu選択文書印刷,
            this.mnu一覧文書印刷,
            this.mnu全タブ文書印刷,
            this.mnuSep4,
            this.mnuリスト文書圧縮保存,
            this.mnuSep2,
            this.mnu閉じる});
            this.menuファイル.Text = "ファイル(&F)";
            // 
            // mun文書追加
            // 
            this.mun文書追加.Index = 0;
            this.mun文書追加.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.mun文書追加.Text = "文書を追加(&N)";
            // 
            // mnu文書を開く
            // 
            this.mnu文書を開く.Index = 1;
            this.mnu文書を開く.Text = "文書を開く(&F)";
            // 
            // mnuリスト開く
            // 
            this.mnuリスト開く.Index = 2;
            this.mnuリスト開く.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftO;
            this.mnuリスト開く.Text = "文書リストを開く(&L)";
            // 
            // mnuリスト保存
            // 
            this.mnuリスト保存.Index = 3;
            this.mnuリスト保存.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.mnuリスト保存.Text = "文書リストを保存(&S)";
            // 
            // mnuSep1
            // 
            this.mnuSep1.Index = 4;
            this.mnuSep1.Text = "-";
            // 
            // mnuExplorer
            // 
            this.mnuExplorer.Index = 5;
            this.mnuExplorer.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            this.mnuExplorer.Text = "Explorer(&E)";
            // 
            // mnu文書のあるフォルダを開く
            // 
            this.mnu文書のあるフォルダを開く.Index = 6;
            this.mnu文書のあるフォルダを開く.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftE;
            this.mnu文書のあるフォルダを開く.Text = "文書のあるフォルダを開く";
            // 
            // mnuSep3
            // 
            this.mnuSep3.Index = 7;
            this.mnuSep3.Text = "-";
            // 
            // mnu印刷
            // 
            this.mnu印刷.Index = 8;
            this.mnu印刷.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.mnu印刷.Text = "印刷(&P)";
            // 
            // mnu選択文書印刷
            // 
            this.mnu選択文書印刷.Index = 9;
            this.mnu選択文書印刷.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftP;
            this.mnu選択文書印刷.Text = "選択文書印刷";
            // 
            // mnu一覧文書印刷
            // 
            this.mnu一覧文書印刷.Index = 10;
            this.mnu一覧文書印刷.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftL;
            this.mnu一覧文書印刷.Text = "一覧文書印刷(&A)";
            // 
            // mnu全タブ文書印刷
            // 
            this.mnu全タブ文書印刷.Index = 11;
            this.mnu全タブ文書印刷.Text = "全タブ文書印刷";
            // 
            // mnuSep4
            // 
            this.mnuSep4.Index = 12;
            this.mnuSep4.Text = "-";
            // 
            // mnuリスト文書圧縮保存
            // 
            this.mnuリスト文書圧縮保存.Index = 13;
            this.mnuリスト文書圧縮保存.Text = "タブ内文書を圧縮して保存";
            // 
            // mnuSep2
            // 
            this.mnuSep2.Index = 14;
            this.mnuSep2.Text = "-";
            // 
            // mnu閉じる
            // 
            this.mnu閉じる.Index = 15;
            this.mnu閉じる.Text = "閉じる(&X)";
            // 
            // mnu編集
            // 
            this.mnu編集.Index = 1;
            this.mnu編集.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuタブ,
            this.mnu全選択,
            this.mnu全解除,
            this.mnu選択文書削除,
            this.mnuクリア});
            this.mnu編集.Text = "編集(&E)";
            // 
            // mnuタブ
            // 
            this.mnuタブ.Index = 0;
            this.mnuタブ.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuタブ追加,
            this.mnuタブ削除,
            this.mnuタブ名変更});
            this.mnuタブ.Text = "タブ制御(&T)";
            // 
            // mnuタブ追加
            // 
            this.mnuタブ追加.Index = 0;
            this.mnuタブ追加.Text = "タブの追加(&A)";
            // 
            // mnuタブ削除
            // 
            this.mnuタブ削除.Index = 1;
            this.mnuタブ削除.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            this.mnuタブ削除.Text = "タブの削除(&D)";
            // 
            // mnuタブ名変更
            // 
            this.mnuタブ名変更.Index = 2;
            this.mnuタブ名変更.Text = "タブ名の変更";
            // 
            // mnu全選択
            // 
            this.mnu全選択.Index = 1;
            this.mnu全選択.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.mnu全選択.Text = "全選択(&A)";
            // 
            // mnu全解除
            // 
            this.mnu全解除.Index = 2;
            this.mnu全解除.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
            this.mnu全解除.Text = "全解除(&R)";
            // 
            // mnu選択文書削除
            // 
            this.mnu選択文書削除.Index = 3;
            this.mnu選択文書削除.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.mnu選択文書削除.Text = "文書を一覧から削除(&D)";
            // 
            // mnuクリア
            // 
            this.mnuクリア.Index = 4;
            this.mnuクリア.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.mnuクリア.Text = "一覧のクリア(&C)";
            // 
            // mnuその他
            // 
            this.mnuその他.Index = 2;
            this.mnuその他.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu環境設定,
            this.mnuコマンドライン,
            this.mnuバージョン情報});
            this.mnuその他.Text = "その他(&O)";
            // 
            // mnu環境設定
            // 
            this.mnu環境設定.Index = 0;
            this.mnu環境設定.Text = "環境設定(&S)";
            // 
            // mnuコマンドライン
            // 
            this.mnuコマンドライン.Index = 1;
            this.mnuコマンドライン.Text = "コマンドライン一覧(&C)";
            // 
            // mnuバージョン情報
            // 
            this.mnuバージョン情報.Index = 2;
            this.mnuバージョン情報.Text = "バージョン情報";
            // 
            // pnlOption
            // 
            this.pnlOption.BackColor = System.Drawing.SystemColors.Control;
            this.pnlOption.Controls.Add(this.cboPrinter);
            this.pnlOption.Controls.Add(this.btnプリンタ設定);
            this.pnlOption.Controls.Add(this.lbl印刷部数_部);
            this.pnlOption.Controls.Add(this.txt印刷部数);
            this.pnlOption.Controls.Add(this.lbl印刷部数);
            this.pnlOption.Controls.Add(this.lbl印刷先プリンタ);
            this.pnlOption.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOption.Location = new System.Drawing.Point(0, 421);
            this.pnlOption.Name = "pnlOption";
            this.pnlOption.Size = new System.Drawing.Size(664, 28);
            this.pnlOption.TabIndex = 2;
            // 
            // cboPrinter
            // 
            this.cboPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinter.DropDownWidth = 292;
            this.cboPrinter.Location = new System.Drawing.Point(88, 3);
            this.cboPrinter.Name = "cboPrinter";
            this.cboPrinter.Size = new System.Drawing.Size(296, 20);
            this.cboPrinter.TabIndex = 0;
            // 
            // btnプリンタ設定
            // 
            this.btnプリンタ設定.Location = new System.Drawing.Point(392, 3);
            this.btnプリンタ設定.Name = "btnプリンタ設定";
            this.btnプリンタ設定.Size = new System.Drawing.Size(40, 24);
            this.btnプリンタ設定.TabIndex = 1;
            this.btnプリンタ設定.Text = "設定";
            // 
            // lbl印刷部数_部
            // 
            this.lbl印刷部数_部.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl印刷部数_部.AutoSize = true;
            this.lbl印刷部数_部.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl印刷部数_部.Location = new System.Drawing.Point(537, 8);
            this.lbl印刷部数_部.Name = "lbl印刷部数_部";
            this.lbl印刷部数_部.Size = new System.Drawing.Size(17, 12);
            this.lbl印刷部数_部.TabIndex = 24;
            this.lbl印刷部数_部.Text = "部";
            // 
            // txt印刷部数
            // 
            this.txt印刷部数.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txt印刷部数.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt印刷部数.Location = new System.Drawing.Point(497, 4);
            this.txt印刷部数.MaxLength = 3;
            this.txt印刷部数.Name = "txt印刷部数";
            this.txt印刷部数.Size = new System.Drawing.Size(34, 19);
            this.txt印刷部数.TabIndex = 2;
            this.txt印刷部数.Text = "1";
            this.txt印刷部数.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbl印刷部数
            // 
            this.lbl印刷部数.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl印刷部数.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl印刷部数.Location = new System.Drawing.Point(441, 8);
            this.lbl印刷部数.Name = "lbl印刷部数";
            this.lbl印刷部数.Size = new System.Drawing.Size(48, 12);
            this.lbl印刷部数.TabIndex = 22;
            this.lbl印刷部数.Text = "印刷部数";
            // 
            // lbl印刷先プリンタ
            // 
            this.lbl印刷先プリンタ.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl印刷先プリンタ.Location = new System.Drawing.Point(8, 8);
            this.lbl印刷先プリンタ.Name = "lbl印刷先プリンタ";
            this.lbl印刷先プリンタ.Size = new System.Drawing.Size(72, 12);
            this.lbl印刷先プリンタ.TabIndex = 21;
            this.lbl印刷先プリンタ.Text = "印刷先プリンタ";
            // 
            // pnlMainButton
            // 
            this.pnlMainButton.BackColor = System.Drawing.SystemColors.Control;
            this.pnlMainButton.Controls.Add(this.btn閉じる);
            this.pnlMainButton.Controls.Add(this.btn選択文書印刷);
            this.pnlMainButton.Controls.Add(this.btn一覧文書全印刷);
            this.pnlMainButton.Controls.Add(this.btn全タブ文書印刷);
            this.pnlMainButton.Controls.Add(this.btnリスト文書圧縮保存);
            this.pnlMainButton.Controls.Add(this.btn文書リストを保存);
            this.pnlMainButton.Controls.Add(this.btnExplorer);
            this.pnlMainButton.Controls.Add(this.btn文書追加);
            this.pnlMainButton.Controls.Add(this.btn文書リストを開く);
            this.pnlMainButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlMainButton.Location = new System.Drawing.Point(664, 0);
            this.pnlMainButton.Name = "pnlMainButton";
            this.pnlMainButton.Size = new System.Drawing.Size(144, 449);
            this.pnlMainButton.TabIndex = 1;
            // 
            // btn閉じる
            // 
            this.btn閉じる.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn閉じる.BackColor = System.Drawing.Color.Transparent;
            this.btn閉じる.Image = ((System.Drawing.Image)(resources.GetObject("btn閉じる.Image")));
            this.btn閉じる.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn閉じる.Location = new System.Drawing.Point(4, 404);
            this.btn閉じる.Name = "btn閉じる";
            this.btn閉じる.Size = new System.Drawing.Size(136, 40);
            this.btn閉じる.TabIndex = 8;
            this.btn閉じる.Text = "閉じる";
            this.btn閉じる.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn閉じる.UseVisualStyleBackColor = false;
            // 
            // btn選択文書印刷
            // 
            this.btn選択文書印刷.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn選択文書印刷.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.btn選択文書印刷.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn選択文書印刷.Image = ((System.Drawing.Image)(resources.GetObject("btn選択文書印刷.Image")));
            this.btn選択文書印刷.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn選択文書印刷.Location = new System.Drawing.Point(4, 264);
            this.btn選択文書印刷.Name = "btn選択文書印刷";
            this.btn選択文書印刷.Size = new System.Drawing.Size(136, 42);
            this.btn選択文書印刷.TabIndex = 5;
            this.btn選択文書印刷.Text = "選択文書印刷";
            this.btn選択文書印刷.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn選択文書印刷.UseVisualStyleBackColor = false;
            // 
            // btn一覧文書全印刷
            // 
            this.btn一覧文書全印刷.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn一覧文書全印刷.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.btn一覧文書全印刷.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn一覧文書全印刷.Image = ((System.Drawing.Image)(resources.GetObject("btn一覧文書全印刷.Image")));
            this.btn一覧文書全印刷.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn一覧文書全印刷.Location = new System.Drawing.Point(4, 308);
            this.btn一覧文書全印刷.Name = "btn一覧文書全印刷";
            this.btn一覧文書全印刷.Size = new System.Drawing.Size(136, 42);
            this.btn一覧文書全印刷.TabIndex = 6;
            this.btn一覧文書全印刷.Text = "一覧文書全印刷";
            this.btn一覧文書全印刷.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn一覧文書全印刷.UseVisualStyleBackColor = false;
            // 
            // btn全タブ文書印刷
            // 
            this.btn全タブ文書印刷.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn全タブ文書印刷.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.btn全タブ文書印刷.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn全タブ文書印刷.Image = ((System.Drawing.Image)(resources.GetObject("btn全タブ文書印刷.Image")));
            this.btn全タブ文書印刷.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn全タブ文書印刷.Location = new System.Drawing.Point(4, 352);
            this.btn全タブ文書印刷.Name = "btn全タブ文書印刷";
            this.btn全タブ文書印刷.Size = new System.Drawing.Size(136, 42);
            this.btn全タブ文書印刷.TabIndex = 7;
            this.btn全タブ文書印刷.Text = "全タブ文書印刷";
            this.btn全タブ文書印刷.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn全タブ文書印刷.UseVisualStyleBackColor = false;
            // 
            // btnリスト文書圧縮保存
            // 
            this.btnリスト文書圧縮保存.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnリスト文書圧縮保存.Image = ((System.Drawing.Image)(resources.GetObject("btnリスト文書圧縮保存.Image")));
            this.btnリスト文書圧縮保存.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnリスト文書圧縮保存.Location = new System.Drawing.Point(4, 100);
            this.btnリスト文書圧縮保存.Name = "btnリスト文書圧縮保存";
            this.btnリスト文書圧縮保存.Size = new System.Drawing.Size(136, 32);
            this.btnリスト文書圧縮保存.TabIndex = 3;
            this.btnリスト文書圧縮保存.Text = "タブ内文書圧縮保存";
            this.btnリスト文書圧縮保存.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btn文書リストを保存
            // 
            this.btn文書リストを保存.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn文書リストを保存.Image = ((System.Drawing.Image)(resources.GetObject("btn文書リストを保存.Image")));
            this.btn文書リストを保存.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn文書リストを保存.Location = new System.Drawing.Point(4, 68);
            this.btn文書リストを保存.Name = "btn文書リストを保存";
            this.btn文書リストを保存.Size = new System.Drawing.Size(136, 32);
            this.btn文書リストを保存.TabIndex = 2;
            this.btn文書リストを保存.Text = "文書ﾘｽﾄ保存";
            this.btn文書リストを保存.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnExplorer
            // 
            this.btnExplorer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExplorer.BackColor = System.Drawing.Color.Transparent;
            this.btnExplorer.Image = ((System.Drawing.Image)(resources.GetObject("btnExplorer.Image")));
            this.btnExplorer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExplorer.Location = new System.Drawing.Point(4, 140);
            this.btnExplorer.Name = "btnExplorer";
            this.btnExplorer.Size = new System.Drawing.Size(136, 32);
            this.btnExplorer.TabIndex = 4;
            this.btnExplorer.Text = "Explorer";
            this.btnExplorer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExplorer.UseVisualStyleBackColor = false;
            // 
            // btn文書追加
            // 
            this.btn文書追加.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn文書追加.Image = ((System.Drawing.Image)(resources.GetObject("btn文書追加.Image")));
            this.btn文書追加.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn文書追加.Location = new System.Drawing.Point(4, 4);
            this.btn文書追加.Name = "btn文書追加";
            this.btn文書追加.Size = new System.Drawing.Size(136, 32);
            this.btn文書追加.TabIndex = 0;
            this.btn文書追加.Text = "文書追加";
            this.btn文書追加.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btn文書リストを開く
            // 
            this.btn文書リストを開く.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn文書リストを開く.Image = ((System.Drawing.Image)(resources.GetObject("btn文書リストを開く.Image")));
            this.btn文書リストを開く.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn文書リストを開く.Location = new System.Drawing.Point(4, 36);
            this.btn文書リストを開く.Name = "btn文書リストを開く";
            this.btn文書リストを開く.Size = new System.Drawing.Size(136, 32);
            this.btn文書リストを開く.TabIndex = 1;
            this.btn文書リストを開く.Text = "文書ﾘｽﾄ読込";
            this.btn文書リストを開く.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "");
            this.imgList.Images.SetKeyName(1, "");
            this.imgList.Images.SetKeyName(2, "");
            this.imgList.Images.SetKeyName(3, "");
            this.imgList.Images.SetKeyName(4, "");
            this.imgList.Images.SetKeyName(5, "");
            this.imgList.Images.SetKeyName(6, "");
            this.imgList.Images.SetKeyName(7, "");
            this.imgList.Images.SetKeyName(8, "");
            this.imgList.Images.SetKeyName(9, "");
            this.imgList.Images.SetKeyName(10, "");
            this.imgList.Images.SetKeyName(11, "");
            this.imgList.Images.SetKeyName(12, "");
            this.imgList.Images.SetKeyName(13, "");
            this.imgList.Images.SetKeyName(14, "");
            this.imgList.Images.SetKeyName(15, "");
            this.imgList.Images.SetKeyName(16, "");
            this.imgList.Images.SetKeyName(17, "");
            this.imgList.Images.SetKeyName(18, "");
            this.imgList.Images.SetKeyName(19, "");
            this.imgList.Images.SetKeyName(20, "");
            this.imgList.Images.SetKeyName(21, "");
            this.imgList.Images.SetKeyName(22, "");
            this.imgList.Images.SetKeyName(23, "");
            // 
            // cmnuList
            // 
            this.cmnuList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.smnu開く,
            this.smnuExplorerByPath,
            this.smnuSep1,
            this.smnu削除,
            this.smnuSep2,
            this.smnu印刷,
            this.smnu印刷設定Root,
            this.smnuSep3,
            this.smnuプロバティ});
            // 
            // smnu開く
            // 
            this.smnu開く.Index = 0;
            this.smnu開く.Text = "文書を開く(&O)";
            // 
            // smnuExplorerByPath
            // 
            this.smnuExplorerByPath.Index = 1;
            this.smnuExplorerByPath.Text = "文書のあるフォルダを開く";
            // 
            // smnuSep1
            // 
            this.smnuSep1.Index = 2;
            this.smnuSep1.Text = "-";
            // 
            // smnu削除
            // 
            this.smnu削除.Index = 3;
            this.smnu削除.Text = "一覧から削除(&D)";
            // 
            // smnuSep2
            // 
            this.smnuSep2.Index = 4;
            this.smnuSep2.Text = "-";
            // 
            // smnu印刷
            // 
            this.smnu印刷.Index = 5;
            this.smnu印刷.Text = "印刷(&P)";
            // 
            // smnu印刷設定Root
            // 
            this.smnu印刷設定Root.Index = 6;
            this.smnu印刷設定Root.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.smnu印刷設定,
            this.smnu印刷設定クリア,
            this.smnu印刷設定ALLクリア});
            this.smnu印刷設定Root.Text = "印刷設定";
            // 
            // smnu印刷設定
            // 
            this.smnu印刷設定.Index = 0;
            this.smnu印刷設定.Text = "設定";
            // 
            // smnu印刷設定クリア
            // 
            this.smnu印刷設定クリア.Index = 1;
            this.smnu印刷設定クリア.Text = "クリア";
            // 
            // smnu印刷設定ALLクリア
            // 
            this.smnu印刷設定ALLクリア.Index = 2;
            this.smnu印刷設定ALLクリア.Text = "全てのファイル設定クリア";
            // 
            // smnuSep3
            // 
            this.smnuSep3.Index = 7;
            this.smnuSep3.Text = "-";
            // 
            // smnuプロバティ
            // 
            this.smnuプロバティ.Index = 8;
            this.smnuプロバティ.Text = "プロバティ(&R)";
            // 
            // cmnuTab
            // 
            this.cmnuTab.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.smnuタブ_タブ追加,
            this.smnuタブ_タブ削除,
            this.smnuSep21,
            this.smnuタブ_名前変更});
            // 
            // smnuタブ_タブ追加
            // 
            this.smnuタブ_タブ追加.Index = 0;
            this.smnuタブ_タブ追加.Text = "タブの追加";
            // 
            // smnuタブ_タブ削除
            // 
            this.smnuタブ_タブ削除.Index = 1;
            this.smnuタブ_タブ削除.Text = "タブの削除";
            // 
            // smnuSep21
            // 
            this.smnuSep21.Index = 2;
            this.smnuSep21.Text = "-";
            // 
            // smnuタブ_名前変更
            // 
            this.smnuタブ_名前変更.Index = 3;
            this.smnuタブ_名前変更.Text = "タブ名変更";
            // 
            // tbtnUp
            // 
            this.tbtnUp.ImageIndex = 0;
            this.tbtnUp.Name = "tbtnUp";
            // 
            // tbtnDown
            // 
            this.tbtnDown.ImageIndex = 1;
            this.tbtnDown.Name = "tbtnDown";
            // 
            // tbtnListSep1
            // 
            this.tbtnListSep1.Name = "tbtnListSep1";
            this.tbtnListSep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtn全選択
            // 
            this.tbtn全選択.Name = "tbtn全選択";
            this.tbtn全選択.Text = "全選択";
            // 
            // tbtn全解除
            // 
            this.tbtn全解除.Name = "tbtn全解除";
            this.tbtn全解除.Text = "全解除";
            // 
            // tbtnListSep2
            // 
            this.tbtnListSep2.Name = "tbtnListSep2";
            this.tbtnListSep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtn一覧から削除
            // 
            this.tbtn一覧から削除.Name = "tbtn一覧から削除";
            this.tbtn一覧から削除.Text = "一覧から削除";
            // 
            // tbtn一覧のクリア
            // 
            this.tbtn一覧のクリア.Name = "tbtn一覧のクリア";
            this.tbtn一覧のクリア.Text = "一覧のクリア";
            // 
            // tbtnListSep3
            // 
            this.tbtnListSep3.Name = "tbtnListSep3";
            this.tbtnListSep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnタブの追加
            // 
            this.tbtnタブの追加.Name = "tbtnタブの追加";
            this.tbtnタブの追加.Text = "タブの追加";
            // 
            // tbtnタブの削除
            // 
            this.tbtnタブの削除.Name = "tbtnタブの削除";
            this.tbtnタブの削除.Text = "タブの削除";
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.SystemColors.Control;
            this.pnlMain.Controls.Add(this.pnlList);
            this.pnlMain.Controls.Add(this.pnlListToolBar);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(664, 421);
            this.pnlMain.TabIndex = 0;
            // 
            // pnlList
            // 
            this.pnlList.Controls.Add(this.txtTabNameInput);
            this.pnlList.Controls.Add(this.tabFile);
            this.pnlList.Location = new System.Drawing.Point(48, 40);
            this.pnlList.Name = "pnlList";
            this.pnlList.Size = new System.Drawing.Size(416, 344);
            this.pnlList.TabIndex = 0;
            // 
            // txtTabNameInput
            // 
            this.txtTabNameInput.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtTabNameInput.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.txtTabNameInput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtTabNameInput.Enabled = false;
            this.txtTabNameInput.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtTabNameInput.Location = new System.Drawing.Point(136, 208);
            this.txtTabNameInput.MaxLength = 255;
            this.txtTabNameInput.Name = "txtTabNameInput";
            this.txtTabNameInput.Size = new System.Drawing.Size(24, 12);
            this.txtTabNameInput.TabIndex = 15;
            this.txtTabNameInput.Visible = false;
            this.txtTabNameInput.WordWrap = false;
            // 
            // tabFile
            // 
            this.tabFile.AllowDrop = true;
            this.tabFile.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabFile.ItemSize = new System.Drawing.Size(0, 20);
            this.tabFile.Location = new System.Drawing.Point(24, 32);
            this.tabFile.Multiline = true;
            this.tabFile.Name = "tabFile";
            this.tabFile.Padding = new System.Drawing.Point(10, 0);
            this.tabFile.SelectedIndex = 0;
            this.tabFile.Size = new System.Drawing.Size(328, 144);
            this.tabFile.TabIndex = 0;
            // 
            // pnlListToolBar
            // 
            this.pnlListToolBar.Controls.Add(this.tbarList);
            this.pnlListToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlListToolBar.Location = new System.Drawing.Point(0, 0);
            this.pnlListToolBar.Name = "pnlListToolBar";
            this.pnlListToolBar.Size = new System.Drawing.Size(664, 24);
            this.pnlListToolBar.TabIndex = 21;
            // 
            // tbarList
            // 
            this.tbarList.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.tbarList.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbtnUp,
            this.tbtnDown,
            this.tbtn全選択,
            this.tbtn全解除,
            this.tbtn一覧から削除,
            this.tbtn一覧のクリア,
            this.tbtnタブの追加,
            this.tbtnタブの削除,
            this.tbtn更新});
            this.tbarList.DropDownArrows = true;
            this.tbarList.ImageList = this.imgList;
            this.tbarList.Location = new System.Drawing.Point(0, 0);
            this.tbarList.Name = "tbarList";
            this.tbarList.ShowToolTips = true;
            this.tbarList.Size = new System.Drawing.Size(664, 28);
            this.tbarList.TabIndex = 0;
            this.tbarList.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
            // 
            // tbtn更新
            // 
            this.tbtn更新.Name = "tbtn更新";
            this.tbtn更新.Text = "更新";
            // 
            // ttipListBox
            // 
            this.ttipListBox.AutoPopDelay = 5000;
            this.ttipListBox.InitialDelay = 50;
            this.ttipListBox.ReshowDelay = 500;
            // 
            // frmDocPrint
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(808, 449);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlOption);
            this.Controls.Add(this.pnlMainButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mnuメイン;
            this.Name = "frmDocPrint";
            this.Text = "AllPrint For .NET3.0";
            this.pnlOption.ResumeLayout(false);
            this.pnlOption.PerformLayout();
            this.pnlMainButton.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlList.ResumeLayout(false);
            this.pnlList.PerformLayout();
            this.pnlListToolBar.ResumeLayout(false);
            this.pnlListToolBar.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #region------イベント-------------------------------------------------------------------
        /// <summary>
        /// イベントメソッド セット
        /// </summary>
        private void f_setEventInit()
        {
            //Form
            this.Closing += new System.ComponentModel.CancelEventHandler(this.EV_Closing);
            //ボタン
            this.btn文書追加.Click += new EventHandler(EV_BUTTON_Click);
            // Every action button shares EV_BUTTON_Click, which tells them apart by comparing the
            // sender, so a new button needs both a subscription here and a branch there.
            this.btn文書リストを開く.Click += new EventHandler(EV_BUTTON_Click);
            this.btn文書リストを保存.Click += new EventHandler(EV_BUTTON_Click);
            this.btnExplorer.Click += new EventHandler(EV_BUTTON_Click);
            this.btnリスト文書圧縮保存.Click += new EventHandler(EV_BUTTON_Click);
            this.btn選択文書印刷.Click += new EventHandler(EV_BUTTON_Click);
            this.btn一覧文書全印刷.Click += new EventHandler(EV_BUTTON_Click);
            this.btn全タブ文書印刷.Click += new EventHandler(EV_BUTTON_Click);
            this.btn閉じる.Click += new EventHandler(EV_BUTTON_Click);
            this.btnプリンタ設定.Click += new EventHandler(EV_BUTTON_Click);

            //部数テキスト
            this.txt印刷部数.KeyPress += new KeyPressEventHandler(this.EV_txt印刷部数_KeyPress);
            // KeyPress rejects non-digits as they are typed, and LostFocus turns an empty box or a
            // plain "0" into "1".
            this.txt印刷部数.LostFocus += new EventHandler(this.EV_txt印刷部数_LoasFocus);

            //ファイルメニュー
            this.menuファイル.Popup += new EventHandler(this.EV_MENU_POPUP);
            // File menu items reuse the same click handler as the buttons; the menu's Popup event
            // recomputes which items are enabled just before the menu opens.
            this.mun文書追加.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnu文書を開く.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnuリスト開く.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnuリスト保存.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnuリスト文書圧縮保存.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnuExplorer.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnu文書のあるフォルダを開く.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnu印刷.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnu選択文書印刷.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnu一覧文書印刷.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnu全タブ文書印刷.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnu閉じる.Click += new EventHandler(this.EV_BUTTON_Click);

            //編集メニュー
            this.mnu編集.Popup += new EventHandler(this.EV_MENU_POPUP);
            // Edit menu items; tab add, delete and rename map to the same actions as the tab
            // context menu and the toolbar.
            this.mnuタブ追加.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnuタブ削除.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnuタブ名変更.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnu全選択.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnu全解除.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnu選択文書削除.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnuクリア.Click += new EventHandler(this.EV_BUTTON_Click);

            //その他
            this.mnu環境設定.Click += new EventHandler(this.EV_BUTTON_Click);
            // Other menu: settings dialog, command line help and version dialog, all shown
            // modally.
            this.mnuコマンドライン.Click += new EventHandler(this.EV_BUTTON_Click);
            this.mnuバージョン情報.Click += new EventHandler(this.EV_BUTTON_Click);

            //コンテキストメニュー
            this.cmnuList.Popup += new EventHandler(this.EV_CMENU_POPUP);
            // Context menu items for the list share the click handler too; cmnuList.Popup calls
            // s_SMenuEnabledSet so that the enable states and the file name in the captions are
            // rebuilt each time the menu opens.
            this.smnu開く.Click += new EventHandler(this.EV_BUTTON_Click);
            this.smnuExplorerByPath.Click += new EventHandler(this.EV_BUTTON_Click);
            this.smnu削除.Click += new EventHandler(this.EV_BUTTON_Click);
            this.smnu印刷.Click += new EventHandler(this.EV_BUTTON_Click);
            this.smnu印刷設定.Click += new EventHandler(this.EV_BUTTON_Click);
            this.smnu印刷設定クリア.Click += new EventHandler(this.EV_BUTTON_Click);
            this.smnu印刷設定ALLクリア.Click += new EventHandler(this.EV_BUTTON_Click);
            this.smnuプロバティ.Click += new EventHandler(this.EV_BUTTON_Click);
            this.smnuタブ_タブ追加.Click += new EventHandler(this.EV_BUTTON_Click);
            this.smnuタブ_タブ削除.Click += new EventHandler(this.EV_BUTTON_Click);
            this.smnuタブ_名前変更.Click += new EventHandler(this.EV_BUTTON_Click);

            //ツールボタン
            this.tbarList.ButtonClick += new ToolBarButtonClickEventHandler(this.EV_TOOLBAR_ButtonClick);

            //Drag&Drop
            this.DragOver += new DragEventHandler(this.EV_Form_DragOver);
            // Form-level drag handlers; EV_Form_DragOver only accepts a drop while the pointer is
            // vertically inside the tab header band.
            this.DragDrop += new DragEventHandler(this.EV_Form_DragDrop);

            //タブ名変更テキスト
            this.txtTabNameInput.KeyDown += new KeyEventHandler(this.EV_txtTabNameInput_KeyDown);
            // Rename editor: KeyDown commits on Enter, Validating commits when focus moves away,
            // KeyPress blocks characters that are not allowed in tab names, and Leave hides the
            // editor.
            this.txtTabNameInput.Validating += new System.ComponentModel.CancelEventHandler(this.EV_txtTabNameInput_Validating);
            this.txtTabNameInput.KeyPress += new KeyPressEventHandler(this.EV_txtTabNameInput_KeyPress);
            this.txtTabNameInput.Leave += new EventHandler(this.EV_txtTabNameInput_Leave);

            //タブ
            this.tabFile.DrawItem += new DrawItemEventHandler(this.EV_tabFile_DrawItem);
            // Tab control handlers cover owner drawing, Alt+arrow navigation, right-click menu,
            // tab dragging and dropping files or tabs onto headers.
            this.tabFile.KeyDown += new KeyEventHandler(this.EV_tabFile_KeyDown);
            this.tabFile.MouseDown += new MouseEventHandler(EV_tabFile_MouseDown);
            this.tabFile.MouseUp += new MouseEventHandler(EV_tabFile_MouseUp);
            this.tabFile.MouseMove += new MouseEventHandler(EV_tabFile_MouseMove);
            this.tabFile.SelectedIndexChanged += new EventHandler(EV_tabFile_Chenge);
            this.tabFile.DragOver += new DragEventHandler(this.EV_tabFile_DragOver);
            this.tabFile.DragDrop += new DragEventHandler(this.EV_tabFile_DragDrop);
        }
        /// <summary>
        /// リストビュー　デフォントイベント設定
        /// </summary>
        private void f_setEventListView()
        {
            // Hooks the per-list handlers onto the list view that m_TabCon currently returns.
            // Callers run it right after TabCon.AddTab, because each tab has its own ListView.
            // Each call adds another subscription, so it must run once per new list view; a second
            // call on the same view would double every handler.
            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();

            //リストビュー
            lvwList.KeyDown += new KeyEventHandler(this.EV_lstFile_KeyDown);
            lvwList.MouseUp += new MouseEventHandler(this.EV_lstFile_MouseUp);
            lvwList.MouseDown += new MouseEventHandler(this.EV_lstFile_MouseDown);
            lvwList.MouseMove += new MouseEventHandler(this.EV_lstFile_MouseMove);
            lvwList.MouseLeave += new EventHandler(EV_lstFile_MouseLeave);
            lvwList.QueryContinueDrag += new QueryContinueDragEventHandler(this.EV_lstFile_QueryContinueDrag);
            lvwList.DoubleClick += new EventHandler(this.EV_lstFile_DoubleClick);
            lvwList.DragDrop += new DragEventHandler(this.EV_lstFile_DragDrop);
            lvwList.DragEnter += new DragEventHandler(this.EV_lstFile_DragEnter);
            // All list views share one context menu instance, so its state always comes from
            // whichever list is current when it pops up.
            lvwList.ContextMenu = this.cmnuList;
        }

        /// <summary>
        /// フォームのクロズ時に発生するイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_Closing(Object sender, CancelEventArgs e)
        {
            // Only acts when the window is visible. With ListSaveConfirm, the user picks Yes
            // (save), No (skip saving) or Cancel, which aborts closing and returns before the size
            // is stored. Without it the list is saved silently; f_FinalSaveList itself still
            // writes only when StartUpEnd.ListSave is on.
            if (this.Visible)
            {
                if (m_SettingsCtl.StartUpEnd.ListSaveConfirm)
                {
                    switch (CALVITRA.CLib.Msg.getInstance().MsgYesNoCancel (this, "文書リストを保存しますか？")) {
                    case System.Windows.Forms.DialogResult.No: break;
                    case System.Windows.Forms.DialogResult.Yes:
                        f_FinalSaveList();
                        break;
                    case System.Windows.Forms.DialogResult.Cancel:
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    f_FinalSaveList();
                }
            
                // The window size is stored only in Same mode, meaning reopen at the last size;
                // init reads Width and Height back for both Same and Fixed modes.
                if (m_SettingsCtl.StartUpEnd.StartUpSize == Setting.StartUpEnd.Size.Same)
                {
                    m_SettingsCtl.StartUpEnd.Width = this.Width;
                    m_SettingsCtl.StartUpEnd.Height = this.Height;
                    m_SettingsCtl.SaveSettings();
                }
            }
        }
        /// <summary>
        /// ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_BUTTON_Click(object sender, System.EventArgs e)
        {
            // Maps the clicked control to an E_ACT by comparing it with each field in turn.
            // Several controls share an action; for example btn文書追加 and mun文書追加 both give 文書追加. A
            // sender with no branch does nothing.
            if (sender.Equals(this.btn文書追加)) { execAction(E_ACT.文書追加); }
            else if (sender.Equals(this.btn文書リストを開く)) { execAction(E_ACT.文書リスト読込); }
            else if (sender.Equals(this.btn文書リストを保存)) { execAction(E_ACT.文書リスト保存); }
            else if (sender.Equals(this.btnExplorer)) { execAction(E_ACT.Explorer); }
            else if (sender.Equals(this.btnリスト文書圧縮保存)) { execAction(E_ACT.リスト文書圧縮保存); }
            else if (sender.Equals(this.btn選択文書印刷)) { execAction(E_ACT.選択文書印刷); }
            else if (sender.Equals(this.btn一覧文書全印刷)) { execAction(E_ACT.一覧文書印刷); }
            else if (sender.Equals(this.btn全タブ文書印刷)) { execAction(E_ACT.全タブ文書印刷); }
            else if (sender.Equals(this.btn閉じる)) { execAction(E_ACT.閉じる); }
            else if (sender.Equals(this.btnプリンタ設定)) { execAction(E_ACT.プリンタ設定); }
            
            else if (sender.Equals(this.mun文書追加)) { execAction(E_ACT.文書追加); }
            else if (sender.Equals(this.mnu文書を開く)) { execAction(E_ACT.文書を開く); }
            else if (sender.Equals(this.mnuリスト開く)) { execAction(E_ACT.文書リスト読込); }
            else if (sender.Equals(this.mnuリスト保存)) { execAction(E_ACT.文書リスト保存); }
            else if (sender.Equals(this.mnuリスト文書圧縮保存)) { execAction(E_ACT.リスト文書圧縮保存); }
            else if (sender.Equals(this.mnuExplorer)) { execAction(E_ACT.Explorer); }
            else if (sender.Equals(this.mnu文書のあるフォルダを開く)) { execAction(E_ACT.文書のあるフォルダを開く); }
            else if (sender.Equals(this.mnu印刷)) { execAction(E_ACT.印刷); }
            else if (sender.Equals(this.mnu選択文書印刷)) { execAction(E_ACT.選択文書印刷); }
            else if (sender.Equals(this.mnu一覧文書印刷)) { execAction(E_ACT.一覧文書印刷); }
            else if (sender.Equals(this.mnu全タブ文書印刷)) { execAction(E_ACT.全タブ文書印刷); }
            else if (sender.Equals(this.mnu閉じる)) { execAction(E_ACT.閉じる); }
            else if (sender.Equals(this.mnuタブ追加)) { execAction(E_ACT.タブの追加); }
            else if (sender.Equals(this.mnuタブ削除)) { execAction(E_ACT.タブの削除); }
            else if (sender.Equals(this.mnuタブ名変更)) { execAction(E_ACT.タブ名前変更); }
            else if (sender.Equals(this.mnu全選択)) { execAction(E_ACT.全選択); }
            else if (sender.Equals(this.mnu全解除)) { execAction(E_ACT.全解除); }
            else if (sender.Equals(this.mnu選択文書削除)) { execAction(E_ACT.一覧から文書を削除); }
            else if (sender.Equals(this.mnuクリア)) { execAction(E_ACT.一覧のクリア); }
            else if (sender.Equals(this.mnuコマンドライン)) { execAction(E_ACT.コマンドライン); }
            else if (sender.Equals(this.mnu環境設定)) { execAction(E_ACT.環境設定); }
            else if (sender.Equals(this.mnuバージョン情報)) { execAction(E_ACT.バージョン情報); }
            
            else if (sender.Equals(this.smnu開く)) { execAction(E_ACT.文書を開く); }
            else if (sender.Equals(this.smnuExplorerByPath)) { execAction(E_ACT.文書のあるフォルダを開く); }
            else if (sender.Equals(this.smnu削除)) { execAction(E_ACT.一覧から文書を削除); }
            else if (sender.Equals(this.smnu印刷)) { execAction(E_ACT.印刷); }
            else if (sender.Equals(this.smnu印刷設定)) { execAction(E_ACT.印刷設定); }
            else if (sender.Equals(this.smnu印刷設定クリア)) { execAction(E_ACT.印刷設定クリア); }
            else if (sender.Equals(this.smnu印刷設定ALLクリア)) { execAction(E_ACT.印刷設定ALLクリア); }
            else if (sender.Equals(this.smnuプロバティ)) { execAction(E_ACT.プロバティ); }
            else if (sender.Equals(this.smnuタブ_タブ追加)) { execAction(E_ACT.タブの追加); }
            else if (sender.Equals(this.smnuタブ_タブ削除)) { execAction(E_ACT.タブの削除); }
            else if (sender.Equals(this.smnuタブ_名前変更)) { execAction(E_ACT.タブ名前変更); }
        }
        /// <summary>
        /// ツールボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_TOOLBAR_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // The ToolBar raises one ButtonClick for all of its buttons, so the clicked button is
            // found in e.Button; separators have no branch and are ignored.
            if (e.Button.Equals(this.tbtnUp)) { execAction(E_ACT.UP); }
            else if (e.Button.Equals(this.tbtnDown)) { execAction(E_ACT.DOWN); }
            else if (e.Button.Equals(this.tbtn全選択)) { execAction(E_ACT.全選択); }
            else if (e.Button.Equals(this.tbtn更新)) { execAction(E_ACT.更新); }
            else if (e.Button.Equals(this.tbtn全解除)) { execAction(E_ACT.全解除); }
            else if (e.Button.Equals(this.tbtn一覧から削除)) { execAction(E_ACT.一覧から文書を削除); }
            else if (e.Button.Equals(this.tbtn一覧のクリア)) { execAction(E_ACT.一覧のクリア); }
            else if (e.Button.Equals(this.tbtnタブの追加)) { execAction(E_ACT.タブの追加); }
            else if (e.Button.Equals(this.tbtnタブの削除)) { execAction(E_ACT.タブの削除); }
        }

        /// <summary>
        /// 各メニューに応じた処理を振り分ける
        /// </summary>
        /// <param name="p_Action"></param>
        private void execAction(E_ACT p_Action)
        {
            // Central dispatcher: each E_ACT value runs exactly one do… method, so buttons, menus,
            // toolbar and keyboard shortcuts behave the same way.
            switch (p_Action)
            {
                case E_ACT.文書追加: do文書追加(); break;
                case E_ACT.文書を開く: do文書を開く(); break;
                case E_ACT.文書リスト読込: do文書リスト読込(); break;
                case E_ACT.文書リスト保存: do文書リスト保存(); break;
                case E_ACT.Explorer: doExplorerを開く(); break;
                case E_ACT.文書のあるフォルダを開く: do文書のあるフォルダを開く(); break;
                case E_ACT.印刷: do印刷(); break;
                case E_ACT.選択文書印刷: do選択文書印刷(); break;
                case E_ACT.一覧文書印刷: do一覧文書印刷(); break;
                case E_ACT.全タブ文書印刷: do全タブ文書印刷(); break;
                case E_ACT.リスト文書圧縮保存: doリスト文書圧縮保存(); break;
                // Closing returns directly, skipping the forced collection that follows the other
                // actions, because the form is being torn down.
                case E_ACT.閉じる: do閉じる(); return;
                case E_ACT.タブの追加: doタブの追加(); break;
                case E_ACT.タブの削除: doタブの削除(); break;
                case E_ACT.タブ名前変更: doタブ名前変更(); break;
                case E_ACT.全選択: do全選択(); break;
                case E_ACT.全解除: do全解除(); break;
                case E_ACT.一覧から文書を削除: do一覧から文書を削除(); break;
                case E_ACT.一覧のクリア: do一覧のクリア(); break;
                case E_ACT.更新: do一覧の更新(); break;
                case E_ACT.環境設定: do環境設定(); break;
                case E_ACT.バージョン情報: doバージョン情報(); break;
                case E_ACT.コマンドライン: doコマンドライン(); break;
                case E_ACT.印刷設定: do印刷設定(); break;
                case E_ACT.印刷設定クリア: do印刷設定クリア(); break;
                case E_ACT.印刷設定ALLクリア: do印刷設定ALLクリア(); break;
                case E_ACT.プロバティ: doプロバティ(); break;
                case E_ACT.UP: doUP(); break;
                case E_ACT.DOWN: doDOWN(); break;
                case E_ACT.プリンタ設定: doプリンタ設定(); break;
            }
            // A full collection is requested after every action except closing.
            GC.Collect();
        }

        /// <summary>
        /// メインメニューポップアップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_MENU_POPUP(System.Object sender, System.EventArgs e)
        {
            // bln文書表示 is true only when the current tab has a list view with at least one row;
            // every enable flag below is derived from it.
            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();
            bool bln文書表示 = (lvwList != null && lvwList.Items.Count > 0);

            // Only the menu that is about to open is updated; Popup fires per top-level menu, so
            // each branch touches just its own items.
            if (sender.Equals(this.menuファイル))
            {
                //ファイルメニ
                this.mnu文書を開く.Enabled = bln文書表示;
                this.mnuリスト文書圧縮保存.Enabled = bln文書表示;
                this.mnu文書のあるフォルダを開く.Enabled = bln文書表示;
                // Printing the single active document additionally needs a selected row, while
                // printing the selection, the list or all tabs only needs rows to exist.
                this.mnu印刷.Enabled = (bln文書表示 && (lvwList.SelectedIndices.Count > 0));
                this.mnu選択文書印刷.Enabled = bln文書表示;
                this.mnu一覧文書印刷.Enabled = bln文書表示;
                this.mnu全タブ文書印刷.Enabled = bln文書表示;
            }
            else if (sender.Equals(this.mnu編集))
            {
                // Deselect all and delete need at least one selected row; select all and clear
                // only need a non-empty list.
                bool bln選択文書表示 = (bln文書表示 && lvwList.SelectedIndices.Count > 0);
                //編集
                this.mnu全選択.Enabled = bln文書表示;
                this.mnu全解除.Enabled = bln選択文書表示;
                this.mnu選択文書削除.Enabled = bln選択文書表示;
                this.mnuクリア.Enabled = bln文書表示;
            }

        }
        /// <summary>
        /// コンテキストメニュー表示前イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_CMENU_POPUP(System.Object sender, System.EventArgs e)
        {
            // Rebuilt on every popup because the captions are appended to below.
            s_SMenuEnabledSet();
        }
        /// <summary>
        /// コンテキストメニューの活性/非活性状態処理
        /// </summary>
        private void s_SMenuEnabledSet()
        {
            // Starts from a known state on each call: everything disabled except the settings
            // submenu root, and default captions restored. Without restoring the text, each popup
            // would append the file name again, for example "文書を開く(&O)【a.pdf】【a.pdf】".
            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();

            this.smnu開く.Enabled = false;
            this.smnuExplorerByPath.Enabled = false;
            this.smnu削除.Enabled = false;
            this.smnu印刷.Enabled = false;
            this.smnu印刷設定Root.Enabled = true;
            this.smnu印刷設定.Enabled = false;
            this.smnu印刷設定クリア.Enabled = false;
            this.smnu印刷設定ALLクリア.Enabled = false;
            this.smnuプロバティ.Enabled = false;

            this.smnu開く.Text = "文書を開く(&O)";
            this.smnu印刷.Text = "印刷(&P)";
            this.smnu印刷設定.Text = "印刷設定(&S)";
            this.smnu印刷設定クリア.Text = "クリア";

            // With any selection, the file-level items become available; the per-file settings
            // item additionally needs an active row.
            if (lvwList != null && lvwList.SelectedIndices.Count > 0)
            {
                this.smnu開く.Enabled = true;
                this.smnuExplorerByPath.Enabled = true;
                this.smnu削除.Enabled = true;
                this.smnu印刷.Enabled = true;
                this.smnuプロバティ.Enabled = true;
                this.smnu印刷設定クリア.Enabled = true;
                this.smnu印刷設定ALLクリア.Enabled = true;

                // m_intActiveIndex is the row under the pointer at the last mouse down, or -1 when
                // the click hit empty space. Only with a valid row is the file name added to the
                // captions; for C:\docs\a.pdf, "印刷(&P)" becomes "印刷(&P)【a.pdf】".
                if (m_intActiveIndex >= 0)
                {
                    this.smnu印刷設定.Enabled = true;
                    ListViewItem lvi = lvwList.Items[m_intActiveIndex];
                    string strFileName = m_TabCon.GetFileName(lvi);
                    string strName = "【" + Path.GetFileName(strFileName) + "】";
                    this.smnu開く.Text += strName;
                    this.smnu印刷.Text += strName;
                    this.smnu印刷設定.Text += strName;
                    this.smnu印刷設定クリア.Text += strName;
                }
            }
        }
        /// <summary>
        /// 印刷部数テキスト部キー入力イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_txt印刷部数_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lib.IsNumberChar decides which keys may be typed; marking the event handled stops
            // the character from reaching the box. Pasted text is not filtered here, and f_一括印刷
            // parses whatever ends up in the box.
            if (!Lib.IsNumberChar(e.KeyChar)) {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 印刷部数テキスト部フォーカス喪失イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_txt印刷部数_LoasFocus(object sender, System.EventArgs e)
        {
            // Only the exact texts "" and "0" are reset to "1"; a value such as "00" stays as
            // typed and is turned into 1 copy when f_一括印刷 parses it.
            if (this.txt印刷部数.Text.Equals("") || this.txt印刷部数.Text.Equals("0"))
            {
                this.txt印刷部数.Text = "1";
            }
        }
        /// <summary>
        /// フォーム上でドラッグした時に発生するイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_Form_DragOver(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            // The drop target band is the vertical span covering every tab header, from the
            // smallest Top to the largest Bottom. The top bound starts at 65535 so that the first
            // real tab replaces it. For two header rows spanning Y 2 to 42, a pointer at Y 30 may
            // drop and one at Y 100 may not.
            System.Drawing.Point pntDest = tabFile.PointToClient(new Point(e.X, e.Y));
            int iRowTop = 65535;
            int iRowBottom = 0;

            for (int i = 0; i < this.tabFile.TabCount; i++)
            {
                if (iRowTop > this.tabFile.GetTabRect(i).Top)
                {
                    iRowTop = this.tabFile.GetTabRect(i).Top;
                }
                if (iRowBottom < this.tabFile.GetTabRect(i).Bottom)
                {
                    iRowBottom = this.tabFile.GetTabRect(i).Bottom;
                }
            }

            // Inside the band, the effect depends on the payload: an ArrayList (rows dragged out
            // of a list) means Move, an Explorer file drop means Copy, a dragged TabPage means
            // Move, and anything else is refused.
            if (pntDest.Y >= iRowTop && pntDest.Y <= iRowBottom)
            {
                if (e.Data.GetDataPresent(typeof(System.Collections.ArrayList))) {
                    e.Effect = DragDropEffects.Move;
                } else if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                    e.Effect = DragDropEffects.Copy;
                } else if (e.Data.GetDataPresent(typeof(TabPage))) {
                    e.Effect = DragDropEffects.Move;
                } else {
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

        }

        /// <summary>
        /// フォーム上にdropされたときのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_Form_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Drops on the form outside a tab header: dragged rows or files each go into a brand
            // new tab, and a dragged tab moves to the end. The finally block refreshes the buttons
            // and restores the cursor even when f_AddTab refuses and the handler returns early.
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                if (e.Data.GetDataPresent(typeof(System.Collections.ArrayList)))
                {
                    // A new tab is needed first; when f_AddTab refuses because of the licence or
                    // the tab limit, the effect is set to None so the source list keeps its rows.
                    if (!f_AddTab())
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                    System.Collections.ArrayList arrFile = (System.Collections.ArrayList)e.Data.GetData(typeof(System.Collections.ArrayList));
                    for (int i = 0; i < arrFile.Count; i++)
                    {
                        FileInfoList.FileInformation fi = (FileInfoList.FileInformation)arrFile[i];
                        // The FileInformation records are re-registered under the new tab's
                        // handle, so their stored print options travel with them instead of being
                        // rebuilt from the file.
                        m_FileInfoList.AddFileInfo(m_TabCon.GetTabPage().Handle, fi);
                        m_TabCon.AddListItem(fi, m_SettingsCtl.Document.AddDocSelect);
                    }
                    // Column widths are recalculated once, after all rows are added.
                    m_TabCon.ResizeList();
                }
                else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    if (!f_AddTab())
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                    // BeginUpdate and EndUpdate bracket the whole batch so that the list repaints
                    // once instead of once per file.
                    System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();
                    lvwList.BeginUpdate();

                    string[] strFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                    // Dropped paths are sorted with Lib.ArraySort before adding, so the list order
                    // does not depend on the order Explorer supplied.
                    strFiles = Lib.ArraySort(strFiles);

                    this.s_FileAdd(strFiles, tabFile.SelectedTab);

                    m_TabCon.ResizeList();
                    lvwList.EndUpdate();
                }
                else if (e.Data.GetDataPresent(typeof(TabPage)))
                {
                    // A tab dropped off the header strip is removed and appended, which moves it
                    // to the last position, and then selected.
                    TabPage ptGrpTab = (TabPage)e.Data.GetData(typeof(TabPage));
                    this.tabFile.TabPages.Remove(ptGrpTab);
                    this.tabFile.TabPages.Add(ptGrpTab);
                    this.tabFile.SelectedTab = ptGrpTab;
                }
            }
            finally
            {
                // false asks s_ButtonEnabledSet to compute states from the current list contents
                // rather than disable everything.
                this.s_ButtonEnabledSet(m_TabCon.GetListView(), false);
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// リストビュー　マウスダウンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_lstFile_MouseDown(Object sender, MouseEventArgs e)
        {
            // Records which row the pointer is on for open, print and settings actions that work
            // on the active row rather than on the whole selection.
            ListView lvwList = (ListView)sender;
            if (sender.Equals(lvwList))
            {
                ListViewItem lvi = lvwList.GetItemAt(e.X, e.Y);
                if (lvi != null)
                {
                    m_intActiveIndex = lvi.Index;
                }
                else
                {
                    m_intActiveIndex = -1;
                }

                // A left press with rows selected remembers the drag origin; EV_lstFile_MouseMove
                // starts dragging once the pointer moves far enough from it. With nothing
                // selected, no drag can start.
                if (e.Button == MouseButtons.Left)
                {
                    if (lvwList.SelectedIndices.Count > 0)
                    {
                        m_mousePoint = new Point(e.X, e.Y);
                    }
                    else
                    {
                        m_mousePoint = Point.Empty;
                    }
                }
            }
        }
        /// <summary>
        /// リストビュー　マウスアップイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_lstFile_MouseUp(object sender, MouseEventArgs e)
        {
            // Clearing the origin on release means that later moves without a pressed button never
            // start a drag.
            m_mousePoint = Point.Empty;
        }
        /// <summary>
        /// リストビュー　マウスムーブイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_lstFile_MouseMove(Object sender, MouseEventArgs e)
        {
            ListView lvwList = (ListView)sender;
            System.Drawing.Point mousePoint = lvwList.PointToClient(new System.Drawing.Point(e.X, e.Y));

            // Some mouse events arrive without real movement; skipping a repeated point avoids
            // rebuilding and re-showing the tooltip on every one of them.
            System.Drawing.Point mPoint = new Point(e.X, e.Y);
            if (m_mousePointPrev == mPoint)
            {
                return;
            }
            m_mousePointPrev = mPoint;

            // Tooltip: rebuilt only when the pointer reaches a different row or the tooltip is
            // inactive, so it does not flicker while the pointer stays on one row.
            if (ttipListBox != null)
            {
                ListViewItem lvwiItem = lvwList.GetItemAt(e.X, e.Y);
                if (lvwiItem != null)
                {
                    int intNo = lvwiItem.Index;
                    if (intNo != m_intMouseIndex || !ttipListBox.Active)
                    {
                        if (ttipListBox.Active)
                        {
                            ttipListBox.Active = false;
                        }
                        if (intNo >= 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            // Sub-items 1 to 4 hold folder, size, type and modified time, and
                            // sub-item 6 the per-file settings. Replace runs on the whole builder,
                            // so every comma in the text built so far becomes a line break,
                            // turning a settings string such as "A=1,B=2" into two lines.
                            sb.AppendFormat("ファイル名：{0}", lvwiItem.Text);
                            sb.AppendFormat("\r\nフォルダ名：{0}", lvwiItem.SubItems[1].Text);
                            sb.AppendFormat("\r\nサイズ：{0}", lvwiItem.SubItems[2].Text);
                            sb.AppendFormat("\r\n種類：{0}", lvwiItem.SubItems[3].Text);
                            sb.AppendFormat("\r\n更新時間：{0}", lvwiItem.SubItems[4].Text);
                            sb.AppendFormat("\r\n個別設定：\r\n{0}", lvwiItem.SubItems[6].Text).Replace(",", "\r\n");
                            // Shown at the pointer for 5000 ms, matching the tooltip's
                            // AutoPopDelay.
                            ttipListBox.Show(sb.ToString(), lvwList, e.X, e.Y, 5000);

                        }
                        ttipListBox.Active = true;
                        m_intMouseIndex = intNo;
                    }
                }
                else if (m_intMouseIndex != -1)
                {
                    // Leaving all rows resets the remembered row to -1, so re-entering the same
                    // row shows the tooltip again.
                    m_intMouseIndex = -1;
                    ttipListBox.Active = false;
                }
            }

            // The drag starts only once the pointer leaves a DragSize rectangle centred on the
            // press point. With a 4×4 drag size and a press at (100, 50), the rectangle covers X
            // 98 to 101 and Y 48 to 51, so a move to (105, 50) starts the drag.
            if (m_mousePoint != Point.Empty)
            {
                Rectangle dragRect = new Rectangle(m_mousePoint.X - (SystemInformation.DragSize.Width / 2),
                                                   m_mousePoint.Y - (SystemInformation.DragSize.Height / 2),
                                                   SystemInformation.DragSize.Width,
                                                   SystemInformation.DragSize.Height);

                if (!dragRect.Contains(e.X, e.Y))
                {
                    string[] d;
                    
                    d = new string[lvwList.SelectedItems.Count];

                    for (int i = 0; i < lvwList.SelectedItems.Count; i++)
                    {
                        d[i] = m_TabCon.GetFileName(lvwList.Items[i]);
                    }

                    // The source tab handle is captured before DoDragDrop, because a drop on
                    // another tab header changes the selected tab, and after the call m_TabCon
                    // would refer to the target.
                    IntPtr formHandle = m_TabCon.GetTabPage().Handle;
                    System.Collections.ArrayList arrayList = new ArrayList();
                    // The payload is an ArrayList of FileInformation records looked up by file
                    // number; drop handlers recognise it by its type and reuse the records with
                    // their print options.
                    foreach (System.Windows.Forms.ListViewItem item in lvwList.SelectedItems)
                    {
                        arrayList.Add(m_FileInfoList.GetFileFromList(m_TabCon.GetTabPage().Handle, m_TabCon.GetFileNo(item)));
                    }
                    // DoDragDrop blocks until the drop completes and returns the effect the target
                    // chose.
                    DragDropEffects dde1 = lvwList.DoDragDrop(arrayList, DragDropEffects.All);

                    // Only a Move result removes the rows from this list. Drop targets return None
                    // for a Ctrl-drop, a refused duplicate or a failure, so in those cases the
                    // source keeps its rows, which gives copy semantics.
                    if (dde1 == DragDropEffects.Move)
                    {
                        //itemをドラッグ中の表示に戻す
                        m_intMouseIndex = -1;

                        foreach (System.Windows.Forms.ListViewItem item in lvwList.SelectedItems)
                        {
                            // item.Tag holds the file number under which FileInfoList stores the
                            // record, so the record and its row are removed together.
                            m_FileInfoList.DelFile(formHandle, (int)item.Tag);
                            item.Remove();
                        }
                        lvwList.Refresh();
                    }
                    // Reset so that the same press cannot start a second drag.
                    m_mousePoint = System.Drawing.Point.Empty;
                }
            }

        }

        /// <summary>
        /// リストビュー　マウスリーブイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_lstFile_MouseLeave(object sender, EventArgs e)
        {
            // Hides the tooltip once the pointer leaves the list.
            if (ttipListBox != null)
            {
                ttipListBox.Active = false;
            }
        }
        /// <summary>
        /// リストビュー　ドラッグ継続イベント
        /// </summary>
        /// <param name="e"></param>
        private void EV_lstFile_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
        {
            // KeyState bit 2 is the right mouse button; pressing it during a drag cancels the
            // drag.
            if ((e.KeyState & 2) == 2)
            {
                e.Action = DragAction.Cancel;
            }
        }

        /// <summary>
        /// リストビュー　ダブルクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_lstFile_DoubleClick(System.Object sender, System.EventArgs e)
        {
            ListView lvw = (ListView)sender;
            try {

                    // The first selected row is the one acted on.
                    ListViewItem lvi = lvw.SelectedItems[0];
                    string strFileName = this.m_TabCon.GetFileName(lvi);
                    int intNo = lvi.Index;

                    if (intNo > (-1)) {
                        // The Document.DoubleClick setting chooses the action: when it is off the
                        // file is opened with its editor, when it is on the plugin print settings
                        // dialog for that row is shown.
                        if (!this.m_SettingsCtl.Document.DoubleClick) {
                            s_文書開く(strFileName);
                        } else {
                            s_show印刷設定(strFileName, lvi);
                        }
                    }
                } catch (Exception EX) {
                    // Any exception from the lookup or the launch is logged and reported instead
                    // of escaping the event handler.
                    Log.getInstance().Out(Log.LogInfo.Exclamation, "EV_lstFile_DoubleClick()", EX.Message + "\n" + EX.StackTrace);
                    Msg.getInstance().ErrMsg(this, "ファイルを開けませんでした" + "\n" + EX.Message);
                }
        }
        /// <summary>
        /// リストビュー　キーダウンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_lstFile_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the active row, the same as the open menu item; only plain Enter counts,
            // because KeyData includes modifier keys.
            if (e.KeyData == Keys.Return)
            {
                execAction(E_ACT.文書を開く);
            }
        }
        /// <summary>
        /// リストビュー ドラッグエンターイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_lstFile_DragEnter(object sender, DragEventArgs e)
        {
            // A non-empty m_mousePoint means the drag started in this list, so dropping rows back
            // onto their own list is refused; only Explorer file drops are accepted, as copies.
            if (m_mousePoint != Point.Empty)
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// リストビュー　ドラッグドロップイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_lstFile_DragDrop(object sender, DragEventArgs e)
        {
            // Explorer files dropped straight onto a list are added to the currently selected tab.
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                string[] strFiles;
                ListView lvwList = m_TabCon.GetListView();
                lvwList.BeginUpdate();

                //ListBoxの選択状態をなくす
                lvwList.SelectedItems.Clear();

                strFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                strFiles = Lib.ArraySort(strFiles);

                // Only file-drop data is added; any other payload leaves the list unchanged and
                // reports no effect.
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    s_FileAdd(strFiles, tabFile.SelectedTab);
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }

                m_TabCon.ResizeList();
                lvwList.EndUpdate();

                ListView lvw = m_TabCon.GetListView();
                s_ButtonEnabledSet(lvw, false);
                // Activating the form brings focus back from Explorer after the drop.
                this.Activate();

            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// タブ  マウスダウンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_tabFile_MouseDown(object sender, MouseEventArgs e)
        {
            // GetPointIndex converts a client point into a tab index, negative when the point is
            // not on a tab.
            int pageNo;
            System.Drawing.Point pnt;
            pnt = new System.Drawing.Point();
            Control ctl = (Control)sender;
            pnt.X = e.X;
            pnt.Y = e.Y;

            TabControl tc = (TabControl)sender;

            pageNo = m_TabCon.GetPointIndex(pnt);

            // A right-click first selects the tab under the pointer and then calls the change
            // handler directly, so the buttons and the active row are refreshed even when that tab
            // was already selected and no SelectedIndexChanged fires. The tab menu then opens at
            // the click point.
            if (e.Button == MouseButtons.Right)
            {
                if (pageNo >= 0)
                {
                    tc.SelectedIndex = pageNo;
                    EventArgs ee = new EventArgs();
                    this.EV_tabFile_Chenge(sender, ee);
                }
                pnt.X = e.X;
                pnt.Y = e.Y;
                this.cmnuTab.Show(ctl, pnt);
            }
            else if (e.Button == MouseButtons.Left)
            {
                // A left press on a tab remembers the drag origin; a press on empty header space
                // does not.
                if (pageNo >= 0)
                {
                    m_tabMouse = new Point(pnt.X, pnt.Y);
                }
            } else {
                m_tabMouse = Point.Empty;
            }
            

        }
        /// <summary>
        /// タブ  マウスアップイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_tabFile_MouseUp(object sender, MouseEventArgs e)
        {
                // Release ends any pending tab drag.
                m_tabMouse = Point.Empty;
        }
        /// <summary>
        /// タブ  マウスムーブイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_tabFile_MouseMove(object sender, MouseEventArgs e)
        {
            // Same threshold test as the list drag: once the pointer leaves the DragSize box
            // around the press point, the tab under the original press point is dragged.
            if (m_tabMouse != Point.Empty)
            {
                Rectangle dragRect = new Rectangle(m_tabMouse.X - (SystemInformation.DragSize.Width / 2),
                                                   m_tabMouse.Y - (SystemInformation.DragSize.Height / 2),
                                                   SystemInformation.DragSize.Width,
                                                   SystemInformation.DragSize.Height);

                if (!dragRect.Contains(e.X, e.Y))
                {
                    int pageNo = m_TabCon.GetPointIndex(m_tabMouse);
                    // The press point may no longer map to a tab, for example after the tabs were
                    // rearranged, and then no drag starts.
                    if (pageNo < 0) {
                        return;
                    }
                    TabPage tabPage = tabFile.TabPages[pageNo];
                    // The TabPage object itself is the payload; EV_tabFile_DragDrop and
                    // EV_Form_DragDrop recognise it by its type.
                    tabFile.DoDragDrop(tabPage, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
                    m_tabMouse = Point.Empty;
                }
            }
        }

        /// <summary>
        /// タブチェンジイベント 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_tabFile_Chenge(object sender, EventArgs e)
        {
            // A different tab means a different list, so the buttons follow the new list's
            // contents, and the remembered active row, which belonged to the old list, is
            // discarded.
            s_ButtonEnabledSet(m_TabCon.GetListView(), false);

            m_intActiveIndex = -1;
        }
        /// <summary>
        /// タブ 描写イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_tabFile_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Owner drawing, because DrawMode is OwnerDrawFixed. The background shows whether the
            // tab's handle is in m_htList, which do文書リスト保存 fills when a tab is saved to a list
            // file. A selected tab is Aqua when saved and BurlyWood otherwise; other tabs are
            // Bisque when saved and White otherwise.
            System.Windows.Forms.TabControl tab = (System.Windows.Forms.TabControl)sender;
            string txt = tab.TabPages[e.Index].Text;

            System.Drawing.Brush br, br_back;
            System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
            // State is compared for equality, so only a state that is exactly Selected counts as
            // the selected tab.
            if (e.State == System.Windows.Forms.DrawItemState.Selected) {
                br = System.Drawing.Brushes.Black;
                if (m_htList.ContainsKey(tab.SelectedTab.Handle)) {
                    //選択されているタブの文字色と背景色
                    br_back = System.Drawing.Brushes.Aqua;
                } else {
                    //選択されているタブの文字色と背景色
                    br_back = System.Drawing.Brushes.BurlyWood;
                }
            }
            else
            {
                br = System.Drawing.Brushes.Black;
                if (m_htList.ContainsKey(tab.TabPages[e.Index].Handle))
                {
                    //背景色
                    br_back = System.Drawing.Brushes.Bisque;
                }
                else
                {
                    //背景色
                    br_back = System.Drawing.Brushes.White;
                }
                
            }
            // The caption is centred both ways inside the tab bounds after the background is
            // filled.
            sf.Alignment = System.Drawing.StringAlignment.Center;
            sf.LineAlignment = System.Drawing.StringAlignment.Center;
            e.Graphics.FillRectangle(br_back, e.Bounds);
            e.Graphics.DrawString(txt, e.Font, br, e.Bounds, sf);
        }

        /// <summary>
        /// タブ ドラッグスルー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_tabFile_DragOver(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Screen coordinates from the drag event are converted to tab control coordinates
            // before the hit test.
            TabControl tc = (TabControl)sender;
            Point pnt = new Point(e.X, e.Y);
            Point ptcClient = tc.PointToClient(pnt);

            int pageNo = m_TabCon.GetPointIndex(ptcClient);
            // Rows dragged from a list come from the selected tab, so hovering over that same tab
            // is refused; any other tab accepts them as a Move.
            if (e.Data.GetDataPresent(typeof(System.Collections.ArrayList)))
            {
                if (pageNo == tc.SelectedIndex)
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                // Explorer files can be dropped on any tab, or on empty header space, where
                // EV_tabFile_DragDrop creates a new tab.
                e.Effect = DragDropEffects.Copy;
            }
            else if (e.Data.GetDataPresent(typeof(TabPage)))
            {
                // A tab cannot be dropped on itself; dropping it on another tab either merges or
                // reorders, as decided in EV_tabFile_DragDrop.
                if (pageNo == tc.SelectedIndex)
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// タブ ドロップイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_tabFile_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Handles three payloads on the header strip: rows from another tab, Explorer files,
            // and a dragged tab. Every path ends in the finally block, which resizes the list,
            // closes any list update, refreshes the buttons, activates the form and restores the
            // cursor.
            TabControl tc = (TabControl)sender;
            System.Windows.Forms.ListView lvw = null;
            string[] strFiles = null;

            Point pnt = new Point(e.X, e.Y);
            Point ptcClient = tc.PointToClient(pnt);
            int pageNo = m_TabCon.GetPointIndex(ptcClient);

            
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                if (e.Data.GetDataPresent(typeof(System.Collections.ArrayList)))
                {
                    // The target tab is selected first because m_TabCon and tabFile.SelectedTab
                    // are used below as the destination.
                    tabFile.SelectedIndex = pageNo;
                    tc.SelectedIndex = pageNo;
                    System.Collections.ArrayList arrgrp = (System.Collections.ArrayList)e.Data.GetData(typeof(System.Collections.ArrayList));
                    for (int k = 0; k < arrgrp.Count; k++)
                    {
                        FileInfoList.FileInformation fi = (FileInfoList.FileInformation)arrgrp[k];

                        // KeyState bit 8 is Ctrl. Without Ctrl the drop is a move, and DelFile is
                        // called with the record's FileNo before the record is re-added.
                        if ((e.KeyState & 8) == 0) {  //Ctrlキー制御を解除
                            this.m_FileInfoList.DelFile(m_TabCon.GetTabPage().Handle, fi.FileNo);
                        }

                        // Duplicates are checked by file name against the target tab.
                        if (!m_FileInfoList.IsExistFile(tabFile.SelectedTab.Handle, fi.FileName))
                        {
                            int intNo = this.m_FileInfoList.AddFileInfo(m_TabCon.GetTabPage().Handle, fi);
                            // The record receives the file number it was given in the target tab,
                            // so later lookups by Tag find it there.
                            fi.FileNo = intNo;
                            this.m_TabCon.AddListItem(fi, m_SettingsCtl.Document.AddDocSelect);
                        }
                        else
                        {
                            // With duplicates disallowed, a repeated file is skipped. When
                            // warnings are on, the user may stop; answering No sets the effect to
                            // None so the source list keeps all its rows, even those already
                            // copied.
                            if (!m_SettingsCtl.Document.DuplicationDoc)
                            {
                                if (m_SettingsCtl.Document.WarringMsg)
                                {
                                    string strMsg = "このファイルは登録されています。継続しますか？\n[" + fi.FileName + "]";
                                    if (CALVITRA.CLib.Msg.getInstance().MsgYesNo(this, strMsg) == DialogResult.No)
                                    {
                                        e.Effect = DragDropEffects.None;
                                        return;
                                    }
                                }
                                continue;
                            }
                            else
                            {
                                int intNo = this.m_FileInfoList.AddFileInfo(m_TabCon.GetTabPage().Handle, fi);
                                fi.FileNo = intNo;
                                this.m_TabCon.AddListItem(fi, m_SettingsCtl.Document.AddDocSelect);
                            }
                        }
                    }
                    // A Ctrl-drop reports None, so EV_lstFile_MouseMove does not remove the
                    // dragged rows from the source list and the result is a copy.
                    if ((e.KeyState & 8) > 0) {
                        e.Effect = DragDropEffects.None;
                    }
                    EventArgs ee = new EventArgs();
                    // Calls the change handler directly so that buttons and the active row match
                    // the newly selected target.
                    this.EV_tabFile_Chenge(sender, ee);

                } else if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                    strFiles = (string[])e.Data.GetData(DataFormats.FileDrop);

                    lvw = m_TabCon.GetListView();
                    // Ctrl plus exactly one file treats the file as a document list and loads it
                    // into new tabs instead of listing it.
                    if ((e.KeyState & 8) > 0 && strFiles.Length == 1)           // Ctrl + Drop
                    {
                        this.s_文書リストをリストへ設定(strFiles[0]);
                    }
                    else
                    {
                        // A drop on empty header space (pageNo < 0) creates a new tab for the
                        // files; a drop on a tab adds to that tab.
                        if (pageNo < 0)
                        {
                            if (!f_AddTab())
                            {
                                e.Effect = DragDropEffects.None;
                                return;
                            }
                        } else {
                            tabFile.SelectedIndex = pageNo;
                        }
                        // Paired with the EndUpdate in the finally block, which runs because lvw
                        // is no longer null.
                        lvw.BeginUpdate();

                        strFiles = Lib.ArraySort(strFiles);
                        s_FileAdd(strFiles, tabFile.SelectedTab);
                    }
                } else if (e.Data.GetDataPresent(typeof(TabPage))) {
                    TabPage ptgTab = (TabPage)e.Data.GetData(typeof(TabPage));
                    // Two probe points 10 px to either side decide the intent. When all three
                    // points hit the same tab, the pointer is inside a tab and its contents are
                    // merged. When the left probe hits another tab, the pointer is near that tab's
                    // left edge; when the right probe does, it is near the right edge, and the tab
                    // is reordered.
                    int pgno = m_TabCon.GetPointIndex(ptcClient);
                    int pgno1 = m_TabCon.GetPointIndex(new Point(ptcClient.X - 10, ptcClient.Y));
                    int pgno2 = m_TabCon.GetPointIndex(new Point(ptcClient.X + 10, ptcClient.Y));
                    if (pgno == pgno1 && pgno == pgno2)
                    {
                        // Merge: the rows of the dragged tab are appended to the tab under the
                        // pointer after confirmation, and the dragged tab is then deleted.
                        if (CALVITRA.CLib.Msg.getInstance().MsgYesNo(this, "タブの内容を移動しますか?") == DialogResult.Yes)
                        {
                            // The tab that was selected before the drop is remembered so that it
                            // can be deleted after its rows are copied; the target is selected
                            // again afterwards because deleting changes the selection.
                            int iTabSelectIndex = tabFile.SelectedIndex;
                            tabFile.SelectedIndex = pgno;
                            TabPage tspCopyT = tabFile.SelectedTab;
                            lvw = (System.Windows.Forms.ListView)ptgTab.Controls[0];
                            foreach (System.Windows.Forms.ListViewItem item in lvw.Items) {
                                FileInfoList.FileInformation fi = m_FileInfoList.GetFileFromList(ptgTab.Handle, m_TabCon.GetFileNo(item));
                                int intFileNo = m_FileInfoList.AddFileInfo(m_TabCon.GetTabPage().Handle, fi);
                                // Only a positive file number counts as successfully added; other
                                // values are skipped without adding a row.
                                if (intFileNo > 0) {
                                    fi.FileNo = intFileNo;
                                    m_TabCon.AddListItem(fi, m_SettingsCtl.Document.AddDocSelect);
                                }
                            }
                            s_DeleteTab(iTabSelectIndex);
                            tabFile.SelectedTab = tspCopyT;
                        }
                    }
                    else if (pgno != pgno1)
                    {
                        // Left-edge drop: the index is computed against the tab list after Remove.
                        // With tabs A, B, C and A dropped on C's left edge, pgno is 2, pgno1 is 1
                        // and ptgindx is 0 < 2, so InsertTab gets 1, the slot between B and C once
                        // A is removed. Dropping C on B's left edge gives ptgindx 2, so InsertTab
                        // gets pgno1 + 1 = 1.
                        if (pgno1 < tabFile.TabPages.Count)
                        {
                            int ptgindx = tabFile.TabPages.IndexOf(ptgTab);
                            this.tabFile.TabPages.Remove(ptgTab);

                            if (ptgindx < (pgno1 + 1))
                            {
                                m_TabCon.InsertTab(ptgTab, pgno1);
                            }
                            else
                            {
                                m_TabCon.InsertTab(ptgTab, pgno1 + 1);
                            }
                            this.tabFile.SelectedTab = ptgTab;
                        }
                    }
                    else if (pgno != pgno2)
                    {
                        // Right-edge drop: with A dropped on B's right edge, pgno2 is 2 and
                        // ptgindx is 0, so InsertTab gets pgno2 - 1 = 1, between B and C after A
                        // is removed. pgno2 of -1 means the pointer is past the last tab, and the
                        // tab is appended.
                        if (pgno2 < tabFile.TabPages.Count)
                        {
                            int ptgindx = tabFile.TabPages.IndexOf(ptgTab);
                            this.tabFile.TabPages.Remove(ptgTab);
                            if (pgno2 != -1) 
                            {
                                if (pgno2 > ptgindx)
                                {
                                    m_TabCon.InsertTab(ptgTab, pgno2 - 1);
                                }
                                else
                                {
                                    m_TabCon.InsertTab(ptgTab, pgno2);
                                }
                            }
                            else
                            {
                                tabFile.TabPages.Add(ptgTab);  //タブ最後尾に移動する
                            }
                            this.tabFile.SelectedTab = ptgTab;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure reports no effect, so a source list never removes rows after a
                // failed drop; the error is logged rather than shown.
                e.Effect = DragDropEffects.None;
                Log.getInstance().Out(Log.LogInfo.ERROR, "EV_tabFile_DragDrop()", ex.Message + "\r\n" + ex.StackTrace);
            }
            finally
            {
                m_TabCon.ResizeList();
                if (lvw != null) {
                    lvw.EndUpdate();
                }
                s_ButtonEnabledSet(m_TabCon.GetListView(), false);
                Activate();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// タブ キーダウンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_tabFile_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Any key on the tab strip forgets the active row. Alt+Right and Alt+Left step to the
            // next and previous tab; KeyData must match exactly, so other modifier combinations do
            // nothing.
            if (sender.Equals(this.tabFile))
            {
                m_intActiveIndex = -1;
                if (e.KeyData == (System.Windows.Forms.Keys.Right | System.Windows.Forms.Keys.Alt))
                {
                    m_TabCon.NextTab();
                }
                else if (e.KeyData == (System.Windows.Forms.Keys.Left | System.Windows.Forms.Keys.Alt))
                {
                    m_TabCon.BackTab();
                }
            }
        }

        /// <summary>
        /// タブ名変更 キーダウンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_txtTabNameInput_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter commits the rename. The name is measured in Shift_JIS bytes, where full-width
            // characters take 2 bytes and ASCII 1, and at most 100 bytes are accepted: 50
            // full-width characters are 100 bytes and pass, 51 are 102 and are rejected.
            TextBox txt = (TextBox)sender;
            if (e.KeyData == Keys.Return)
            {
                bool blnResult = true;

                byte[] bytBuf = Encoding.GetEncoding("Shift_Jis").GetBytes(txt.Text);
                if (bytBuf.Length <= 100) {
                    // txt.Tag holds the index of the tab being renamed. A true result from
                    // SetTabName means the name was applied, so the editor is hidden.
                    blnResult = !m_TabCon.SetTabName(txt.Text, int.Parse(txt.Tag.ToString()));
                }

                // Hidden by disabling, shrinking to zero size and moving aside, so it cannot take
                // focus or cover the tabs.
                if (!blnResult)
                {
                    this.txtTabNameInput.Enabled = false;
                    this.txtTabNameInput.Location = new System.Drawing.Point(424, 8);
                    this.txtTabNameInput.Size = new System.Drawing.Size(0, 0);
                    this.txtTabNameInput.Visible = false;
                }
                else
                {
                    // Rejected (too long or refused by SetTabName): the current tab name is put
                    // back and selected, so the editor stays open for another try.
                    TabPage tsp = this.tabFile.TabPages[(int)txt.Tag];
                    txt.Text = tsp.Text;
                    txt.SelectAll();
                    txt.Select();
                }
            }
        }
        /// <summary>
        /// タブ名変更 キープレスイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_txtTabNameInput_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Blocks characters that are not allowed in the name before they reach the box;
            // marking the event handled drops the character.
            switch (e.KeyChar)
            {
                case '*':
                case '/':
                case ':':
                case '<':
                case '>':
                case '?':
                case '@':
                case '|':
                    e.Handled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// タブ名変更 バリデイトイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_txtTabNameInput_Validating(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Same commit rules as Enter, run when focus leaves with validation. e.Cancel is never
            // set, so focus can always move on, and a rejected name just reverts to the current
            // one.
            TextBox txt = (TextBox)sender;
            bool blnResult = true;

            byte[] bytBuf = Encoding.GetEncoding("Shift_Jis").GetBytes(txt.Text);
            if (bytBuf.Length <= 100)
            {
                blnResult = !m_TabCon.SetTabName(txt.Text, int.Parse(txt.Tag.ToString()));
            }

            if (!blnResult)
            {
                this.txtTabNameInput.Enabled = false;
                this.txtTabNameInput.Location = new System.Drawing.Point(424, 8);
                this.txtTabNameInput.Size = new System.Drawing.Size(0, 0);
                this.txtTabNameInput.Visible = false;
            }
            else
            {
                TabPage tsp = this.tabFile.TabPages[(int)txt.Tag];
                txt.Text = tsp.Text;
                txt.SelectAll();
                txt.Select();
            }
        }

        /// <summary>
        /// タブ名変更　フォーカス喪失イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_txtTabNameInput_Leave(System.Object sender, System.EventArgs e)
        {
            // Leaving the editor always hides it; a rename that was not committed through Enter or
            // Validating is discarded.
            TextBox txt = (TextBox)sender;
            this.txtTabNameInput.Enabled = false;
            this.txtTabNameInput.Location = new System.Drawing.Point(424, 8);
            this.txtTabNameInput.Size = new System.Drawing.Size(0, 0);
            this.txtTabNameInput.Visible = false;
        }
        #endregion-----------------------------------------------------------------------------
        #region------メソッド-------------------------------------------------------------------
        /// <summary>
        /// 文書追加
        /// </summary>
        private void do文書追加()
        {
            // Suspends repainting before the dialog so that adding many files repaints once.
            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();

            string[] strFiles;
            lvwList.BeginUpdate();

            strFiles = m_FileCon.openFileDlg();
            // null from openFileDlg means the user cancelled; the update started above must still
            // be ended.
            if (strFiles == null)
            {
                lvwList.EndUpdate();
                return;
            }

            // Files go into the currently selected tab.
            s_FileAdd(strFiles, tabFile.SelectedTab);
            m_TabCon.ResizeList();
            lvwList.EndUpdate();
            lvwList.Refresh();
            this.Activate();
            s_ButtonEnabledSet(m_TabCon.GetListView(), false);
        }
        /// <summary>
        /// 文書開く
        /// </summary>
        private void do文書を開く()
        {
            // Opens the active row (the one under the last click), not every selected row; with no
            // active row nothing happens.
            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();

            if (m_intActiveIndex >= 0)
            {
                System.Windows.Forms.ListViewItem lvi = lvwList.Items[m_intActiveIndex];

                s_文書開く(m_TabCon.GetFileName(lvi));
            }
        }
        

        /// <summary>
        /// 文書リスト読込
        /// </summary>
        private void do文書リスト読込()
        {
            try
            {
                dlgFileOpen.Title = "ファイルを開く";
                dlgFileOpen.Filter = "文書リストファイル (*.lst, *.txt)|*.lst;*.txt|すべてのファイル (*.*)|*.*";
                dlgFileOpen.FilterIndex = 0;
                dlgFileOpen.Multiselect = false;
                dlgFileOpen.AddExtension = true;
                dlgFileOpen.DereferenceLinks = true;
                dlgFileOpen.RestoreDirectory = false;
                // The configured dialog folder seeds the starting directory only while none is
                // set; after a successful open, the folder of the chosen file is used next time.
                if (!m_SettingsCtl.Other.DlgFolder.Equals("")) {
                    if (dlgFileOpen.InitialDirectory.Equals("")) {
                        dlgFileOpen.InitialDirectory = m_SettingsCtl.Other.DlgFolder;
                    }
                }
                dlgFileOpen.ShowHelp = true;

                if (dlgFileOpen.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dlgFileOpen.InitialDirectory = Path.GetDirectoryName(dlgFileOpen.FileName);
                    // The chosen list file is loaded into new tabs, and the last tab is then
                    // selected.
                    this.s_文書リストをリストへ設定(dlgFileOpen.FileName);
                    s_ButtonEnabledSet(m_TabCon.GetListView(), false);
                    this.Activate();
                }
            }
            catch (System.Exception ex)
            {
                // Errors from the dialog or the load are shown instead of escaping the menu
                // handler.
                Msg.getInstance().ErrMsg(this, ex.Message);
            }
        }
        /// <summary>
        /// 文書リスト保存
        /// </summary>
        private void do文書リスト保存()
        {
            // Saves only the current tab, with the tab caption as the suggested file name.
            dlgFileSave.Title = "ファイルを保存";
            dlgFileSave.Filter = "AllPrint List(*.lst)|*.lst";
            dlgFileSave.FilterIndex = 0;
            dlgFileSave.CheckFileExists = false;
            dlgFileSave.FileName = m_TabCon.GetTabPage().Text;
            dlgFileSave.AddExtension = true;
            dlgFileSave.DereferenceLinks = true;
            dlgFileSave.RestoreDirectory = false;
            dlgFileSave.OverwritePrompt = true;
            if (!m_SettingsCtl.Other.DlgFolder.Equals("")) {
                if (dlgFileSave.InitialDirectory.Equals("")) {
                    dlgFileSave.InitialDirectory = m_SettingsCtl.Other.DlgFolder;
                }
            }
            dlgFileSave.ShowHelp = true;

                if (dlgFileSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    s_文書リストを保存_書込み(dlgFileSave.FileName);

                    // Remembering the file per tab handle marks the tab as saved, which
                    // EV_tabFile_DrawItem shows with a different background colour.
                    m_htList[m_TabCon.GetTabPage().Handle] = dlgFileSave.FileName;
                    dlgFileSave.InitialDirectory = Path.GetDirectoryName(dlgFileSave.FileName);
                }
        }
        /// <summary>
        /// 文書のあるフォルダを開く
        /// </summary>
        private void do文書のあるフォルダを開く()
        {
            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();

            // One Explorer window is opened per selected row, so two selected files in the same
            // folder open that folder twice.
            foreach (ListViewItem lvi in lvwList.SelectedItems)
            {
                string s = Path.GetDirectoryName(m_TabCon.GetFileName(lvi));
                Lib.OpenExplorer(s);
            }
            return;
        }
        /// <summary>
        /// Explorerを開く
        /// </summary>
        private void doExplorerを開く()
        {
            // Opens the configured Explorer folder regardless of the list contents.
            string s = m_SettingsCtl.Other.ExplorerFolder;
            Lib.OpenExplorer(s);
            return;
        }
        /// <summary>
        /// リスト文書圧縮保存
        /// </summary>
        private void doリスト文書圧縮保存()
        {
            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();

            // An empty tab has nothing to archive, so the user is told instead of being shown a
            // save dialog.
            if (lvwList.Items.Count == 0)
            {
                Msg.getInstance().Infomation(this, "圧縮するファイルがありませんん。");
                return;
            }
            f_Comp();
        }
        /// <summary>
        /// 印刷
        /// </summary>
        private void do印刷()
        {
            // Each print command starts with "don't ask again" cleared; f_一括印刷 reads it and stores
            // the user's latest choice back.
            m_blnNextNotConfirm = false;

            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();

            // Both a selection and an active row are needed, because only the active row is
            // printed.
            if (lvwList.SelectedItems.Count == 0 || m_intActiveIndex < 0)
            {
                Msg.getInstance().Infomation(this, "ファイルが選択されていません。");
                return;
            }
            ListViewItem lvi = lvwList.Items[m_intActiveIndex];

            FileInfoList.FileInformation fi = m_FileInfoList.GetFileFromList(m_TabCon.GetTabPage().Handle, m_TabCon.GetFileNo(lvi));

            // With PrintConfirmMsg on, the user confirms by file name, and anything but Yes
            // cancels.
            if(m_SettingsCtl.Document.PrintConfirmMsg)
            {
                string sFileName = "【" + fi.FileName + "】を印刷します。";
                if (Msg.getInstance().MsgYesNo(this, sFileName) != DialogResult.Yes)
                {
                    return;
                }
            }
            f_リスト文書印刷(lvwList, "選択");
            this.Activate();
        }
        /// <summary>
        /// 選択文書印刷
        /// </summary>
        private void do選択文書印刷()
        {
            // Prints every selected row of the current tab after one confirmation.
            m_blnNextNotConfirm = false;
            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();

            if (lvwList.SelectedItems.Count == 0)
            {
                Msg.getInstance().Infomation(this, "ファイルが選択されていません。");
                return;
            }

            if (m_SettingsCtl.Document.PrintConfirmMsg)
            {
                string sMsg = "選択した文書を印刷します";
                if (Msg.getInstance().MsgYesNo(this, sMsg) != DialogResult.Yes)
                {
                    return;
                }
            }

            f_リスト文書印刷(lvwList, "選択全て");
            this.Activate();
        }
        /// <summary>
        /// 一覧文書印刷
        /// </summary>
        private void do一覧文書印刷()
        {

            // Prints every row of the current tab; an empty list gets a message instead.
            m_blnNextNotConfirm = false;
            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();

            if (lvwList.Items.Count == 0)
            {
                Msg.getInstance().Infomation(this, "印刷するファイルが登録されていません。");
                return;
            }

            if (m_SettingsCtl.Document.PrintConfirmMsg)
            {
                string sMsg = "一覧の文書を全て印刷します。";
                if (Msg.getInstance().MsgYesNo(this, sMsg) != DialogResult.Yes)
                {
                    return;
                }
            }

            if (lvwList.Items.Count > 0) {
                f_リスト文書印刷(lvwList, "全て");
            }
            this.Activate();
        }

        /// <summary>
        /// リスト文書印刷
        /// </summary>
        /// <param name="lvwList"></param>
        /// <param name="str印刷範囲"></param>
        /// <returns></returns>
        private bool f_リスト文書印刷(ListView lvwList, string str印刷範囲)
        {
            // The range string picks the rows: "選択" takes the active row, "全て" every row, and
            // "選択全て" only selected rows. Any other string collects nothing, and the method returns
            // true without printing.
            bool blnResult = true;

            System.Collections.ArrayList arrFile = new ArrayList();

            if (str印刷範囲.Equals("選択")) {
                //取得用配列に格納
                if (m_intActiveIndex >= 0) 
                {
                    ListViewItem lvi = lvwList.Items[m_intActiveIndex];
                    FileInfoList.FileInformation fi = m_FileInfoList.GetFileFromList(m_TabCon.GetTabPage().Handle, m_TabCon.GetFileNo(lvi));
                    arrFile.Add(fi);
                }
            } else {
                //取得用配列に格納
                foreach (ListViewItem lvi in lvwList.Items)
                {
                    if (str印刷範囲.Equals("全て"))
                    {
                        FileInfoList.FileInformation fi = m_FileInfoList.GetFileFromList(m_TabCon.GetTabPage().Handle, m_TabCon.GetFileNo(lvi));
                        arrFile.Add(fi);
                    }
                    else if (str印刷範囲.Equals("選択全て") && lvi.Selected)
                    {
                        FileInfoList.FileInformation fi = m_FileInfoList.GetFileFromList(m_TabCon.GetTabPage().Handle, m_TabCon.GetFileNo(lvi));
                        arrFile.Add(fi);
                    }
                }
            }

            // The result is false only when printing ran and PrintOut failed; do全タブ文書印刷 uses it to
            // stop at the first failing tab.
            if (arrFile.Count > 0)
            {
                blnResult = f_一括印刷(arrFile, 1);
            }
            return blnResult;
        }


        /// <summary>
        /// 全タブ文書印刷
        /// </summary>
        private void do全タブ文書印刷()
        {
            // Confirms once, then visits every tab in turn, because m_TabCon and f_リスト文書印刷 work on
            // the selected tab. For tabs with 3, 0 and 2 files, two print batches run and the
            // count reaches 5. The last visited tab stays selected.
            int intDocCount = 0;

            m_blnNextNotConfirm = false;
            if (m_SettingsCtl.Document.PrintConfirmMsg)
            {
                string sMsg = "全てのタブに登録された文書を印刷します。";
                if (Msg.getInstance().MsgYesNo(this, sMsg) != DialogResult.Yes)
                {
                    return;
                }
            }

            for (int i = 0; i < tabFile.TabCount; i++)
            {
                // Each tab is selected and repainted before printing so the user can see which tab
                // is being printed.
                this.Activate();
                tabFile.SelectedIndex = i;
                tabFile.Refresh();
                ListView lvwList = m_TabCon.GetListView();
                if (lvwList.Items.Count > 0)
                {
                    intDocCount = intDocCount + lvwList.Items.Count;
                    if (!f_リスト文書印刷(lvwList, "全て"))
                    {
                        break;
                    }
                }
            }
            // The empty message appears only after every tab was checked and none held a file.
            if (intDocCount == 0)
            {
                Msg.getInstance().Infomation(this, "印刷するファイルが登録されていません。");
                return;
            }
            this.Activate();
        }
        /// <summary>
        /// 閉じる
        /// </summary>
        private void do閉じる()
        {
            // Close raises Closing, so EV_Closing may still save the list or cancel.
            this.Close();
        }
        /// <summary>
        /// タブの追加
        /// </summary>
        private void doタブの追加()
        {
            if (f_AddTab()) 
            { 
                // A new tab opens straight into rename mode.
                m_TabCon.ChangeTabName(ref txtTabNameInput);
            }
        }
        /// <summary>
        /// タブの削除
        /// </summary>
        private void doタブの削除()
        {
            // Deleting the last tab leaves a fresh empty one (see s_DeleteTab).
            if (Msg.getInstance().MsgYesNo(this, "タブを削除しますか?") == DialogResult.Yes) {
                s_DeleteTab();
            }
        }
        /// <summary>
        /// タブ名の変更
        /// </summary>
        private void doタブ名前変更()
        {
            m_TabCon.ChangeTabName(ref txtTabNameInput);
         }
        /// <summary>
        /// 全選択
        /// </summary>
        private void do全選択()
        {
            // Selects every row and makes the first one active, so single-file actions then refer
            // to row 0; focusing the list makes the selection visible.
            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();

            if (lvwList.Items.Count == 0) {
                return;
            }
            for (int i = 0; i < lvwList.Items.Count; i++)
            {
                lvwList.Items[i].Selected = true;
            }
            m_intActiveIndex = 0;
            lvwList.Select();
        }
        /// <summary>
        /// 全解除
        /// </summary>
        private void do全解除()
        {
            // Clears the selection and the active row, then returns focus to the list.
            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();
            lvwList.SelectedItems.Clear();
            this.m_intActiveIndex = -1;
            lvwList.Select();
        }
        /// <summary>
        /// 一覧から文書を削除
        /// </summary>
        private void do一覧から文書を削除()
        {
            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();
            // No list or no selection means nothing to remove, and no question is asked.
            if (lvwList == null || lvwList.SelectedItems.Count == 0)
            {
                return;
            }
            string sMsg = "選択されている文書を削除しますか？";
            sMsg += "\n※一覧から削除するだけで文書ファイルの削除は行いません。";

            if (Msg.getInstance().MsgYesNo(this, sMsg) == DialogResult.Yes) {
                try
                {
                    // The active row is forgotten first, because removing rows shifts indexes.
                    m_intActiveIndex = -1;
                    foreach (ListViewItem item in lvwList.SelectedItems)
                    {
                        // Each row's record is removed from FileInfoList by its Tag file number
                        // before the row itself, keeping both in step; the file on disk is
                        // untouched.
                        m_FileInfoList.DelFile(tabFile.SelectedTab.Handle, (int)item.Tag);
                        item.Remove();
                    }

                    lvwList.Refresh();
                    this.Activate();
                    s_ButtonEnabledSet(m_TabCon.GetListView(), false);
                }
                catch (System.Exception ex)
                {
                    Msg.getInstance().ErrMsg(this, ex.Message);
                }
            }
        }
        /// <summary>
        /// 一覧をクリア
        /// </summary>
        private void do一覧のクリア()
        {
            if (Msg.getInstance().MsgYesNo(this, "一覧をクリアしますか？") == DialogResult.Yes)
            {
                // Records are dropped by the tab handle, then all rows; the tab itself stays.
                m_FileInfoList.DelList(tabFile.SelectedTab.Handle);
                m_TabCon.DelAllList();
                this.Activate();
                s_ButtonEnabledSet(m_TabCon.GetListView(), false);
            }
        }
        /// <summary>
        /// 一覧を更新
        /// </summary>
        private void do一覧の更新()
        {
            // Visits every tab, because m_TabCon works on the selected one, and rebuilds each row
            // from the file on disk through FileInfoList.GetFileInfo. The stored print options are
            // carried over with setPropertys so that a refresh never loses per-file settings. The
            // original tab is selected again at the end.
            int index = tabFile.SelectedIndex;
            for (int i = 0; i < tabFile.TabCount; i++)
            {
                tabFile.SelectedIndex = i;
                tabFile.Refresh();
                ListView lvwList = m_TabCon.GetListView();
                if (lvwList.Items.Count > 0)
                {
                    foreach (ListViewItem lvi in lvwList.Items)
                    {
                        FileInfoList.FileInformation fi = m_FileInfoList.GetFileFromList(m_TabCon.GetTabPage().Handle, m_TabCon.GetFileNo(lvi));
                        FileInfoList.FileInformation fiNew = FileInfoList.GetFileInfo(fi.FileName);
                        fiNew.setPropertys(fi.getPropertys());
                        m_TabCon.ReplaceListItem(fiNew, lvi);
                    }
                }
            }
            tabFile.SelectedIndex = index;
        }
        /// <summary>
        /// 環境設定
        /// </summary>
        private void do環境設定()
        {
            // Settings are reloaded only when the dialog returns OK; tab wrapping (TabKaigyo) is
            // applied straight away since it lives on the tab control.
            using (frm環境設定 f1 = new frm環境設定())
            {
                if (f1.ShowDialog(this) == DialogResult.OK)
                {
                    m_SettingsCtl.LoadSettings();
                    tabFile.Multiline = m_SettingsCtl.Other.TabKaigyo;
                }
            }
        }
        /// <summary>
        /// コマンドラインメニュー表示
        /// </summary>
        private void doコマンドライン()
        {
            // Modal dialog owned by this form; the using block disposes it when it closes.
            using (frmコマンドライン f1 = new frmコマンドライン())
            {
                f1.ShowDialog(this);
            }
        }
        /// <summary>
        /// バージョン情報表示
        /// </summary>
        private void doバージョン情報()
        {
            using (VersionForm f1 = new VersionForm())
            {
                f1.ShowDialog(this);
            }
        }
        /// <summary>
        /// 印刷設定
        /// </summary>
        private void do印刷設定()
        {
            // Per-file plugin settings for the active row, only with a single selection. The first
            // plugin that reports isPrint() and lists the file's extension or "*" in its
            // semicolon-separated Exten is used; for "pdf;xps" a file "a.PDF" matches, because
            // both sides are lower-cased and the dot is stripped.
            System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();

            ListViewItem lvi = lvwList.Items[m_intActiveIndex];
            if (lvwList.SelectedItems.Count > 1)
            {
                return;
            }
            FileInfoList.FileInformation fi = m_FileInfoList.GetFileFromList(m_TabCon.GetTabPage().Handle, (int)lvi.Tag);
            string ext = System.IO.Path.GetExtension(fi.FileName).ToLower().TrimStart('.');
            PrintPluginMng ppm = PrintPluginMng.getInstance();
            for (int i = 0; i < ppm.Count; i++)
            {
                PrintPluginInfo ppi = (PrintPluginInfo)ComObj.getInstance().m_Plugins[ppm[i]];
                using (IPrintPlugin ip = ppi.CreateInstance())
                {
                    if (ip==null||!ip.isPrint())
                    {
                        continue;
                    }
                    string[] strExts = ip.Exten.Split(new char[] { ';' });
                
                    foreach (string strExt in strExts)
                    {
                        if (ext.Equals(strExt.ToLower()) || strExt.Equals("*"))
                        {
                            try
                            {
                                ip.FileName = fi.FileName;
                                ip.Confirm = fi.Confirm;
                                ip.OwnerForm = this;
                                ip.TotalPage = fi.TotalPage;
                                ip.UpdateTime = fi.GetInfoTime;
                                // Only non-empty stored option values are pushed into the plugin,
                                // so the plugin's defaults apply to anything never set.
                                if (ip.PropertyOptNames != null)
                                {
                                    foreach (String propertyOptName in ip.PropertyOptNames)
                                    {
                                        if (fi.getProperty(propertyOptName) != "")
                                        {
                                            ip.setOptProperty(propertyOptName, fi.getProperty(propertyOptName));
                                        }
                                    }
                                }
                                // ShowSetting shows the plugin's own settings dialog, after which
                                // every option value is copied back, including empty ones.
                                ip.ShowSetting();
                                if (ip.PropertyOptNames != null)
                                {
                                    foreach (String propertyOptName in ip.PropertyOptNames)
                                    {
                                        fi.setProperty(propertyOptName, ip.getOptProperty(propertyOptName));
                                    }
                                }
                                fi.TotalPage = ip.TotalPage;
                                fi.GetInfoTime = ip.UpdateTime;
                                fi.Confirm = ip.Confirm;
                                // The record and the row are replaced together so the settings
                                // column matches the stored options.
                                m_FileInfoList.ReplaceFile(m_TabCon.GetTabPage().Handle, (int)lvi.Tag, fi);
                                m_TabCon.ReplaceListItem(fi, lvi);
                            }
                            catch (System.Exception Exc)
                            {
                                Msg.getInstance().ErrMsg(this, Exc.Message + "\n" + Exc.StackTrace);
                            }
                            // Returns after the first matching plugin, whether its dialog
                            // succeeded or threw.
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 印刷設定クリア
        /// </summary>
        private void do印刷設定クリア()
        {
            System.Windows.Forms.ListView lvw;
            lvw = this.m_TabCon.GetListView();
            // Clears the stored print options of each selected row.
            foreach (int i in lvw.SelectedIndices)
            {
                s_印刷設定クリア(i);
            }
        }
        /// <summary>
        /// 印刷設定ALLクリア
        /// </summary>
        private void do印刷設定ALLクリア()
        {
            System.Windows.Forms.ListView lvw;
            lvw = this.m_TabCon.GetListView();

            // Clears every row in the current tab, selected or not.
            foreach (ListViewItem lvwi in lvw.Items)
            {
                s_印刷設定クリア(lvwi.Index);
            }
        }
        /// <summary>
        /// プロバティ表示
        /// </summary>
        private void doプロバティ()
        {
            System.Windows.Forms.ListView lvw = m_TabCon.GetListView();
            // Opens the file property sheet for each selected row, then returns focus to the list.
            foreach (ListViewItem lvi in lvw.SelectedItems)
            {
                string strFileName = this.m_TabCon.GetFileName(lvi);
                Lib.OpenFileProperty(strFileName);
            }
            lvw.Select();
        }
        /// <summary>
        /// 印刷設定クリア
        /// </summary>
        /// <param name="index"></param>
        private void s_印刷設定クリア(int index)
        {
            // fi.Clear resets the record's print settings; the record and the row are then
            // replaced so both show the cleared state.
            System.Windows.Forms.ListView lvw;
            lvw = this.m_TabCon.GetListView();
            ListViewItem lvi = lvw.Items[index];
            FileInfoList.FileInformation fi = m_FileInfoList.GetFileFromList(m_TabCon.GetTabPage().Handle, m_TabCon.GetFileNo(lvi));
            fi.Clear();
            m_FileInfoList.ReplaceFile(m_TabCon.GetTabPage().Handle, (int)lvi.Tag, fi);
            m_TabCon.ReplaceListItem(fi, lvi);
        }
        /// <summary>
        /// リスト上でのUP
        /// </summary>
        private void doUP()
        {
            // Moves the selected rows through TabCon and keeps focus on the list so repeated
            // presses continue.
            this.m_TabCon.ItemMoveUp();
            m_TabCon.GetListView().Select();
        }
        /// <summary>
        /// リスト上でのDOWN
        /// </summary>
        private void doDOWN()
        {
            this.m_TabCon.ItemMoveDown();
            m_TabCon.GetListView().Select();
        }
        /// <summary>
        /// プリンタ設定
        /// </summary>
        private void doプリンタ設定()
        {
            // The printer properties dialog changes the printer's default settings rather than a
            // per-job copy, so the user must confirm with OK and a printer must be chosen.
            string sMsg = "ここでプリンタ設定を変更すると標準のプリンタ設定が変更されます。\n一時的な変更であれば作業終了後に忘れずに元に戻して下さい。";
            if (Msg.getInstance().MsgOkCancel(this, sMsg) == DialogResult.OK && cboPrinter.SelectedItem != null)
            {
                using (PrinterCtl pc = new PrinterCtl())
                {
                    // The form handle makes the properties dialog modal to this window.
                    pc.OpenProperties(Handle, cboPrinter.SelectedItem.ToString());
                }
            }
        }
        #endregion-----------------------------------------------------------------------------

        #region------メソッド片-----------------------------------------------------------------
        /// <summary>
        /// Windowsの初期化処理
        /// </summary>
        private void init()
        {
            // Docking is set here rather than in the designer, so the tab control fills the list
            // area whatever the design-time size.
            GC.Collect();
            tabFile.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlList.Dock = System.Windows.Forms.DockStyle.Fill;

            // Settings come from the shared SettingsCtl instance; most handlers read it directly.
            m_SettingsCtl = SettingsCtl.getInstance();

            m_FileCon = new FileCon();
            if (!m_SettingsCtl.Other.DlgFolder.Equals("")) {
                m_FileCon.ChengeStartFolder(m_SettingsCtl.Other.DlgFolder);
            }

            // TabCon receives the tab control by reference and from then on answers for the
            // selected tab: its list view, its page and its file names.
            m_TabCon = new TabCon(ref tabFile);
            m_FileInfoList = new FileInfoList();

            // The printer list must be filled before printing is possible; the default printer is
            // preselected.
            s_setPrinterList();   //プリンタ名をComboBoxに取得
            // Creates the first tab and hooks its list view, unless the licence or the tab limit
            // refuses.
            f_AddTab();

            tabFile.Multiline = m_SettingsCtl.Other.TabKaigyo;

            // Shown before sizing and placing, so the Width, Height and Location set below apply
            // to the visible window.
            Visible = true;

            if (m_SettingsCtl.StartUpEnd.StartUpSize.Equals(Setting.StartUpEnd.Size.Same) || m_SettingsCtl.StartUpEnd.StartUpSize.Equals(Setting.StartUpEnd.Size.Fixed)) {
                Width = m_SettingsCtl.StartUpEnd.Width;
                Height = m_SettingsCtl.StartUpEnd.Height;
            }
            // Centring uses the primary screen's bounds: on 1920×1080 with an 808×449 window, X is
            // 960 - 404 = 556 and Y is 540 - 224 = 316 (integer division).
            if (m_SettingsCtl.StartUpEnd.StartUpLocation.Equals(Setting.StartUpEnd.Location.Center)) {
                Rectangle sr = Screen.PrimaryScreen.Bounds;
                Location = new Point(sr.Width/2 - Width/2, sr.Height/2 - Height/2);
            } else if (m_SettingsCtl.StartUpEnd.StartUpLocation.Equals(Setting.StartUpEnd.Location.LeftTop)) {
                Location = new Point(0, 0);
            }

            Text = ComObj.getInstance().m_AppTitle;
            Text = Text + "    Ver:" + ComObj.getInstance().m_AppVer;

            Refresh();

            // Start-up content in priority order: files given on the command line, else a list
            // file given on the command line (only the first is used), else the list saved at the
            // last exit when ListSave is on.
            if (ComObj.getInstance().m_CmdLine.IsParmFile())
            {
                setCommandFile(ComObj.getInstance().m_CmdLine.upFile);
            }
            else if (ComObj.getInstance().m_CmdLine.IsParmOpenList())
            {
                string[] strFiles;
                strFiles = ComObj.getInstance().m_CmdLine.upPrintList;
                f_FinalLoadList(strFiles[0]);
            }
            else if (m_SettingsCtl.StartUpEnd.ListSave)
            {
                f_FinalLoadList(ComObj.getInstance().m_ListFile);
            }


            // No row is active until a list is known to have items; then the first row is selected
            // and focused.
            m_intActiveIndex = -1;

            // Loading may leave no tab (f_FinalLoadList clears all pages first), so one is
            // created.
            if (m_TabCon.GetListView() == null)
            {
                f_AddTab();
            }
            else if (m_TabCon.GetListView().Items.Count > 0)
            {
                m_intActiveIndex = 0;
                m_TabCon.GetListView().Items[0].Selected = true;
                m_TabCon.GetListView().Select();
            }
            this.Refresh();
            this.Activate();
            s_ButtonEnabledSet(m_TabCon.GetListView(), false);
            this.Refresh();
        }
        /// <summary>
        /// ボタンの活性/非活性状態処理
        /// </summary>
        /// <param name="p_lvw"></param>
        /// <param name="pbAllEnabled"></param>
        private void s_ButtonEnabledSet(System.Windows.Forms.ListView p_lvw, bool pbAllEnabled)
        {
            // true disables all action buttons, list toolbar buttons, the printer box and the list
            // panel. false derives the states from p_lvw: with rows everything is on and Up/Down
            // need at least 2 rows; with an empty list only the tab toolbar buttons stay on in the
            // toolbar; a null list skips both branches.
            if (pbAllEnabled)
            {
                this.btn文書追加.Enabled = false;
                this.btn文書リストを開く.Enabled = false;
                this.btn文書リストを保存.Enabled = false;
                this.btnExplorer.Enabled = false;
                this.btnリスト文書圧縮保存.Enabled = false;
                this.btn選択文書印刷.Enabled = false;
                this.btn一覧文書全印刷.Enabled = false;
                this.btn全タブ文書印刷.Enabled = false;
                this.btn閉じる.Enabled = false;

                //文書一覧ボタン
                this.tbtnUp.Enabled = false;
                this.tbtnDown.Enabled = false;
                this.tbtn更新.Enabled = false;
                this.tbtn全選択.Enabled = false;
                this.tbtn全解除.Enabled = false;
                this.tbtn一覧から削除.Enabled = false;
                this.tbtn一覧のクリア.Enabled = false;
                this.tbtnタブの追加.Enabled = false;
                this.tbtnタブの削除.Enabled = false;

                this.cboPrinter.Enabled = false;
                this.pnlList.Enabled = false;
            }
            else if (p_lvw != null)
            {
                if (p_lvw.Items.Count > 0)
                {
                    this.btn文書追加.Enabled = true;
                    this.btn文書リストを開く.Enabled = true;
                    this.btn文書リストを保存.Enabled = true;
                    this.btnExplorer.Enabled = true;
                    this.btnリスト文書圧縮保存.Enabled = true;
                    this.btn一覧文書全印刷.Enabled = true;
                    this.btn全タブ文書印刷.Enabled = true;
                    this.btn閉じる.Enabled = true;

                    //文書一覧ボタン
                    if (p_lvw.Items.Count > 1)
                    {
                        tbtnUp.Enabled = true;
                        tbtnDown.Enabled = true;
                    }
                    else
                    {
                        this.tbtnUp.Enabled = false;
                        this.tbtnDown.Enabled = false;
                    }
                    this.tbtn更新.Enabled = true;
                    this.tbtn全選択.Enabled = true;
                    this.tbtn全解除.Enabled = true;
                    this.tbtn一覧から削除.Enabled = true;
                    this.tbtn一覧のクリア.Enabled = true;
                    this.tbtnタブの追加.Enabled = true;
                    this.tbtnタブの削除.Enabled = true;

                }
                else
                {
                    this.btn文書追加.Enabled = true;
                    this.btn文書リストを開く.Enabled = true;
                    this.btn文書リストを保存.Enabled = true;
                    this.btnExplorer.Enabled = true;
                    this.btnリスト文書圧縮保存.Enabled = true;
                    this.btn選択文書印刷.Enabled = true;
                    this.btn一覧文書全印刷.Enabled = true;
                    this.btn全タブ文書印刷.Enabled = true;
                    this.btn閉じる.Enabled = true;

                    //文書一覧ボタン
                    this.tbtnUp.Enabled = false;
                    this.tbtnDown.Enabled = false;
                    this.tbtn更新.Enabled = false;
                    this.tbtn全選択.Enabled = false;
                    this.tbtn全解除.Enabled = false;
                    this.tbtn一覧から削除.Enabled = false;
                    this.tbtn一覧のクリア.Enabled = false;
                    this.tbtnタブの追加.Enabled = true;
                    this.tbtnタブの削除.Enabled = true;
                }
            }
            // Both branches end here, leaving the printer box and the list panel enabled.
            this.cboPrinter.Enabled = true;
            this.pnlList.Enabled = true;
        }
        /// <summary>
        /// プリンタ名最出力
        /// </summary>
        private void s_setPrinterList()
        {
            // A new PrintDocument's PrinterSettings.PrinterName is the system default printer, so
            // its entry is preselected; when nothing matches, no entry is selected.
            string strPrinterName;
            System.Drawing.Printing.PrintDocument oPD = new System.Drawing.Printing.PrintDocument();
            cboPrinter.Items.Clear();
            for (int i = 0; i < System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count; i++)
            {
                strPrinterName = System.Drawing.Printing.PrinterSettings.InstalledPrinters[i];
                cboPrinter.Items.Add(strPrinterName);
                if (strPrinterName == oPD.PrinterSettings.PrinterName)
                {
                    cboPrinter.SelectedIndex = cboPrinter.Items.Count - 1;
                }
            }
        }
        /// <summary>
        /// ファイルをリストに追加
        /// </summary>
        /// <param name="p_strFiles"></param>
        private void s_FileAdd(string[] p_strFiles, TabPage ptpg)
        {
            // Adds paths one by one with a progress dialog. A folder expands to all files beneath
            // it through Lib.GetAllFiles, and the progress maximum grows by that count. A licence
            // refusal or a false from f_FileAdd ends the whole add, and the using block still
            // closes the dialog.
            using (clsProgressDlg dlg = new clsProgressDlg())
            {
                dlg.Minimum = 0;                    // プログレスバーの最小値を設定します。
                dlg.Maximum = p_strFiles.Length;    // プログレスバーの最大値を設定します。
                dlg.Value = 0;                      // プログレスバーの現在の値を設定します。
                dlg.Title = "読み込み中";          // プログレスバーのタイトルを設定します。
                dlg.ownerForm = this;               // プログレスバーの親Formを指定します。
                dlg.Show();                         // プログレスバーを表示します

                for (int su = 0; su < p_strFiles.Length; su++) {                  //リストビューに

                    // Null or empty entries are skipped without moving the progress bar.
                    if (p_strFiles[su] != null && p_strFiles[su].Length > 0) {  //空白以外なら
                        dlg.Message = p_strFiles[su] + "を読み込み中";
                        // Cancel stops before the next entry; inside a folder it stops that
                        // folder's loop, and the outer check catches it on the next entry.
                        if (dlg.Canceled) {
                            break;
                        }
                        if (System.IO.Directory.Exists(p_strFiles[su])) {
                            System.Collections.ArrayList arrFileNames = new System.Collections.ArrayList();
                            Lib.GetAllFiles(p_strFiles[su], "*.*", ref arrFileNames);
                            // Example: a folder holding 3 files dropped with one loose file starts
                            // at maximum 2 and grows to 5; the bar reaches 3 inside the folder, 4
                            // after it and 5 after the loose file.
                            dlg.Maximum = dlg.Maximum + arrFileNames.Count;
                            for (int i = 0; i < arrFileNames.Count; i++) {
                                dlg.Message = arrFileNames[i].ToString() + "を読み込み中";
                                if (dlg.Canceled) {
                                    break;
                                }
                                // The licence check gets the current row count, so the limit
                                // applies to how many files the list already holds.
                                if (!LicenseCtl.getInstance().CheckLicenseFile(dlg.progressForm, m_TabCon.GetListView().Items.Count)) {
                                    return;
                                }
                                if (!f_FileAdd(arrFileNames[i].ToString(), ptpg)) {
                                    return;
                                }
                                dlg.Value = dlg.Value + 1;
                            }
                        } else if (System.IO.File.Exists(p_strFiles[su])) {
                            dlg.Message = p_strFiles[su] + "を読み込み中";
                            if (!LicenseCtl.getInstance().CheckLicenseFile(dlg.progressForm, m_TabCon.GetListView().Items.Count)) {
                                return;
                            }
                            if (!f_FileAdd(p_strFiles[su], ptpg)) {
                                return;
                            }
                        } else {
                            // A path that is neither a folder nor a file is skipped; with warnings
                            // on, the user may stop the whole add.
                            if (m_SettingsCtl.Document.WarringMsg) {
                                string strMsg = "ファイルが見つかりません。\nファイルの追加を継続しますか。";
                                if (Msg.getInstance().MsgYesNo(this, strMsg) == DialogResult.No) {
                                    return;
                                }
                            }
                        }
                        dlg.Value = dlg.Value + 1;
                    }
                }
            }
        }
        /// <summary>
        /// ファイルをリストに一つ追加
        /// </summary>
        /// <param name="pstrFileName"></param>
        /// <param name="ptpg"></param>
        private bool f_FileAdd(string pstrFileName, TabPage ptpg)
        {
            // Returns false only when the user answers No, which stops the whole add; true means
            // continue, whether or not this file was listed. The extension is lower-cased and
            // includes the dot, for example ".pdf".
            string strExten = Path.GetExtension(pstrFileName).ToLower();

            //ファイルフィルタ
            string sExtenFilter = m_SettingsCtl.Document.ExtenFilter;

            // With duplicates disallowed, a file already in the selected tab is skipped,
            // optionally after a warning.
            if (!m_SettingsCtl.Document.DuplicationDoc)
            {
                //重複ドキュメントスルー
                if (m_FileInfoList.IsExistFile(tabFile.SelectedTab.Handle, pstrFileName)) {
                    if (m_SettingsCtl.Document.WarringMsg) {
                        string strMsg = "このファイルは登録されています。継続しますか？\n[" + pstrFileName + "]";
                        if (Msg.getInstance().MsgYesNo(this, strMsg) == DialogResult.No) {
                            return false;
                        }
                    }
                    return true;
                }
            }

            try
            {
                // The target tab is selected because the steps below add through
                // tabFile.SelectedTab and m_TabCon.
                tabFile.SelectedTab = ptpg;
                // ".ap$" files are document lists; they are loaded into new tabs instead of being
                // listed.
                if (strExten.Equals(".ap$"))
                {
                    s_文書リストをリストへ設定(pstrFileName);
                    return true;
                }

                // ファイルフィルタに引っかかる場合
                if (!sExtenFilter.Equals(""))
                {
                    bool blnok = false;
                    string[] args = sExtenFilter.Split(new char[] { ',' });
                    for (int i1 = 0; i1 < args.Length; i1++)
                    {
                        args[i1] = args[i1].Trim().ToLower();
                        if (strExten.Equals("." + args[i1]))
                        {
                            blnok = true;
                            break;
                        }
                    }
                    if (!blnok)
                    {
                        if (m_SettingsCtl.Document.WarringMsg)
                        {
                            string strMsg = "このファイルは拡張子フィルタによりブロックされています。継続しますか？\n【" + pstrFileName + "】";
                            if (Msg.getInstance().MsgYesNo(this, strMsg) == DialogResult.No)
                            {
                                return false;
                            }
                        }
                        // A blocked extension is remembered as unusable in m_htExten.
                        if (!m_htExten.ContainsKey(strExten))
                        {
                            m_htExten.Add(strExten, false);
                        }
                        return true;
                    }
                }
                        
                // Extensions already decided skip the checks below: true adds the file at once,
                // false skips it, optionally after a warning.
                if (m_htExten.ContainsKey(strExten)) {  //処理済拡張子は先にボックスを通す
                    if ((bool)m_htExten[strExten]) {
                        int intNo = this.m_FileInfoList.AddFile(tabFile.SelectedTab.Handle, pstrFileName);
                        FileInfoList.FileInformation fi = m_FileInfoList.GetFileFromList(tabFile.SelectedTab.Handle, intNo);
                        this.m_TabCon.AddListItem(fi, m_SettingsCtl.Document.AddDocSelect);
                        return true;
                    } else {
                        if (m_SettingsCtl.Document.WarringMsg) {
                            string strMsg = "このファイルは扱えません。継続しますか？\n【" + pstrFileName + "】";
                            if (Msg.getInstance().MsgYesNo(this, strMsg) == DialogResult.No) {
                                return false;
                            }
                        }
                    }
                    return true;
                }

                //リンク印刷設定ができれば
                if (m_SettingsCtl.Link.PrintCmd.ContainsKey(strExten.TrimStart('.').ToLower()))
                {
                    int intNo = this.m_FileInfoList.AddFile(tabFile.SelectedTab.Handle, pstrFileName);
                    FileInfoList.FileInformation fi = m_FileInfoList.GetFileFromList(tabFile.SelectedTab.Handle, intNo);
                    this.m_TabCon.AddListItem(fi, m_SettingsCtl.Document.AddDocSelect);
                    m_htExten.Add(strExten, true);
                    return true;
                }

                //プラグインのチェック
                PrintPluginMng ppm = PrintPluginMng.getInstance();
                for (int i = 0; i < ppm.Count; i++)
                {
                    // A plugin is consulted only when ppm[ppm[i]] is true, when it reports
                    // isPrint(), and when it lists this extension or "*". The first one whose
                    // isPrint(file) accepts the file wins, and the extension is then cached as
                    // usable, so later files with it skip the plugin check.
                    if (ppm[ppm[i]])
                    {
                        PrintPluginInfo ppi = (PrintPluginInfo)ComObj.getInstance().m_Plugins[ppm[i]];
                        using (IPrintPlugin ip = ppi.CreateInstance())
                        {
                            if (ip==null||!ip.isPrint()) {
                                continue;
                            }
                            string[] strImpExtens = ip.Exten.Split(new char[] { ';' });

                            foreach (string sExten in strImpExtens)
                            {
                                string sDotExten = "." + sExten.ToLower();

                                if (!strExten.Equals(sDotExten) && !sDotExten.Equals(".*"))
                                {
                                    continue;
                                }

                                if (ip.isPrint(pstrFileName))
                                {
                                    int intNo = this.m_FileInfoList.AddFile(tabFile.SelectedTab.Handle, pstrFileName);

                                    FileInfoList.FileInformation fi = m_FileInfoList.GetFileFromList(tabFile.SelectedTab.Handle, intNo);

                                    this.m_TabCon.AddListItem(fi, m_SettingsCtl.Document.AddDocSelect);
                                    if (!m_htExten.ContainsKey(strExten))
                                    {
                                        m_htExten.Add(strExten, true);
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                }

                //解凍系統
                if (ComObj.getInstance().m_ExtractDll.ContainsKey(strExten)) {
                    f_Fron(pstrFileName, strExten);
                    return true;
                }

                //書庫ファイルを扱えない場合
                if (m_SettingsCtl.Document.WarringMsg) {
                    string strMsg = "このファイルは扱えません。継続しますか？\n【" + pstrFileName + "】";
                    if (Msg.getInstance().MsgYesNo(this, strMsg) == DialogResult.No) {
                        return false;
                    }
                }

                // Nothing can handle it: the extension is remembered as unusable so later files
                // with it are skipped without the plugin search.
                if (!m_htExten.ContainsKey(strExten)) {
                    m_htExten.Add(strExten, false);
                }
                return true;
            }
            catch (System.Exception Exc)
            {
                // Any failure is logged; with warnings on the user may stop, otherwise adding
                // continues with the next file.
                CALVITRA.CLib.Log.getInstance().Out(CALVITRA.CLib.Log.LogInfo.Exclamation, "f_FileAdd()", Exc.Message + "\r\n" + Exc.StackTrace);
                if (m_SettingsCtl.Document.WarringMsg) {
                    string strMsg = "このファイルは扱えません。継続しますか？\n[" + pstrFileName + "]";
                    if (Msg.getInstance().MsgYesNo(this, strMsg) == DialogResult.No) {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 終了直前にリストを保存
        /// </summary>
        private void f_FinalSaveList()
        {
            // Writes every tab to the start-up list file only when ListSave is on.
            if (m_SettingsCtl.StartUpEnd.ListSave)
            {
                s_タブ文書リストを保存_書込み();
            }
        }

        /// <summary>
        /// 自分自身がいるフォルダを返す
        /// </summary>
        /// <returns></returns>
        private string GetPath()
        {
            // Returns the folder of the running assembly as text.
            System.IO.FileInfo fi;
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            fi = new System.IO.FileInfo(asm.Location);
            return Convert.ToString(fi.Directory);
        }
        /// <summary>
        /// ファイルリストをリストへ設定
        /// </summary>
        /// <param name="psFileName"></param>
        private void s_文書リストをリストへ設定(string psFileName)
        {
            // A blank name is ignored silently, and a missing file gets an error. After a
            // successful load the last tab, among those just added, is selected.
            if (psFileName.Trim() == "")
            {
                return;
            }
            if (!File.Exists(psFileName))
            {
                Msg.getInstance().ErrMsg(this, "文書リストファイルが正しくありません。\n[" + psFileName + "]");
                return;
            }
            if (s_LoadList(psFileName))
            {
                tabFile.SelectedIndex = tabFile.TabCount - 1;
            }
        }
        /// <summary>
        /// ファイルリストをリストへ設定実効
        /// </summary>
        /// <param name="strFileName"></param>
        private bool s_LoadList(string strFileName)
        {
            // Reads a list file with FileList and creates one tab per entry that has both a name
            // and files. The tab is named after that entry without its extension, and f_AddTab
            // makes the name unique. Returns false on cancel, on a refused tab or on an error; the
            // finally block closes the dialog and any open list update in every case.
            clsProgressDlg dlg = null;

            try
            {
                dlg = new clsProgressDlg();  // プログレスバーのインスタンスを生成します。
                dlg.Value = 0;                                          // プログレスバーの現在の値を初期化します。
                dlg.Title = "リストファイル読み込み中";                // プログレスバーのタイトルを設定します。
                dlg.Minimum = 0;                                        // プログレスバーの最小値を設定します。
                // Starts at 10 and grows by 10 whenever the next step would pass the maximum: at
                // value 10, the check 11 > 10 raises the maximum to 20.
                dlg.Maximum = 10;                                       // プログレスバーの最大値を設定します。
                dlg.ownerForm = this;                                   // プログレスバーの親Formを指定します。


                FileList list = new FileList();
                if (!list.getList(strFileName, dlg))
                {
                    return false;
                }
                int intTabSelect = list.getSelectTabNo();
                foreach (FileList.FILE_LIST fl in list.getData())
                {
                    if (fl.tabName != null && fl.files != null)
                    {
                        if (!f_AddTab(Path.GetFileNameWithoutExtension(fl.tabName)))
                        {
                            return false;
                        }
                        m_TabCon.GetListView().BeginUpdate();

                        for (int i = 0; i < fl.files.Count; i++)
                        {
                            FileInfoList.FileInformation fi = fl.getFile(i);

                            dlg.Value = dlg.Value + 1;

                            if (dlg.Value + 1 > dlg.Maximum)
                            {
                                dlg.Maximum = dlg.Maximum + 10;
                            }

                            if (dlg.Canceled)
                            {
                                return false;
                            }

                            // A licence refusal stops adding to this tab only; later tabs in the
                            // file are still created.
                            if (!LicenseCtl.getInstance().CheckLicenseFile(dlg.progressForm, m_TabCon.GetListView().Items.Count))
                            {
                                break;
                            }


                            int intNo;
                            if (m_FileInfoList.IsExistFile(m_TabCon.GetTabPage().Handle, fi.FileName))
                            {
                                intNo = m_FileInfoList.AddFileInfo(m_TabCon.GetTabPage().Handle, fi);
                            }
                            else
                            {
                                intNo = m_FileInfoList.AddFileInfo(tabFile.SelectedTab.Handle, fi);
                            }

                            // A non-negative number means the record was stored; it is read back
                            // so the row shows exactly what FileInfoList kept.
                            if (intNo >= 0)
                            {
                                fi = m_FileInfoList.GetFileFromList(tabFile.SelectedTab.Handle, intNo);
                                m_TabCon.AddListItem(fi, m_SettingsCtl.Document.AddDocSelect);
                            }
                        }

                        System.Windows.Forms.ListView lvw = m_TabCon.GetListView();
                        if (lvw != null)
                        {
                            lvw.EndUpdate();
                        }
                        m_TabCon.ResizeList();
                    }
                }
                // The tab index that getSelectTabNo reports (written as 選択タブ when saving) is
                // reselected when non-negative.
                if (intTabSelect >= 0)
                {
                    tabFile.SelectedIndex = intTabSelect;
                }
            }
            catch (System.Exception Exec)
            {
                string strErrMsg = "リストファイルの読み込みに失敗しました。\r\n[" + strFileName + "]\r\n" + Exec.Message + "\r\n"
                                    + Exec.StackTrace;
                // Shown without an owner window, logged, and reported to the caller as false.
                Msg.getInstance().ErrMsg(null, strErrMsg);
                Log.getInstance().Out(Log.LogInfo.Exclamation, "s_LoadList()", strErrMsg);
                return false;
            }
            finally
            {
                if (dlg != null)
                {
                    dlg.Dispose();
                }
                // Ends any list update left open by an early return or an exception inside the
                // loop.
                System.Windows.Forms.ListView lvw = m_TabCon.GetListView();
                if (lvw != null) {
                    lvw.EndUpdate();
                }
                this.m_TabCon.ResizeList();
            }
            return true;
        }
        /// <summary>
        /// フォームの終了時 一覧書込み
        /// </summary>
        private void s_タブ文書リストを保存_書込み()
        {
            // Writes all tabs to the start-up list file (ComObj.m_ListFile) as Shift_JIS XML under
            // an AllPrint root, one プロジェクト element per tab. Each tab is selected in turn because
            // s_SaveList reads the selected tab.
            TabControl tac = this.tabFile;
            if (tac.TabCount < 1)
            {
                return;
            }

            System.Windows.Forms.ListView lvwList;
            string strFN = ComObj.getInstance().m_ListFile;
            XmlTextWriter xtw = null;
            try
            {
                xtw = new XmlTextWriter(strFN, Encoding.GetEncoding("Shift_JIS"));
                xtw.Formatting = Formatting.Indented;
                xtw.Indentation = 4;
                xtw.WriteStartDocument();
                xtw.WriteStartElement("AllPrint");

                int intSelTab = tac.SelectedIndex;
                for (int i = 0; i < tac.TabCount; i++) {
                    tac.SelectedIndex = i;
                    tac.Refresh();
                    lvwList = m_TabCon.GetListView();

                    // Empty tabs are skipped unless NullListSave is on, and the saved selection
                    // index is lowered for each skipped tab at or before it. With tab 0 empty and
                    // tab 2 selected, the index becomes 1, which is the old tab 2's position among
                    // the saved tabs.
                    if (lvwList.Items.Count == 0 && !m_SettingsCtl.StartUpEnd.NullListSave) {
                        if (i <= intSelTab) {
                            intSelTab--;
                        }
                        continue;
                    }
                    s_SaveList(xtw);
                }

                // The selected tab index is written after the tabs so that loading can reselect
                // it.
                xtw.WriteElementString("選択タブ", intSelTab.ToString());

                xtw.WriteEndElement();
                xtw.WriteEndDocument();
            }
            catch (System.Exception Ec)
            {
                Msg.getInstance().ErrMsg(this, "文書リストを保存できませんでした。");
                Log.getInstance().Out(Log.LogInfo.Exclamation, "s_タブ文書リストを保存_書込み()", Ec.Message + "\r\n" + Ec.StackTrace);
            }
            finally
            {
                if (xtw != null)
                {
                    // Closing the writer flushes what was written, also after a failure.
                    xtw.Close();
                }
            }
        }
        /// <summary>
        /// 文書リスト書込み
        /// </summary>
        private void s_文書リストを保存()
        {
            // Same as do文書リスト保存 but with a fresh dialog that starts in the dialog's default
            // folder.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "ファイルを保存";
            sfd.Filter = "AllPrint List(*.lst)|*.lst";
            sfd.FilterIndex = 0;
            sfd.CheckFileExists = false;
            sfd.FileName = m_TabCon.GetTabPage().Text;
            sfd.AddExtension = true;
            sfd.DereferenceLinks = true;
            sfd.RestoreDirectory = false;
            sfd.OverwritePrompt = true;
            sfd.ShowHelp = true;

            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                s_文書リストを保存_書込み(sfd.FileName);

                // Marks the tab as saved for EV_tabFile_DrawItem.
                m_htList[m_TabCon.GetTabPage().Handle] = sfd.FileName;
            }
        }
        /// <summary>
        /// ファイルリスト ファイル書込み
        /// </summary>
        /// <param name="psFileName"></param>
        private void s_文書リストを保存_書込み(string psFileName)
        {
            // Writes the current tab with the root element AllPrint.
            s_文書リストを保存_書込み2(psFileName, "AllPrint");
        }
        /// <summary>
        /// ファイルリスト ファイル書込み
        /// </summary>
        /// <param name="psFileName"></param>
        private void s_文書リストを保存_書込み_圧縮ファイル用(string psFileName)
        {
            // Same output as the plain list, differing only in the root element name.
            s_文書リストを保存_書込み2(psFileName, "AllPrint List　Compress");
        }

        private void s_文書リストを保存_書込み2(string psFileName, string psHed)
        {
          // Writes the current tab alone to psFileName as Shift_JIS XML under the given root
          // element. Failures are shown and logged here and not passed to the caller.
          System.Windows.Forms.ListView lvwList = m_TabCon.GetListView();

          XmlTextWriter xtw = null;
          try
          {
            xtw = new XmlTextWriter(psFileName, Encoding.GetEncoding("Shift_JIS"));
            xtw.Formatting = Formatting.Indented;
            xtw.Indentation = 4;
            xtw.WriteStartDocument();
            xtw.WriteStartElement(psHed);

            s_SaveList(xtw);

            xtw.WriteEndElement();
            xtw.WriteEndDocument();
          }
          catch (System.Exception Ex)
          {
             Msg.getInstance().ErrMsg(this, "文書リストを保存できませんでした。");
             Log.getInstance().Out(Log.LogInfo.Exclamation, "s_文書リストを保存_書込み2()", Ex.Message + "\r\n" + Ex.StackTrace);
          }
          finally
          {
            if (xtw != null) {
              xtw.Close();
            }
          }
        }
        /// <summary>
        /// コマンド起動の指定ファイルをListに振り分ける
        /// </summary>
        /// <param name="pstrFile"></param>
        private void setCommandFile(string[] pstrFile)
        {
            // Command-line files replace the initial tab: s_DeleteTab removes it and, because it
            // is the last one, creates a fresh empty tab that receives the files.
            System.Windows.Forms.ListView lw = m_TabCon.GetListView();
            if (pstrFile != null && pstrFile.Length > 0)
            {
                s_DeleteTab();
                s_FileAdd(ComObj.getInstance().m_CmdLine.upFile, tabFile.SelectedTab);
            }

            // Guarantees at least one tab before the buttons are refreshed.
            if (tabFile.TabPages.Count == 0)
            {
                f_AddTab();
            }

            s_ButtonEnabledSet(m_TabCon.GetListView(), false);
        }
        /// <summary>
        /// ファイルリストを読み込み
        /// </summary>
        /// <param name="sFileName"></param>
        private bool f_FinalLoadList(string sFileName)
        {
            // Removes every tab page first, so a missing list file leaves no tabs, and init then
            // creates one.
            tabFile.Controls.Clear();
            if (!File.Exists(sFileName))
            {
                return false;
            }

            // Loaded rows are not auto-selected; LoadSettings afterwards reads the stored settings
            // back, replacing this temporary value.
            m_SettingsCtl.Document.AddDocSelect = false;    //初期値起動時は行わない

            s_LoadList(sFileName);
            m_SettingsCtl.LoadSettings();

            // When loading produced no tab, one is added through TabCon directly, without the
            // licence and limit checks of f_AddTab, and its list view is hooked.
            if (tabFile.TabCount == 0)
            {
                m_TabCon.AddTab();
                f_setEventListView();
            }
            return true;
        }
        /// <summary>
        /// リストへの書込み
        /// </summary>
        /// <param name="xtw"></param>
        private void s_SaveList(XmlTextWriter xtw)
        {
            // Layout per tab: プロジェクト > タブ名, then one File per row holding ファイル名, 更新時間, 確認,
            // TotalPage, GetInfoTime and 印刷設定, with one child per stored property key. Callers
            // must select the tab first, and property keys become element names.
            xtw.WriteStartElement("プロジェクト");

            //タブ名
            xtw.WriteElementString("タブ名", tabFile.SelectedTab.Text);

            //文書リスト
            foreach (ListViewItem item in m_TabCon.GetListView().Items) {
                FileInfoList.FileInformation fi = m_FileInfoList.GetFileFromList(tabFile.SelectedTab.Handle, m_TabCon.GetFileNo(item));
                xtw.WriteStartElement("File");
                //文書のフルフアイル名
                xtw.WriteElementString("ファイル名", fi.FileName);
                xtw.WriteElementString("更新時間", fi.UpdateTime.ToString());
                xtw.WriteElementString("確認", fi.Confirm.ToString());
                xtw.WriteElementString("TotalPage", fi.TotalPage.ToString());
                xtw.WriteElementString("GetInfoTime", fi.GetInfoTime.ToString());



                xtw.WriteStartElement("印刷設定");
                foreach (string strKey in fi.getPropertyKeys()) {
                    xtw.WriteElementString(strKey, fi.getProperty(strKey));
                }
                xtw.WriteEndElement();

                xtw.WriteEndElement();
            }

            xtw.WriteEndElement();
        }

        #endregion-----------------------------------------------------------------------------
        #region------圧縮解凍-----------------------------------------------------------------

        /// <summary>
        /// 圧縮
        /// </summary>
        /// <returns></returns>
        private bool f_Comp()
        {
            // Archives every file of the current tab: the user picks the target, the files are
            // copied into a temporary folder named after the tab, and that folder is compressed
            // with the DLL that matches the chosen extension. The temporary folder is deleted
            // afterwards, also on failure. Cancelling the save dialog returns true.
            try
            {
                string strFolder = "";
                if (m_SettingsCtl.Compress.Shitei)
                {
                    strFolder = m_SettingsCtl.Compress.FolderName;
                }
                string strSaveFile = f_CompSaveDialog(m_TabCon.GetTabName(), strFolder);
                if (strSaveFile.Equals(""))
                {
                    return true;
                }

                Directory.CreateDirectory(ComObj.getInstance().m_TempFolder + m_TabCon.GetTabName());

                System.Collections.Hashtable ht = m_FileInfoList.GetFileList(m_TabCon.GetTabPage().Handle);

                foreach(object key in ht.Keys)
                {
                    FileInfoList.FileInformation fi = (FileInfoList.FileInformation)ht[key];
                    string strFile = ComObj.getInstance().m_TempFolder + m_TabCon.GetTabName() + "\\" + Path.GetFileName(fi.FileName);
                    // Copies overwrite each other by file name, so two files called a.pdf from
                    // different folders leave only one copy, the one copied last, in the archive.
                    File.Copy(fi.FileName, strFile, true);
                }
                string strExten1 = Path.GetExtension(strSaveFile).ToLower();


                // m_CompressDll is keyed by the lower-case extension with its dot, for example
                // ".zip", which is the extension of the chosen save file.
                CALVITRA.CLib.Lib.ArchiveDllInfo adi1 = (CALVITRA.CLib.Lib.ArchiveDllInfo)ComObj.getInstance().m_CompressDll[strExten1];
                using (CALVITRA.CLib.ArchiveCtl ac = new CALVITRA.CLib.ArchiveCtl(adi1.FileName, adi1.FunctionName))
                {
                    if (!ac.Compress(adi1.CmdToCompressFolder, strSaveFile, ComObj.getInstance().m_TempFolder + m_TabCon.GetTabName(), "*.*"))
                    {
                        CALVITRA.CLib.Msg.getInstance().ErrMsg(this, "圧縮に失敗しました。");
                        Directory.Delete(ComObj.getInstance().m_TempFolder + m_TabCon.GetTabName(), true);
                        return false;
                    }
                    // With Compress.Open set, the folder holding the archive is opened in
                    // Explorer.
                    if (m_SettingsCtl.Compress.Open)
                    {
                        Lib.OpenExplorer(Path.GetDirectoryName(strSaveFile));
                    }
                    Directory.Delete(ComObj.getInstance().m_TempFolder + m_TabCon.GetTabName(), true);
                }
                return true;
            }
            catch (System.Exception Exc)
            {
                // On any exception the temporary folder is removed if it exists, and the error is
                // shown and logged.
                if (Directory.Exists(ComObj.getInstance().m_TempFolder + m_TabCon.GetTabName()))
                    Directory.Delete(ComObj.getInstance().m_TempFolder + m_TabCon.GetTabName(), true);
                Msg.getInstance().ErrMsg(this, "圧縮できませんでした。");
                Log.getInstance().Out(Log.LogInfo.Exclamation, "f_Comp()", Exc.Message + "\r\n" + Exc.StackTrace);
            }
            return false;
        }
        /// <summary>
        /// 指定ドキュメントの圧縮
        /// </summary>
        /// <returns></returns>
        private bool f_CompDoc()
        {
            // Compresses the selected files directly, without a temporary copy; a single file uses
            // the single-path Compress overload. Returns false when nothing is selected, the
            // dialog is cancelled or compression fails.
            try
            {
                if (m_TabCon.GetListView().SelectedIndices.Count == 0)
                {
                    return false;
                }

                string strFolder = "";
                if (m_SettingsCtl.Compress.Shitei)
                {
                    strFolder = m_SettingsCtl.Compress.FolderName;
                }
                string strSaveFile = f_CompSaveDialog("", strFolder);
                if (strSaveFile.Equals(""))
                {
                    return false;
                }
                string strExten1 = Path.GetExtension(strSaveFile).ToLower();


                CALVITRA.CLib.Lib.ArchiveDllInfo adi1 = (CALVITRA.CLib.Lib.ArchiveDllInfo)ComObj.getInstance().m_CompressDll[strExten1];
                using (CALVITRA.CLib.ArchiveCtl ac = new CALVITRA.CLib.ArchiveCtl(adi1.FileName, adi1.FunctionName))
                {
                    string[] strFile;
                    strFile = new string[m_TabCon.GetListView().SelectedItems.Count];
                    for (int i = 0; i < m_TabCon.GetListView().SelectedItems.Count; i++ )
                    {
                        ListViewItem lvi = m_TabCon.GetListView().SelectedItems[i];
                        strFile[i] = m_TabCon.GetFileName(lvi);
                    }
                    bool blnRet = false;
                    if (strFile.Length == 1){
                        blnRet = ac.Compress(adi1.CmdToCompressFile, strSaveFile, strFile[0]);
                    } else {
                        blnRet = ac.Compress(adi1.CmdToCompressFile, strSaveFile, strFile);
                    }
                    if (blnRet && m_SettingsCtl.Compress.Open)
                    {
                        Lib.OpenExplorer(Path.GetDirectoryName(strSaveFile));
                    }
                    return blnRet;
                }
            }
            catch (System.Exception Exc)
            {
                Msg.getInstance().ErrMsg(this, "圧縮できませんでした。");
                Log.getInstance().Out(Log.LogInfo.Exclamation, "f_CompDoc()", Exc.Message + "\r\n" + Exc.StackTrace);
            }
            return false;
        }
        /// <summary>
        /// 保存フォルダダイアログ
        /// </summary>
        /// <param name="p_strFile"></param>
        /// <param name="p_strFolder"></param>
        /// <returns></returns>
        private string f_CompSaveDialog(string p_strFile, string p_strFolder)
        {
            // Builds the save filter from the compression DLLs that report a version above 0 and
            // are not running. With ".zip" and ".lzh" available, the filter is
            // "zipファイル(*.zip)|*.zip|lzhファイル(*.lzh)|*.lzh". Returns "" on cancel or when no DLL is
            // configured.
            string strResFile = "";

            if (ComObj.getInstance().m_CompressDll.Count == 0)
            {
                return "";
            }

            int intFormSelect = 0;
            int intCount = 0;
            foreach (string Key in ComObj.getInstance().m_CompressDll.Keys)
            {
                CALVITRA.CLib.Lib.ArchiveDllInfo adi1 = (CALVITRA.CLib.Lib.ArchiveDllInfo)ComObj.getInstance().m_CompressDll[Key];
                using (CALVITRA.CLib.ArchiveCtl ac = new CALVITRA.CLib.ArchiveCtl(adi1.FileName, adi1.FunctionName))
                {
                    if (ac.GetVersion() > 0 && !ac.GetRunning())
                    {
                        intCount++;
                        // A separator goes in only between entries, never before the first one.
                        if (!strResFile.EndsWith("|") && !strResFile.Equals(""))
                        {
                            strResFile = strResFile + "|";
                        }
                        strResFile = strResFile + Key.Substring(1) + "ファイル(*" + Key + ")|*" + Key;
                        // FilterIndex counts from 1, and intCount is that 1-based position, so
                        // with Compress.Form "LZH" the second entry is preselected; 0 leaves the
                        // dialog's default.
                        if (m_SettingsCtl.Compress.Form.Equals(Key.Substring(1).ToUpper()))
                        {
                            intFormSelect = intCount;
                        }
                    }
                }
            }
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "保存ファイル名を指定";
            sfd.Filter = strResFile;
            sfd.CheckFileExists = false;
            sfd.FileName = p_strFile;
            sfd.AddExtension = true;
            sfd.DereferenceLinks = true;
            sfd.RestoreDirectory = false;
            sfd.OverwritePrompt = true;
            sfd.FilterIndex = intFormSelect;
            if (Directory.Exists(p_strFolder)) {
                sfd.InitialDirectory = p_strFolder;
            }
            sfd.ShowHelp = true;
            if (sfd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // An existing target is deleted once the user has confirmed the overwrite, so the
                // archiver starts a new archive instead of adding to the old one.
                if (File.Exists(sfd.FileName))
                {
                    File.Delete(sfd.FileName);
                }
                return sfd.FileName;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 解凍
        /// </summary>
        /// <param name="psFileName"></param>
        /// <param name="p_strExten"></param>
        /// <returns></returns>
        bool f_Fron(string psFileName, string p_strExten)
        {
            // Extracts an archive and lists its contents in a new tab. Fails, with a message where
            // noted, when no DLL is configured for the extension, the DLL is not installed
            // (version 0) or busy, the file is not a supported archive, the folder choice is
            // cancelled or missing, or extraction fails.
            if (!ComObj.getInstance().m_ExtractDll.ContainsKey(p_strExten.ToLower()))
            {
                return false;
            }

            CALVITRA.CLib.Lib.ArchiveDllInfo adi1 = (CALVITRA.CLib.Lib.ArchiveDllInfo)ComObj.getInstance().m_ExtractDll[p_strExten.ToLower()];

            using (CALVITRA.CLib.ArchiveCtl ac = new CALVITRA.CLib.ArchiveCtl(adi1.FileName, adi1.FunctionName))
            {
                if (ac.GetVersion() == 0)
                {
                    CALVITRA.CLib.Msg.getInstance().ErrMsg(this, adi1.FileName + "がインストールされていません。");
                    return false;
                }
                if (ac.GetRunning())
                {
                    CALVITRA.CLib.Msg.getInstance().ErrMsg(this, adi1.FileName + "は動作中です。");
                    return false;
                }

                if (!ac.CheckArchive(psFileName))
                {
                    CALVITRA.CLib.Msg.getInstance().ErrMsg(this, "対応書庫ではありません。");
                    return false;
                }
                // With Extract.Shitei set, the configured folder is used as is; otherwise the user
                // picks one, starting from the last folder chosen in this session, and that choice
                // is remembered.
                string strFold = m_SettingsCtl.Extract.FolderName;
                if (!m_SettingsCtl.Extract.Shitei)
                {
                    if (m_ExtractFolder != "") {
                        strFold = m_ExtractFolder;
                    }
                    string sMsg = psFileName + '\n' + "を解凍するフォルダを選択して下さい。";
                    strFold = Lib.OpenFolderDialog(this, strFold, sMsg);

                    if (strFold == null)
                    {
                        return false;
                    }
                    if (!System.IO.Directory.Exists(strFold))
                    {
                        return false;
                    }
                    m_ExtractFolder = strFold;
                }
                if (!ac.ExtractMakeDir(adi1.CmdToExtract, psFileName, strFold))
                {
                    CALVITRA.CLib.Msg.getInstance().ErrMsg(this, "解凍に失敗しました。");
                    ac.Dispose();
                    return false;
                }

                // The contents are expected in a subfolder named after the archive: D:\out with
                // docs.zip gives D:\out\docs, and the new tab is named docs; a trailing backslash
                // on the folder is not doubled.
                string strAddFolder;
                strAddFolder = strFold;
                if (strAddFolder.EndsWith("\\"))
                {
                    strAddFolder = strAddFolder + System.IO.Path.GetFileNameWithoutExtension(psFileName);
                }
                else
                {
                    strAddFolder = strAddFolder + "\\" + System.IO.Path.GetFileNameWithoutExtension(psFileName);
                }
                // The tab is added through TabCon directly, without the licence and limit checks
                // of f_AddTab, and its list view is hooked before the files are added.
                m_TabCon.AddTab(Path.GetFileNameWithoutExtension(strAddFolder));
                m_TabCon.GetListView().BeginUpdate();
                f_setEventListView();
                string[] strSelectFile = { strAddFolder };
                // Goes through s_FileAdd, so archives nested inside are passed to f_FileAdd again
                // and may be extracted in turn.
                s_FileAdd(strSelectFile, tabFile.SelectedTab);
                m_TabCon.GetListView().EndUpdate();
                if (m_SettingsCtl.Extract.Open)
                {
                    Lib.OpenExplorer(strAddFolder);
                }
            }
            return true;
        }
        #endregion------------------------------------------------------------------------
        #region [ タブ制御用 ]-------------------------------------------------------------
        #region [ タブ追加 ]
        /// <summary>
        /// タブを追加
        /// </summary>
        private bool f_AddTab()
        {
            // Adds an unnamed tab if the licence allows the current tab count and the count is
            // below TabNum; with TabNum 10 and 10 tabs, the user is told and false is returned.
            int intTabNum = m_SettingsCtl.Other.TabNum;

            if (!LicenseCtl.getInstance().CheckLicenseTab(this, tabFile.TabCount))
            {
                return false;
            }
            if (tabFile.TabCount < intTabNum)
            {
                m_TabCon.AddTab();
                f_setEventListView();
                return true;
            }
            else
            {
                Msg.getInstance().Infomation(this, "これ以上タブを追加できません。");
                return false;
            }
        }
        /// <summary>
        /// タブを追加 任意名
        /// </summary>
        /// <param name="p_strTabName"></param>
        private bool f_AddTab(string p_strTabName)
        {
            // Same checks as f_AddTab, then makes the name unique by appending a counter.
            int intTabNum = m_SettingsCtl.Other.TabNum;

            if (!LicenseCtl.getInstance().CheckLicenseTab(this, tabFile.TabCount)) {
                return false;
            }
            if (tabFile.TabCount < intTabNum) {
                int su = 0;
                string strBase = p_strTabName;
                bool blnSame = false;
                // Each pass compares against the current candidate and numbers from the base name:
                // "docs" taken gives "docs(1)"; when "docs(1)" is also taken, the next pass gives
                // "docs(2)".
                do {
                    blnSame = false;
                    su++;
                    foreach (TabPage tp in tabFile.TabPages) {
                        if (tp.Text.Equals(p_strTabName)) {
                            p_strTabName = strBase + "(" + su.ToString() + ")";
                            blnSame = true;
                            break;
                        }
                    }
                } while (blnSame);
                m_TabCon.AddTab(p_strTabName);
                f_setEventListView();
                return true;
            } else {
                Msg.getInstance().Infomation(this, "これ以上タブを追加できません。");
                return false;
            }
        }
        #endregion
        #region [ タブ削除 ]
        /// <summary>
        /// タブを削除
        /// </summary>
        private void s_DeleteTab()
        {
            // The per-tab data keyed by the page handle (saved-list marker and file records) is
            // removed before the page, because the handle identifies the tab.
            TabPage tsp = m_TabCon.GetTabPage();
            
            if (m_htList.ContainsKey(tsp.Handle)) {
                m_htList.Remove(tsp.Handle);
            }

            m_FileInfoList.DelList(tsp.Handle);

            // DelTab returns the number of tabs left; at 0 a fresh tab is created and hooked so
            // that the window always has a list to work with.
            if (m_TabCon.DelTab() == 0)
            {
                m_TabCon.AddTab();
                f_setEventListView();
                s_ButtonEnabledSet(m_TabCon.GetListView(), false);
            }
        }
        /// <summary>
        /// タブを削除 インデックス指定版
        /// </summary>
        private void s_DeleteTab(int p_iIndex)
        {
            // Out-of-range indexes are ignored; otherwise that tab is selected and deleted like
            // the current one.
            if (tabFile.TabCount > p_iIndex)
            {
                tabFile.SelectedIndex = p_iIndex;
                s_DeleteTab();
            }
        }
        #endregion

        #endregion
        #region [ 文書を開く ]-------------------------------------------------------------------
        /// <summary>
        /// 文書を開く
        /// </summary>
        /// <param name="p_strFileName"></param>
        private void s_文書開く(string p_strFileName)
        {
            // Opens a file with the editor set for its extension in Link settings, passing
            // GetEditOption's arguments or, when those are empty, the file path. Without an editor
            // the file itself is started through its shell association.
            string strApp = p_strFileName;
            FileInfo FI = new FileInfo(p_strFileName);
            string strExt = FI.Extension;
            string strExe = m_SettingsCtl.Link.GetEditExe(strExt.TrimStart('.'));
            Process p = null;
            try
            {
                p = new System.Diagnostics.Process();

                if (!strExe.Equals(""))
                {
                    strApp = strExe;
                    string strPram = m_SettingsCtl.Link.GetEditOption(p_strFileName);
                    if (strPram.Equals(""))
                    {
                        strPram = p_strFileName;
                    }
                    p.StartInfo.Arguments = strPram;
                }

                // Double quotes are stripped from the program path before starting it.
                p.StartInfo.FileName = strApp.Replace("\"", "");
                p.Start();
            }
            catch (System.Exception ex)
            {
                Msg.getInstance().ErrMsg(this, "ファイルを開けませんでした。" + "\n" + p_strFileName + "\n" + ex.Message);
            }
            finally
            {
                if (p != null)
                {
                    // Close releases this Process object's resources; the started program keeps
                    // running.
                    p.Close();
                }
            }

        }
        /// <summary>
        /// 印刷設定表示
        /// </summary>
        /// <param name="p_strFileName"></param>
        /// <param name="p_lvi"></param>
        private void s_show印刷設定(string p_strFileName, ListViewItem p_lvi)
        {
            // Same plugin search and copy-back as do印刷設定 but for the given row, used by
            // double-click; it returns after the first plugin whose extension list matches.
            System.Windows.Forms.ListView lvw = m_TabCon.GetListView();
            if (lvw.SelectedItems.Count > 1)
            {
                return;
            }
            FileInfoList.FileInformation fi = m_FileInfoList.GetFileFromList(m_TabCon.GetTabPage().Handle, (int)p_lvi.Tag);
            string ext = System.IO.Path.GetExtension(fi.FileName).ToLower().TrimStart('.');
            PrintPluginMng ppm = PrintPluginMng.getInstance();
            for (int i = 0; i < ppm.Count; i++)
            {
                PrintPluginInfo ppi = (PrintPluginInfo)ComObj.getInstance().m_Plugins[ppm[i]];
                using (IPrintPlugin ip = ppi.CreateInstance())
                {
                    string[] strExt = ip.Exten.Split(new char[] { ';' });
                    foreach (string sExt in strExt)
                    {
                        if (ext.Equals(sExt.ToLower()) || sExt.Equals("*"))
                        {
                            try
                            {
                                ip.FileName = fi.FileName;
                                ip.Confirm = fi.Confirm;
                                ip.OwnerForm = this;
                                ip.TotalPage= fi.TotalPage;
                                ip.UpdateTime = fi.GetInfoTime;
                                if (ip.PropertyOptNames != null)
                                {
                                    foreach (String propertyOptName in ip.PropertyOptNames)
                                    {
                                        if (fi.getProperty(propertyOptName) != "")
                                        {
                                            ip.setOptProperty(propertyOptName, fi.getProperty(propertyOptName));
                                        }
                                    }
                                }
                                ip.ShowSetting();
                                if (ip.PropertyOptNames != null)
                                {
                                    foreach (String propertyOptName in ip.PropertyOptNames)
                                    {
                                        fi.setProperty(propertyOptName, ip.getOptProperty(propertyOptName));
                                    }
                                }
                                fi.TotalPage = ip.TotalPage;
                                fi.GetInfoTime = ip.UpdateTime;
                                fi.Confirm = ip.Confirm;
                                m_FileInfoList.ReplaceFile(m_TabCon.GetTabPage().Handle, (int)p_lvi.Tag, fi);
                                m_TabCon.ReplaceListItem(fi, p_lvi);
                            }
                            catch (System.Exception Exc)
                            {
                                Log.getInstance().Out(Log.LogInfo.Exclamation, "show印刷設定()", Exc.Message + "\r\n" + Exc.StackTrace);
                                Msg.getInstance().ErrMsg(this, Exc.Message + "\n" + Exc.StackTrace);
                            }
                            return;
                        }
                    }
                }
            }

        }
        #endregion
        #region [ 印刷 ]-------------------------------------------------------------------
        /// <summary>
        /// 一括印刷
        /// </summary>
        /// <param name="parrFile">印刷ファイルリスト</param>
        /// <param name="piPrintCnt">印刷部数</param>
        private bool f_一括印刷(System.Collections.ArrayList parrFile, int piPrintCnt)
        {
            // Prints the given records through PrintCtl with the selected printer and the copy
            // count from the text box, and returns PrintOut's result.
            bool blnResult=false;

            using (PrintCtl pc = new PrintCtl(this)) {
                using (System.Drawing.Printing.PrintDocument pd = new PrintDocument()) {

                    // The "don't ask again" choice is passed in and read back, so one answer lasts
                    // for every batch of the same print command, for example across all tabs.
                    pc.NextNotConfirm = m_blnNextNotConfirm;
                    System.Windows.Forms.ListView lvw = m_TabCon.GetListView();
                    // With no printer installed, an error is shown and nothing is printed.
                    if (cboPrinter.Items.Count <= 0) {
                        Msg.getInstance().ErrMsg(this, "印刷できるプリンタがありません");
                        this.Enabled = true;
                        return false;
                    }

                    // The combo's text is the printer name as listed by InstalledPrinters.
                    pc.PrinterName = this.cboPrinter.Text;
                    // A box left empty, 0 or pasted with letters counts as 1, as leaving it would make it.
                    int iCopies;
                    pc.Copies = int.TryParse(this.txt印刷部数.Text, out iCopies) && iCopies > 0 ? iCopies : 1;
                    lvw.TabIndex = 0;
                    lvw.Show();
                    pc.ArrayFile.AddRange(parrFile);

                    // PrintOut processes every queued record; its result tells do全タブ文書印刷 whether
                    // to go on with the next tab.
                    blnResult = pc.PrintOut();

                    m_blnNextNotConfirm = pc.NextNotConfirm;
                }
            }
            return blnResult;
        }
        #endregion
        #region--------列挙体-------------------------------------------------
        /// <summary>
        /// One value per user action; execAction switches on them by name, so the numeric order of
        /// the values does not affect the code in this form.
        /// </summary>
        private enum E_ACT
        {
            //ファイルメニュー
            文書追加,
            文書を開く,
            文書リスト読込,
            文書リスト保存,
            Explorer,
            文書のあるフォルダを開く,
            リスト文書圧縮保存,
            印刷,
            選択文書印刷,
            一覧文書印刷,
            全タブ文書印刷,
            閉じる,
            //編集メニュー
            タブの追加,
            タブの削除,
            タブ名前変更,
            更新,
            全選択,
            全解除,
            一覧から文書を削除,
            一覧のクリア,
            //その他メニュー
            環境設定,
            コマンドライン,
            バージョン情報,
            印刷設定,
            印刷設定クリア,
            印刷設定ALLクリア,
            プロバティ,
            名前変更,
            UP,
            DOWN,
            プリンタ設定,
        }
        #endregion
    }
}
