/*
 * A settings dialog that shows one document's print details from an IPrintPlugin and writes the
 * user's page-range and printer choices back to it. The plugin constructor builds the controls,
 * wires the event handlers through the virtual InitComponent and SetEvent, stores the plugin and
 * the mode flag, and then runs init to fill the form from the plugin's "印刷範囲" and "PrinterName"
 * properties. When OK is clicked, ErrorCheck runs first; on an error the dialog stays open,
 * otherwise OkButtonClick copies the choices back. Subclasses can hook in by overriding init,
 * ErrorCheck, OkButtonClick and CheckedChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CALVITRA.CLib;

namespace CALVITRA.Print.Plugin
{
    /// <summary>
    /// 印刷共通クラス(ErrMsg･ｺﾝﾎﾟｰﾈﾝﾄ作成済)
    /// </summary>
    public class PrintFormBase:System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.ComponentModel.Container components = null;
        protected System.Windows.Forms.Panel panPrint;
        public System.Windows.Forms.TabControl tab設定;
        private System.Windows.Forms.TabPage tabp拡張設定;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox txt印刷範囲;
        public System.Windows.Forms.CheckBox chkページ指定を次に引き継ぐ;
        private System.Windows.Forms.CheckBox chkNextNotConfirm;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.RadioButton rdoプリンタ_標準;
        public System.Windows.Forms.RadioButton rdoプリンタ_指定;
        public System.Windows.Forms.RadioButton rdo印刷ページ_全て;
        public System.Windows.Forms.RadioButton rdo印刷ページ_ページ範囲;
        private System.Windows.Forms.ComboBox cboPrinter;
        private System.Windows.Forms.CheckBox chkConfirm;
        protected Panel panフッター;
        private Panel panヘッダー;
        public System.Windows.Forms.RadioButton rdo印刷ページ_その他;
        private System.Windows.Forms.TabPage tabp基本設定;

        /// <summary>
        /// True in print mode, false in the setup mode. It decides which footer controls init shows
        /// and whether OK writes NextNotConfirm or Confirm back to the plugin.
        /// </summary>
        protected System.Boolean g_blnPrint;
        /// <summary>
        /// The plugin that init reads and OkButtonClick writes. Only the plugin constructor assigns
        /// it, so it stays null after the default constructor.
        /// </summary>
        protected IPrintPlugin g_ipp;
        private Button btnAbort;
        private Label lblページ指定を次に引き継ぐ;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public PrintFormBase()
        {
            // Only builds the controls: no handlers are wired, init is not run and g_ipp stays
            // null.
            InitializeComponent();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="p_ipp">プラグイン</param>
        /// <param name="p_blnPrint">印刷モード or 印刷保留モード</param>
        public PrintFormBase(IPrintPlugin p_ipp, System.Boolean p_blnPrint)
        {

            InitializeComponent();

            // Runs before g_ipp is assigned, so overrides of InitComponent or SetEvent cannot use
            // the plugin yet.
            InitComponent();

            this.g_ipp = p_ipp;

            this.g_blnPrint = p_blnPrint;

            // Must run last because it reads g_ipp and g_blnPrint. The radio Checked changes it
            // makes also fire the handlers wired above, which set the matching enabled states.
            init();
        }


        /// <summary>
        /// 使用しているリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.panフッター = new System.Windows.Forms.Panel();
            this.chkNextNotConfirm = new System.Windows.Forms.CheckBox();
            this.chkConfirm = new System.Windows.Forms.CheckBox();
            this.btnAbort = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.panPrint = new System.Windows.Forms.Panel();
            this.tab設定 = new System.Windows.Forms.TabControl();
            this.tabp基本設定 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblページ指定を次に引き継ぐ = new System.Windows.Forms.Label();
            this.chkページ指定を次に引き継ぐ = new System.Windows.Forms.CheckBox();
            this.txt印刷範囲 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rdo印刷ページ_全て = new System.Windows.Forms.RadioButton();
            this.rdo印刷ページ_ページ範囲 = new System.Windows.Forms.RadioButton();
            this.rdo印刷ページ_その他 = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cboPrinter = new System.Windows.Forms.ComboBox();
            this.rdoプリンタ_標準 = new System.Windows.Forms.RadioButton();
            this.rdoプリンタ_指定 = new System.Windows.Forms.RadioButton();
            this.tabp拡張設定 = new System.Windows.Forms.TabPage();
            this.panヘッダー = new System.Windows.Forms.Panel();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.panフッター.SuspendLayout();
            this.tab設定.SuspendLayout();
            this.tabp基本設定.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panヘッダー.SuspendLayout();
            this.SuspendLayout();
            // 
            // panフッター
            // 
            this.panフッター.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panフッター.Controls.Add(this.chkNextNotConfirm);
            this.panフッター.Controls.Add(this.chkConfirm);
            this.panフッター.Controls.Add(this.btnAbort);
            this.panフッター.Controls.Add(this.btnCancel);
            this.panフッター.Controls.Add(this.btnOK);
            this.panフッター.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panフッター.Location = new System.Drawing.Point(0, 328);
            this.panフッター.Name = "panフッター";
            this.panフッター.Size = new System.Drawing.Size(490, 34);
            this.panフッター.TabIndex = 0;
            // 
            // chkNextNotConfirm
            // 
            this.chkNextNotConfirm.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.chkNextNotConfirm.Location = new System.Drawing.Point(126, 6);
            this.chkNextNotConfirm.Name = "chkNextNotConfirm";
            this.chkNextNotConfirm.Size = new System.Drawing.Size(146, 16);
            this.chkNextNotConfirm.TabIndex = 18;
            this.chkNextNotConfirm.Text = "次の文書から確認しない";
            // 
            // chkConfirm
            // 
            this.chkConfirm.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.chkConfirm.Location = new System.Drawing.Point(0, 6);
            this.chkConfirm.Name = "chkConfirm";
            this.chkConfirm.Size = new System.Drawing.Size(116, 16);
            this.chkConfirm.TabIndex = 17;
            this.chkConfirm.Text = "印刷時、確認する";
            this.chkConfirm.Visible = false;
            // 
            // btnAbort
            // 
            this.btnAbort.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.btnAbort.Location = new System.Drawing.Point(280, 2);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(64, 26);
            this.btnAbort.TabIndex = 2;
            this.btnAbort.Text = "印刷中止";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(348, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(64, 26);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "スキップ";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(416, 2);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(64, 26);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // panPrint
            // 
            this.panPrint.Location = new System.Drawing.Point(0, 0);
            this.panPrint.Name = "panPrint";
            this.panPrint.TabIndex = 0;
            // 
            // tab設定
            // 
            this.tab設定.Controls.Add(this.tabp基本設定);
            this.tab設定.Controls.Add(this.tabp拡張設定);
            this.tab設定.Location = new System.Drawing.Point(4, 87);
            this.tab設定.Name = "tab設定";
            this.tab設定.SelectedIndex = 0;
            this.tab設定.Size = new System.Drawing.Size(482, 240);
            this.tab設定.TabIndex = 2;
            // 
            // tabp基本設定
            // 
            this.tabp基本設定.Controls.Add(this.groupBox1);
            this.tabp基本設定.Controls.Add(this.groupBox2);
            this.tabp基本設定.Location = new System.Drawing.Point(4, 21);
            this.tabp基本設定.Name = "tabp基本設定";
            this.tabp基本設定.Size = new System.Drawing.Size(474, 215);
            this.tabp基本設定.TabIndex = 0;
            this.tabp基本設定.Text = "基本設定";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblページ指定を次に引き継ぐ);
            this.groupBox1.Controls.Add(this.chkページ指定を次に引き継ぐ);
            this.groupBox1.Controls.Add(this.txt印刷範囲);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.rdo印刷ページ_全て);
            this.groupBox1.Controls.Add(this.rdo印刷ページ_ページ範囲);
            this.groupBox1.Controls.Add(this.rdo印刷ページ_その他);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(456, 128);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "印刷ページ指定";
            // 
            // lblページ指定を次に引き継ぐ
            // 
            this.lblページ指定を次に引き継ぐ.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblページ指定を次に引き継ぐ.Location = new System.Drawing.Point(304, 56);
            this.lblページ指定を次に引き継ぐ.Name = "lblページ指定を次に引き継ぐ";
            this.lblページ指定を次に引き継ぐ.TabIndex = 4;
            this.lblページ指定を次に引き継ぐ.Text = "※ページ指定可能文書のみ有効";
            // 
            // chkページ指定を次に引き継ぐ
            // 
            this.chkページ指定を次に引き継ぐ.Location = new System.Drawing.Point(280, 34);
            this.chkページ指定を次に引き継ぐ.Name = "chkページ指定を次に引き継ぐ";
            this.chkページ指定を次に引き継ぐ.Size = new System.Drawing.Size(136, 16);
            this.chkページ指定を次に引き継ぐ.TabIndex = 3;
            this.chkページ指定を次に引き継ぐ.Text = "次の文書にに引き継ぐ";
            // 
            // txt印刷範囲
            // 
            this.txt印刷範囲.Location = new System.Drawing.Point(128, 32);
            this.txt印刷範囲.Name = "txt印刷範囲";
            this.txt印刷範囲.Size = new System.Drawing.Size(144, 19);
            this.txt印刷範囲.TabIndex = 2;
            this.txt印刷範囲.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(32, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(264, 32);
            this.label1.TabIndex = 1;
            this.label1.Text = "3,4,6のようにページ番号をカンマで区切って入力するか、4-8のようにページ範囲を指定してください。";
            // 
            // rdo印刷ページ_全て
            // 
            this.rdo印刷ページ_全て.Location = new System.Drawing.Point(16, 16);
            this.rdo印刷ページ_全て.Name = "rdo印刷ページ_全て";
            this.rdo印刷ページ_全て.Size = new System.Drawing.Size(112, 16);
            this.rdo印刷ページ_全て.TabIndex = 0;
            this.rdo印刷ページ_全て.Text = "全て";
            // 
            // rdo印刷ページ_ページ範囲
            // 
            this.rdo印刷ページ_ページ範囲.Location = new System.Drawing.Point(16, 32);
            this.rdo印刷ページ_ページ範囲.Name = "rdo印刷ページ_ページ範囲";
            this.rdo印刷ページ_ページ範囲.Size = new System.Drawing.Size(112, 16);
            this.rdo印刷ページ_ページ範囲.TabIndex = 0;
            this.rdo印刷ページ_ページ範囲.Text = "ページ範囲指定";
            // 
            // rdo印刷ページ_その他
            // 
            this.rdo印刷ページ_その他.Location = new System.Drawing.Point(16, 88);
            this.rdo印刷ページ_その他.Name = "rdo印刷ページ_その他";
            this.rdo印刷ページ_その他.Size = new System.Drawing.Size(200, 16);
            this.rdo印刷ページ_その他.TabIndex = 0;
            this.rdo印刷ページ_その他.Text = "その他";
            this.rdo印刷ページ_その他.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cboPrinter);
            this.groupBox2.Controls.Add(this.rdoプリンタ_標準);
            this.groupBox2.Controls.Add(this.rdoプリンタ_指定);
            this.groupBox2.Location = new System.Drawing.Point(8, 144);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(456, 64);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "印刷プリンタ指定";
            // 
            // cboPrinter
            // 
            this.cboPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinter.DropDownWidth = 292;
            this.cboPrinter.Location = new System.Drawing.Point(136, 32);
            this.cboPrinter.Name = "cboPrinter";
            this.cboPrinter.Size = new System.Drawing.Size(304, 20);
            this.cboPrinter.TabIndex = 22;
            // 
            // rdoプリンタ_標準
            // 
            this.rdoプリンタ_標準.Location = new System.Drawing.Point(16, 16);
            this.rdoプリンタ_標準.Name = "rdoプリンタ_標準";
            this.rdoプリンタ_標準.Size = new System.Drawing.Size(200, 16);
            this.rdoプリンタ_標準.TabIndex = 0;
            this.rdoプリンタ_標準.Text = "標準のプリンタへ印刷（デフォルト）";
            // 
            // rdoプリンタ_指定
            // 
            this.rdoプリンタ_指定.Location = new System.Drawing.Point(16, 35);
            this.rdoプリンタ_指定.Name = "rdoプリンタ_指定";
            this.rdoプリンタ_指定.Size = new System.Drawing.Size(152, 16);
            this.rdoプリンタ_指定.TabIndex = 0;
            this.rdoプリンタ_指定.Text = "指定プリンタへ印刷";
            // 
            // tabp拡張設定
            // 
            this.tabp拡張設定.Location = new System.Drawing.Point(4, 21);
            this.tabp拡張設定.Name = "tabp拡張設定";
            this.tabp拡張設定.Size = new System.Drawing.Size(474, 215);
            this.tabp拡張設定.TabIndex = 1;
            this.tabp拡張設定.Text = "拡張設定";
            // 
            // panヘッダー
            // 
            this.panヘッダー.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panヘッダー.Controls.Add(this.txtFileName);
            this.panヘッダー.Dock = System.Windows.Forms.DockStyle.Top;
            this.panヘッダー.Location = new System.Drawing.Point(0, 0);
            this.panヘッダー.Name = "panヘッダー";
            this.panヘッダー.Size = new System.Drawing.Size(490, 84);
            this.panヘッダー.TabIndex = 3;
            // 
            // txtFileName
            // 
            this.txtFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFileName.BackColor = System.Drawing.SystemColors.Window;
            this.txtFileName.Location = new System.Drawing.Point(3, 1);
            this.txtFileName.Multiline = true;
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFileName.Size = new System.Drawing.Size(479, 74);
            this.txtFileName.TabIndex = 2;
            this.txtFileName.Text = "ファイル名";
            // 
            // PrintFormBase
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(490, 362);
            this.Controls.Add(this.panヘッダー);
            this.Controls.Add(this.tab設定);
            this.Controls.Add(this.panフッター);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "PrintFormBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "印刷設定";
            this.TopMost = true;
            this.panフッター.ResumeLayout(false);
            this.tab設定.ResumeLayout(false);
            this.tabp基本設定.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panヘッダー.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region プロパティ

        /// <summary>
        /// 全て
        /// </summary>
        protected System.Boolean AllChecked
        {
            // Setting this raises the radio's CheckedChanged handler, so the range box is enabled
            // or disabled along with it.
            set { rdo印刷ページ_全て.Checked = value; }
            get { return rdo印刷ページ_全て.Checked; }
        }

        /// <summary>
        /// ページ範囲指定有効 value=true
        /// </summary>
        protected System.Boolean PagesChecked
        {
            set { this.rdo印刷ページ_ページ範囲.Checked = value; }
            get { return this.rdo印刷ページ_ページ範囲.Checked; }
        }


        #endregion

        #region イベント

        /// <summary>
        /// コンポーネント初期化
        /// </summary>
        /// <remarks>
        /// イベントのデリゲートを作成
        /// </remarks>
        protected virtual void InitComponent()
        {
            // Cancel and Abort get no handler here; their designer DialogResult closes the form
            // with Cancel or Abort without writing anything to the plugin.
            SetEvent();
        }

        /// <summary>
        /// ｺﾝﾎﾟｰﾈﾝﾄにｲﾍﾞﾝﾄを設定する
        /// </summary>
        protected virtual void SetEvent()
        {
            // btnOK has DialogResult OK, so the form closes after this handler unless the handler
            // resets DialogResult.
            btnOK.Click += new EventHandler(this.EV_Button_Click);										//OKﾎﾞﾀﾝ
            txt印刷範囲.KeyPress += new KeyPressEventHandler(this.EV_TextBox_KeyPress);					//印刷範囲ﾃｷｽﾄﾎﾞｯｸｽ
            rdo印刷ページ_全て.CheckedChanged += new EventHandler(this.EV_rdo印刷ページ_CheckChanged);		//印刷ﾍﾟｰｼﾞ全て
            rdo印刷ページ_ページ範囲.CheckedChanged += new EventHandler(this.EV_rdo印刷ページ_CheckChanged);	//印刷ﾍﾟｰｼﾞ範囲指定
            rdo印刷ページ_その他.CheckedChanged += new EventHandler(this.EV_rdo印刷ページ_CheckChanged);		//印刷ﾍﾟｰｼﾞその他
            rdoプリンタ_標準.CheckedChanged += new EventHandler(this.EV_rdoプリンタ_CheckChanged);				//ﾌﾟﾘﾝﾀ標準
            rdoプリンタ_指定.CheckedChanged += new EventHandler(this.EV_rdoプリンタ_CheckChanged);				//ﾌﾟﾘﾝﾀ指定
        }

        /// <summary>
        /// フォーム表示前初期化
        /// </summary>
        protected virtual void init()
        {

            // A null or empty printer name means the system default printer throughout this class.
            String prtname = "";

            chkConfirm.Checked = false;
            chkConfirm.Visible = false;

            string strFileNames = "";
            // The header reads, for example, "C:/a.txt -p", then a dashed rule, then lines for
            // printer, page count and file dates.
            strFileNames += g_ipp.FileName;
            strFileNames += " " + g_ipp.CommandLine;
            strFileNames += "\r\n----------------------------------------------------------------------";
            prtname = g_ipp.getOptProperty("PrinterName");
            if (prtname == null || prtname.Equals(""))//既定（標準）プリンタ
            {
                // A new PrintDocument's PrinterSettings name the system default printer, so the
                // header shows the actual default printer's name.
                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                strFileNames += "\r\n印刷ﾌﾟﾘﾝﾀ\t:" + pd.PrinterSettings.PrinterName;
            }
            else
            {
                strFileNames += "\r\n印刷ﾌﾟﾘﾝﾀ\t:" + prtname;
            }

            // A page count of zero or less is treated as unknown and shown as ***.
            if (g_ipp.TotalPage > 0) strFileNames += "\r\nページ数\t:" + g_ipp.TotalPage.ToString();
            else strFileNames += "\r\nページ数\t:***";

            // The dates come from the file system for FileName, not from the plugin's UpdateTime
            // property.
            strFileNames += "\r\n作成日時\t:" + System.IO.File.GetCreationTime(g_ipp.FileName).ToString("yyyy/MM/dd HH:mm:ss");
            strFileNames += " " + "\t更新日時\t:" + System.IO.File.GetLastWriteTime(g_ipp.FileName).ToString("yyyy/MM/dd HH:mm:ss");
            txtFileName.Text = strFileNames;

            chkConfirm.Checked = g_ipp.Confirm;
            // Print mode keeps Abort, "next time don't confirm" and page carry-over visible. Setup
            // mode hides them and relabels the Cancel button.
            if (g_blnPrint)
            {
                chkConfirm.Visible = false;
            }
            else
            {
                btnAbort.Visible = false;
                chkConfirm.Checked = g_ipp.Confirm;
                btnCancel.Text = "ｷｬﾝｾﾙ";
                this.chkNextNotConfirm.Visible = false;
                this.chkページ指定を次に引き継ぐ.Visible = false;
                this.lblページ指定を次に引き継ぐ.Visible = false;
            }
            // Selecting All first fires the page handler, which disables the range box and
            // carry-over check until a saved range re-selects the range option.
            rdo印刷ページ_全て.Checked = true;
            this.chkページ指定を次に引き継ぐ.Checked = g_ipp.SucceedPrintPage;
            // Without a known page count the range option cannot be chosen at all, so the page
            // carry-over has no effect.
            if (g_ipp.TotalPage <= 0)
            {
                this.txt印刷範囲.Enabled = false;
                this.rdo印刷ページ_ページ範囲.Enabled = false;
                this.chkページ指定を次に引き継ぐ.Enabled = false;
                this.lblページ指定を次に引き継ぐ.Enabled = false;
            }
            else if (!g_ipp.getOptProperty("印刷範囲").Equals(""))
            {
                rdo印刷ページ_ページ範囲.Checked = true;
                this.txt印刷範囲.Text = g_ipp.getOptProperty("印刷範囲");
            }
            else
            {
                txt印刷範囲.Enabled = false;
                this.chkページ指定を次に引き継ぐ.Enabled = false;
                this.lblページ指定を次に引き継ぐ.Enabled = false;
            }
            // The list has to be filled before the saved printer can be matched against its items.
            setPrinterList();
            if (prtname == null || prtname.Equals(""))
            {
                rdoプリンタ_標準.Checked = true;
                cboPrinter.Enabled = false;
            }
            else
            {
                rdoプリンタ_指定.Checked = true;
                cboPrinter.Enabled = true;
                // If the saved name is not installed, no item matches and the selection stays on
                // the default printer that setPrinterList picked.
                for (int i = 0; i < cboPrinter.Items.Count; i++)
                {
                    if (prtname == cboPrinter.Items[i].ToString())
                    {
                        cboPrinter.SelectedIndex = i;
                    }
                }
            }
        }

        /// <summary>
        /// エラーチェックを行う
        /// </summary>
        /// <returns></returns>
        protected virtual System.Boolean ErrorCheck()
        {
            // Returns true when there is an error, after showing a message. Only the range mode is
            // validated. For example, "3,4-8" passes; "8-4" fails the order check; "12345" fails
            // the four-digit limit; "3," fails the trailing-separator check.
            if (rdo印刷ページ_ページ範囲.Checked)
            {
                if (txt印刷範囲.Text.Length == 0)
                {
                    Msg.getInstance().ErrMsg(this, "印刷ページ範囲を入力してください。");
                    return true;
                }
                // A trailing comma or dash would leave an empty last part, so it is rejected up
                // front.
                if (txt印刷範囲.Text.EndsWith("-") || txt印刷範囲.Text.EndsWith(","))
                {
                    Msg.getInstance().ErrMsg(this, "印刷ページ範囲が正しくありません。");
                    return true;
                }
                string[] strPages = txt印刷範囲.Text.Split(',');
                string strFrom;
                string strTo;
                int iVal;
                foreach (string strPage in strPages)
                {
                    if (strPage.IndexOf("-") >= 0)
                    {
                        // Only the first two dash-separated pieces are checked. An empty piece, as
                        // in "-5", fails TryParse below.
                        strFrom = strPage.Split('-')[0];
                        strTo = strPage.Split('-')[1];
                        if (strFrom.Length > 4 || strTo.Length > 4)
                        {
                            Msg.getInstance().ErrMsg(this, "ページの指定4桁までです。");
                            return true;
                        }

                        if (!Int32.TryParse(strFrom, out iVal) || !Int32.TryParse(strTo, out iVal))
                        {
                            Msg.getInstance().ErrMsg(this, "印刷範囲の指定が誤っています。（数値エラー）");
                            return true;
                        }
                        // Safe to convert here because both parts have already passed TryParse.
                        if (System.Convert.ToInt32(strFrom) > System.Convert.ToInt32(strTo))
                        {
                            Msg.getInstance().ErrMsg(this, "印刷範囲の指定が誤っています。（大小関係エラー）");
                            return true;
                        }
                    }
                    else
                    {
                        if (strPage.Length > 4)
                        {
                            Msg.getInstance().ErrMsg(this, "ページの指定4桁までです。");
                            return true;
                        }
                        if (!Int32.TryParse(strPage, out iVal))
                        {
                            Msg.getInstance().ErrMsg(this, "印刷範囲の指定が誤っています。（数値エラー）");
                            return true;

                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// ｵｰﾊﾞｰﾛｰﾄﾞ可能
        /// </summary>
        protected virtual void OkButtonClick()
        {
            // Empty strings written here mean "all pages" and "default printer", the same
            // convention init reads back.
            if (g_blnPrint)
            {
                g_ipp.NextNotConfirm = chkNextNotConfirm.Checked;
            }
            else
            {
                g_ipp.Confirm = chkConfirm.Checked;
            }
            if (rdo印刷ページ_全て.Checked)
            {
                g_ipp.setOptProperty("印刷範囲", "");
            }
            else
            {
                // The text is stored as typed. ErrorCheck has already validated it, but nothing
                // checks it against TotalPage.
                g_ipp.setOptProperty("印刷範囲", txt印刷範囲.Text);
            }
            if (rdoプリンタ_標準.Checked)
            {
                g_ipp.setOptProperty("PrinterName", "");
            }
            else
            {
                // The combo is a DropDownList, so Text is the name of the selected installed
                // printer.
                g_ipp.setOptProperty("PrinterName", cboPrinter.Text);
            }

            // Written in both modes. In setup mode the checkbox is hidden and still holds the
            // value init loaded, so the plugin value is unchanged.
            g_ipp.SucceedPrintPage = chkページ指定を次に引き継ぐ.Checked;

        }

        /// <summary>
        /// ｵｰﾊﾞｰﾛｰﾄﾞ可能
        /// </summary>
        protected virtual void CheckedChanged(RadioButton rdoBtn)
        {

        }
        #endregion

        #region ○EV_Button_Click○ﾎﾞﾀﾝがｸﾘｯｸされた

        /// <summary>
        /// OKﾎﾞﾀﾝがｸﾘｯｸされたときのｲﾍﾞﾝﾄ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_Button_Click(object sender, System.EventArgs e)
        {

            //エラーがあった場合フォームを閉じない
            if (ErrorCheck())
            {
                // Overrides the OK button's DialogResult so the form stays open for correction,
                // and skips the write-back.
                this.DialogResult = DialogResult.None;
                return;
            }
            OkButtonClick();
        }
        #endregion

        #region ○EV_rdo印刷ページ_CheckChanged○印刷ﾍﾟｰｼﾞが選択された

        /// <summary>
        /// 印刷ﾍﾟｰｼﾞが選択されたときのｲﾍﾞﾝﾄ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_rdo印刷ページ_CheckChanged(object sender, System.EventArgs e)
        {

            // One handler serves all three page radios. Only All and Range recompute the enabled
            // state, so the hidden Other option leaves it as it is.
            RadioButton rdo = (RadioButton)sender;

            if (rdo.Equals(rdo印刷ページ_全て) || rdo.Equals(rdo印刷ページ_ページ範囲))
            {
                txt印刷範囲.Enabled = rdo印刷ページ_ページ範囲.Checked;
                this.chkページ指定を次に引き継ぐ.Enabled = rdo印刷ページ_ページ範囲.Checked;
            }

            // CheckedChanged fires for the button being unchecked as well, so this filter calls
            // the hook once per selection.
            if (rdo.Checked)
            {

                CheckedChanged(rdo);

            }

        }
        #endregion

        #region ○EV_rdoプリンタ_CheckChanged○印刷プリンタが選択された

        /// <summary>
        /// プリンタが選択されたときのｲﾍﾞﾝﾄ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_rdoプリンタ_CheckChanged(object sender, System.EventArgs e)
        {

            RadioButton rdo = (RadioButton)sender;

            // The sender's identity, not its Checked value, decides whether the combo is enabled.
            if (rdo.Equals(rdoプリンタ_標準))
            {
                cboPrinter.Enabled = false;
            }
            else
            {
                cboPrinter.Enabled = true;
            }

            if (rdo.Checked)
            {
                CheckedChanged(rdo);
            }

        }
        #endregion

        #region ○EV_TextBox_KeyPress○印刷ﾍﾟｰｼﾞの入力が行われた

        /// <summary>
        /// 印刷ﾍﾟｰｼﾞの入力が行われたときのｲﾍﾞﾝﾄ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EV_TextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

            // Allows only digits, backspace, comma and dash. A separator cannot start the text or
            // follow another separator, and each comma group may hold one dash: after "4-8", a "-"
            // is refused; after "4-8,9", it is accepted.
            System.Windows.Forms.TextBox txt = sender as System.Windows.Forms.TextBox;

            if (e.KeyChar < '0' || e.KeyChar > '9')
                if (e.KeyChar != '\b' && e.KeyChar != ',' && e.KeyChar != '-')
                {
                    e.Handled = true;
                    return;
                }

            if (e.KeyChar == '\b')//\backSpace
            {
                return;
            }

            if (e.KeyChar == ',' || e.KeyChar == '-')
            {
                // Only the end of the text is checked, not the caret position, which is one reason
                // ErrorCheck revalidates the whole string.
                if (txt.Text.EndsWith(",") || txt.Text.EndsWith("-") || txt.Text.Length == 0)
                {
                    e.Handled = true;
                    return;
                }

                if (e.KeyChar == '-')
                {
                    String[] t = txt.Text.Split(',');
                    if (t[t.Length - 1].IndexOf("-") >= 0)
                    {
                        e.Handled = true;
                    }
                }
            }
        }
        #endregion

        #region ○setPrinterList○印刷ﾌﾟﾘﾝﾀのﾘｽﾄをｾｯﾄ

        /// <summary>
        /// ﾌﾟﾘﾝﾀ一覧作成
        /// </summary>
        private void setPrinterList()
        {

            String s;

            System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();

            this.cboPrinter.Items.Clear();

            // Rebuilds the list from the installed printers and preselects the entry whose name
            // equals the default printer's.
            for (int i = 0; i < System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count; i++)
            {
                s = System.Drawing.Printing.PrinterSettings.InstalledPrinters[i];

                this.cboPrinter.Items.Add(s);
                if (s == pd.PrinterSettings.PrinterName)
                    this.cboPrinter.SelectedIndex = this.cboPrinter.Items.Count - 1;
            }

        }

        #endregion


    }

}
