/*
 * Builds the modal settings dialog whose tabs mirror the sections of the shared SettingsCtl
 * instance: start-up and exit, document printing, extension associations, extract and compress,
 * print plugins, logs and miscellaneous. The constructor lays out the controls, init copies each
 * stored value into them and builds the parts made at run time, and only then does setEvent attach
 * the handlers. While the user edits, the handlers keep dependent controls enabled or filled, drop
 * unwanted keystrokes, and check numbers and folders as focus leaves a box. On 設定保存 the inputs
 * pass f_入力チェック, are copied back into SettingsCtl and PrintPluginMng, and are persisted with
 * SaveSettings. A rejected input keeps the dialog open.
 */
namespace CALVITRA.AllPrint {
	using System;
	using System.Data;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using CALVITRA.CLib;
	using CALVITRA.Print.Plugin;

	/// <summary>
	/// frm環境設定 の概要の説明です
	/// </summary>
	public class frm環境設定 : System.Windows.Forms.Form {

		private System.Windows.Forms.Panel pan環境設定;
		private System.Windows.Forms.Button btn閉じる;
		private System.Windows.Forms.Panel pan設定;
		private System.Windows.Forms.TabControl tcn設定;
		private System.Windows.Forms.TabPage tpg起動終了;
		private System.Windows.Forms.Panel pan起動終了;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox grp起動時;
		private System.Windows.Forms.GroupBox grp起動時の大きさ;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox grp終了時;
		private System.Windows.Forms.Label lbl文書保持;
		private System.Windows.Forms.TabPage tpg文書;
		private System.Windows.Forms.Panel pan文書;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox15;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.GroupBox grp文書扱い;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbl拡張子フィルタ;
		private System.Windows.Forms.Label lbl印刷不可文書;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.GroupBox grp印刷オプション;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lbl確認ダイアログ;
		private System.Windows.Forms.Label lbl印刷繰返し;
		private System.Windows.Forms.TabPage tpgその他;
		private System.Windows.Forms.Panel panその他;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.GroupBox grpタブ;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label lbl最大タブ数;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox grpExprolrer;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox grpショートカット作成;
		private System.Windows.Forms.GroupBox grp送る_開く;
		private System.Windows.Forms.GroupBox grp送る_印刷;
		private System.Windows.Forms.GroupBox grpデスクトップ_開く;
		private System.Windows.Forms.GroupBox grpデスクトップ_印刷;
		private System.Windows.Forms.TabPage tpg解凍;
		private System.Windows.Forms.Panel pan解凍;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.GroupBox grp解凍フォルダ;
		private System.Windows.Forms.GroupBox grp解凍後動作;
		private System.Windows.Forms.TabPage tpg圧縮;
		private System.Windows.Forms.Panel pan圧縮;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.GroupBox grp圧縮形式;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox grp圧縮後動作;
		private System.Windows.Forms.TabPage tpg関連付け;
		private System.Windows.Forms.Panel pan関連付け;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.GroupBox groupBox12;
		private System.Windows.Forms.Panel panLog;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.GroupBox groupBox14;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.GroupBox groupBox13;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ColumnHeader ch拡張子;
		private System.Windows.Forms.ColumnHeader ch印刷コマンド;
		private System.Windows.Forms.ColumnHeader ch編集コマンド;
		private System.Windows.Forms.ColumnHeader clmName;
		private System.Windows.Forms.ColumnHeader clmExten;
		private System.Windows.Forms.ColumnHeader clmComment;
		private System.Windows.Forms.TabPage tpgプラグイン;
		private System.Windows.Forms.TabPage tpgログ;
		private System.Windows.Forms.RadioButton rdo起動終了_大きさ固定;
		private System.Windows.Forms.RadioButton rdo起動終了_大きさ前回;
		private System.Windows.Forms.RadioButton rdo起動終了_大きさ指定しない;
		private System.Windows.Forms.TextBox txt起動終了_高さ;
		private System.Windows.Forms.TextBox txt起動終了_幅;
		private System.Windows.Forms.CheckBox chk起動終了_空リスト保存;
		private System.Windows.Forms.CheckBox chk起動終了_保存確認;
		private System.Windows.Forms.CheckBox chk起動終了_文書保持;
		private System.Windows.Forms.RadioButton rdo文書_文書リスト形式_XML;
		private System.Windows.Forms.RadioButton rdo文書_文書リスト形式_一覧;
		private System.Windows.Forms.CheckBox chk文書_拡張設定_利用する;
		private System.Windows.Forms.CheckBox chk文書_文書選択状態;
		private System.Windows.Forms.TextBox txt文書_拡張子フィルタ;
		private System.Windows.Forms.CheckBox chk文書_印刷不可文書;
		private System.Windows.Forms.CheckBox chk文書_文書ダブルクリック;
		private System.Windows.Forms.CheckBox chk文書_同一ファイル登録;
		private System.Windows.Forms.CheckBox chk文書_確認メッセージ;
		private System.Windows.Forms.CheckBox chk文書_確認ダイアログ;
		private System.Windows.Forms.RadioButton rdo文書_リスト単位;
		private System.Windows.Forms.RadioButton rdo文書_文書単位;
		/// <summary>
		/// One row per extension: column 0 the extension, 1 the print command, 2 the edit command.
		/// 設定保存 rebuilds Link.PrintCmd and Link.EditCmd from these rows alone.
		/// </summary>
		private System.Windows.Forms.ListView lvw関連付け_リスト;
		private System.Windows.Forms.TextBox txtプラグイン_フォルダ;
		private System.Windows.Forms.Button btnプラグイン_参照;
		private System.Windows.Forms.Button btnプラグイン_Down;
		private System.Windows.Forms.Button btnプラグイン_Up;
		/// <summary>
		/// Row text is the key into m_slstPPI. Row order and check state become the positions and
		/// enabled flags that 設定保存 hands to PrintPluginMng.
		/// </summary>
		private System.Windows.Forms.ListView lvwプラグイン_リスト;
		private System.Windows.Forms.Button btn解凍_参照;
		private System.Windows.Forms.TextBox txt解凍_フォルダ;
		private System.Windows.Forms.CheckBox chk解凍_指定解凍;
		private System.Windows.Forms.CheckBox chk解凍_解凍先開く;
		private System.Windows.Forms.TextBox txt圧縮_圧縮フォルダ;
		private System.Windows.Forms.CheckBox chk圧縮_指定圧縮;
		private System.Windows.Forms.Button btn圧縮_圧縮参照;
		private System.Windows.Forms.CheckBox chk圧縮_圧縮先開く;
		private System.Windows.Forms.CheckBox chkログ_印刷ログ出力;
		private System.Windows.Forms.CheckBox chkログ_エラーログ出力;
		private System.Windows.Forms.CheckBox chkログ_バックアップ有無;
		private System.Windows.Forms.TextBox txtログ_サイズ;
		/// <summary>
		/// Read-only. init shows the full stored log path here, while the editable name and folder
		/// boxes below hold its two halves.
		/// </summary>
		private System.Windows.Forms.TextBox txtログ_現在のファイル名;
		private System.Windows.Forms.TextBox txtログ_ファイル名;
		private System.Windows.Forms.TextBox txtログ_出力フォルダ;
		/// <summary>
		/// Checked with Lib.chkNumberRange against 1 and 100 when focus leaves it, then parsed into
		/// Other.TabNum by 設定保存.
		/// </summary>
		private System.Windows.Forms.TextBox txtその他_最大タブ数;
		private System.Windows.Forms.CheckBox chkその他_タブ改行;
		private System.Windows.Forms.Button btnその他_Explorer参照;
		private System.Windows.Forms.TextBox txtその他_Explorerフォルダ;
		private System.Windows.Forms.CheckBox chkその他_Explorer_上記と同じ;
		private System.Windows.Forms.Button btnその他_ダイアログ参照;
		private System.Windows.Forms.TextBox txtその他_ダイアログフォルダ;
		private System.Windows.Forms.Button btnその他_送る開く_削除;
		private System.Windows.Forms.Button btnその他_送る開く_作成;
		private System.Windows.Forms.Button btnその他_送る印刷_削除;
		private System.Windows.Forms.Button btnその他_送る印刷_作成;
		private System.Windows.Forms.Button btnその他_デスクトップ開く_削除;
		private System.Windows.Forms.Button btnその他_デスクトップ開く_作成;
		private System.Windows.Forms.Button btnその他_デスクトップ印刷_削除;
		private System.Windows.Forms.Button btnその他_デスクトップ印刷_作成;
		private System.Windows.Forms.Button btnログ_出力フォルダ参照;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.CheckBox chk起動終了_保存形式;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.GroupBox groupBox16;
		private System.Windows.Forms.RadioButton rdo起動終了_位置_左上;
		private System.Windows.Forms.RadioButton rdo起動終了_位置_画面の中央;
		private System.Windows.Forms.RadioButton rdo起動終了_位置_指定しない;
		private System.Windows.Forms.Label lbl圧縮Comment;
		private System.Windows.Forms.Label lbl解凍Comment;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Button btn関連付け_削除;
		private System.Windows.Forms.Button btn関連付け_変更;
		private System.Windows.Forms.Button btn関連付け_追加;
		/// <summary>
		/// Read-only box that lvw関連付け_リスト_Click fills with the selected extension's print and edit
		/// commands.
		/// </summary>
		private System.Windows.Forms.TextBox txtCommand;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.Label label23;
        /// <summary>
        /// Checked against 60 and 1800 on Validating. A blank box is first set to "0" and is then
        /// refused.
        /// </summary>
        private System.Windows.Forms.TextBox txtその他_印刷タイムアウト;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.CheckBox chkログ_DEBUGログ出力;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label27;
        /// <summary>
        /// Checked against 0 and 300 on Validating, after a blank box has been set to "0".
        /// </summary>
        private System.Windows.Forms.TextBox txtその他_印刷間隔;
        private System.Windows.Forms.Label label26;
        /// <summary>
        /// Its DialogResult is OK, so a click would close the modal dialog unless
        /// EV_全体_Button_Click resets DialogResult after a failed save.
        /// </summary>
        private System.Windows.Forms.Button btn設定保存;

        /// <summary>
        /// コントロール配列
        /// </summary>
        private RadioButton[] rdo圧縮_圧縮形式;

		/// <summary>
		/// 設定変更部分
		/// </summary>
		private SettingsCtl m_setCtl;

        /// <summary>
        /// プラグイン一覧
        /// </summary>
        private SortedList m_slstPPI;

		/// <summary>
		/// The dialog reads and writes the SettingsCtl singleton directly, so every value it saves
		/// goes into the object the rest of the program shares.
		/// </summary>
		public frm環境設定()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// Order matters here: init creates the rdo圧縮_圧縮形式 array that setEvent loops over.
			// Running setEvent first would hit a null array. It would also run the handlers while
			// values load, and the size handler reads this.Owner, which is not yet set inside the
			// constructor.
			init();

			setEvent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal (disposing true) releases the designer container. The base
			// call runs in both cases.
			if( disposing ) {
				if (components != null)  {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm環境設定));
            this.pan環境設定 = new System.Windows.Forms.Panel();
            this.btn閉じる = new System.Windows.Forms.Button();
            this.btn設定保存 = new System.Windows.Forms.Button();
            this.pan設定 = new System.Windows.Forms.Panel();
            this.tcn設定 = new System.Windows.Forms.TabControl();
            this.tpg文書 = new System.Windows.Forms.TabPage();
            this.pan文書 = new System.Windows.Forms.Panel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.rdo文書_文書リスト形式_XML = new System.Windows.Forms.RadioButton();
            this.rdo文書_文書リスト形式_一覧 = new System.Windows.Forms.RadioButton();
            this.chk文書_拡張設定_利用する = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.grp文書扱い = new System.Windows.Forms.GroupBox();
            this.chk文書_文書選択状態 = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txt文書_拡張子フィルタ = new System.Windows.Forms.TextBox();
            this.chk文書_印刷不可文書 = new System.Windows.Forms.CheckBox();
            this.lbl拡張子フィルタ = new System.Windows.Forms.Label();
            this.lbl印刷不可文書 = new System.Windows.Forms.Label();
            this.chk文書_文書ダブルクリック = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.chk文書_同一ファイル登録 = new System.Windows.Forms.CheckBox();
            this.grp印刷オプション = new System.Windows.Forms.GroupBox();
            this.chk文書_確認メッセージ = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chk文書_確認ダイアログ = new System.Windows.Forms.CheckBox();
            this.lbl確認ダイアログ = new System.Windows.Forms.Label();
            this.rdo文書_リスト単位 = new System.Windows.Forms.RadioButton();
            this.rdo文書_文書単位 = new System.Windows.Forms.RadioButton();
            this.lbl印刷繰返し = new System.Windows.Forms.Label();
            this.tpg関連付け = new System.Windows.Forms.TabPage();
            this.pan関連付け = new System.Windows.Forms.Panel();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.btn関連付け_削除 = new System.Windows.Forms.Button();
            this.btn関連付け_変更 = new System.Windows.Forms.Button();
            this.btn関連付け_追加 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtCommand = new System.Windows.Forms.TextBox();
            this.lvw関連付け_リスト = new System.Windows.Forms.ListView();
            this.ch拡張子 = new System.Windows.Forms.ColumnHeader();
            this.ch印刷コマンド = new System.Windows.Forms.ColumnHeader();
            this.ch編集コマンド = new System.Windows.Forms.ColumnHeader();
            this.tpg圧縮 = new System.Windows.Forms.TabPage();
            this.pan圧縮 = new System.Windows.Forms.Panel();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.lbl圧縮Comment = new System.Windows.Forms.Label();
            this.grp圧縮形式 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.txt圧縮_圧縮フォルダ = new System.Windows.Forms.TextBox();
            this.chk圧縮_指定圧縮 = new System.Windows.Forms.CheckBox();
            this.btn圧縮_圧縮参照 = new System.Windows.Forms.Button();
            this.grp圧縮後動作 = new System.Windows.Forms.GroupBox();
            this.chk圧縮_圧縮先開く = new System.Windows.Forms.CheckBox();
            this.tpg解凍 = new System.Windows.Forms.TabPage();
            this.pan解凍 = new System.Windows.Forms.Panel();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.lbl解凍Comment = new System.Windows.Forms.Label();
            this.grp解凍フォルダ = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.btn解凍_参照 = new System.Windows.Forms.Button();
            this.txt解凍_フォルダ = new System.Windows.Forms.TextBox();
            this.chk解凍_指定解凍 = new System.Windows.Forms.CheckBox();
            this.grp解凍後動作 = new System.Windows.Forms.GroupBox();
            this.chk解凍_解凍先開く = new System.Windows.Forms.CheckBox();
            this.tpgプラグイン = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.btnプラグイン_Down = new System.Windows.Forms.Button();
            this.btnプラグイン_Up = new System.Windows.Forms.Button();
            this.lvwプラグイン_リスト = new System.Windows.Forms.ListView();
            this.clmName = new System.Windows.Forms.ColumnHeader();
            this.clmExten = new System.Windows.Forms.ColumnHeader();
            this.clmComment = new System.Windows.Forms.ColumnHeader();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.btnプラグイン_参照 = new System.Windows.Forms.Button();
            this.txtプラグイン_フォルダ = new System.Windows.Forms.TextBox();
            this.tpg起動終了 = new System.Windows.Forms.TabPage();
            this.pan起動終了 = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.grp起動時 = new System.Windows.Forms.GroupBox();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.rdo起動終了_位置_左上 = new System.Windows.Forms.RadioButton();
            this.rdo起動終了_位置_画面の中央 = new System.Windows.Forms.RadioButton();
            this.rdo起動終了_位置_指定しない = new System.Windows.Forms.RadioButton();
            this.grp起動時の大きさ = new System.Windows.Forms.GroupBox();
            this.txt起動終了_高さ = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txt起動終了_幅 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.rdo起動終了_大きさ固定 = new System.Windows.Forms.RadioButton();
            this.rdo起動終了_大きさ前回 = new System.Windows.Forms.RadioButton();
            this.rdo起動終了_大きさ指定しない = new System.Windows.Forms.RadioButton();
            this.grp終了時 = new System.Windows.Forms.GroupBox();
            this.chk起動終了_空リスト保存 = new System.Windows.Forms.CheckBox();
            this.chk起動終了_保存確認 = new System.Windows.Forms.CheckBox();
            this.chk起動終了_文書保持 = new System.Windows.Forms.CheckBox();
            this.lbl文書保持 = new System.Windows.Forms.Label();
            this.chk起動終了_保存形式 = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.tpgログ = new System.Windows.Forms.TabPage();
            this.panLog = new System.Windows.Forms.Panel();
            this.txtログ_現在のファイル名 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.btnログ_出力フォルダ参照 = new System.Windows.Forms.Button();
            this.txtログ_出力フォルダ = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtログ_ファイル名 = new System.Windows.Forms.TextBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.chkログ_バックアップ有無 = new System.Windows.Forms.CheckBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.txtログ_サイズ = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.chkログ_DEBUGログ出力 = new System.Windows.Forms.CheckBox();
            this.chkログ_エラーログ出力 = new System.Windows.Forms.CheckBox();
            this.label25 = new System.Windows.Forms.Label();
            this.chkログ_印刷ログ出力 = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.tpgその他 = new System.Windows.Forms.TabPage();
            this.panその他 = new System.Windows.Forms.Panel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtその他_印刷タイムアウト = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.grpタブ = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtその他_最大タブ数 = new System.Windows.Forms.TextBox();
            this.lbl最大タブ数 = new System.Windows.Forms.Label();
            this.chkその他_タブ改行 = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.grpExprolrer = new System.Windows.Forms.GroupBox();
            this.btnその他_Explorer参照 = new System.Windows.Forms.Button();
            this.txtその他_Explorerフォルダ = new System.Windows.Forms.TextBox();
            this.chkその他_Explorer_上記と同じ = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnその他_ダイアログ参照 = new System.Windows.Forms.Button();
            this.txtその他_ダイアログフォルダ = new System.Windows.Forms.TextBox();
            this.grpショートカット作成 = new System.Windows.Forms.GroupBox();
            this.grp送る_開く = new System.Windows.Forms.GroupBox();
            this.btnその他_送る開く_削除 = new System.Windows.Forms.Button();
            this.btnその他_送る開く_作成 = new System.Windows.Forms.Button();
            this.grp送る_印刷 = new System.Windows.Forms.GroupBox();
            this.btnその他_送る印刷_削除 = new System.Windows.Forms.Button();
            this.btnその他_送る印刷_作成 = new System.Windows.Forms.Button();
            this.grpデスクトップ_開く = new System.Windows.Forms.GroupBox();
            this.btnその他_デスクトップ開く_削除 = new System.Windows.Forms.Button();
            this.btnその他_デスクトップ開く_作成 = new System.Windows.Forms.Button();
            this.grpデスクトップ_印刷 = new System.Windows.Forms.GroupBox();
            this.btnその他_デスクトップ印刷_削除 = new System.Windows.Forms.Button();
            this.btnその他_デスクトップ印刷_作成 = new System.Windows.Forms.Button();
            this.label26 = new System.Windows.Forms.Label();
            this.txtその他_印刷間隔 = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.pan環境設定.SuspendLayout();
            this.pan設定.SuspendLayout();
            this.tcn設定.SuspendLayout();
            this.tpg文書.SuspendLayout();
            this.pan文書.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.grp文書扱い.SuspendLayout();
            this.grp印刷オプション.SuspendLayout();
            this.tpg関連付け.SuspendLayout();
            this.pan関連付け.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tpg圧縮.SuspendLayout();
            this.pan圧縮.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.grp圧縮後動作.SuspendLayout();
            this.tpg解凍.SuspendLayout();
            this.pan解凍.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.grp解凍フォルダ.SuspendLayout();
            this.grp解凍後動作.SuspendLayout();
            this.tpgプラグイン.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.tpg起動終了.SuspendLayout();
            this.pan起動終了.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.grp起動時.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.grp起動時の大きさ.SuspendLayout();
            this.grp終了時.SuspendLayout();
            this.tpgログ.SuspendLayout();
            this.panLog.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.tpgその他.SuspendLayout();
            this.panその他.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.grpタブ.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.grpExprolrer.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.grpショートカット作成.SuspendLayout();
            this.grp送る_開く.SuspendLayout();
            this.grp送る_印刷.SuspendLayout();
            this.grpデスクトップ_開く.SuspendLayout();
            this.grpデスクトップ_印刷.SuspendLayout();
            this.SuspendLayout();
            // 
            // pan環境設定
            // 
            this.pan環境設定.Controls.Add(this.btn閉じる);
            this.pan環境設定.Controls.Add(this.btn設定保存);
            this.pan環境設定.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pan環境設定.Location = new System.Drawing.Point(0, 416);
            this.pan環境設定.Name = "pan環境設定";
            this.pan環境設定.Size = new System.Drawing.Size(546, 48);
            this.pan環境設定.TabIndex = 2;
            // 
            // btn閉じる
            // 
            this.btn閉じる.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn閉じる.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn閉じる.Image = ((System.Drawing.Image)(resources.GetObject("btn閉じる.Image")));
            this.btn閉じる.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn閉じる.Location = new System.Drawing.Point(456, 8);
            this.btn閉じる.Name = "btn閉じる";
            this.btn閉じる.Size = new System.Drawing.Size(80, 32);
            this.btn閉じる.TabIndex = 1;
            this.btn閉じる.Text = "閉じる";
            this.btn閉じる.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btn設定保存
            // 
            this.btn設定保存.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn設定保存.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn設定保存.Image = ((System.Drawing.Image)(resources.GetObject("btn設定保存.Image")));
            this.btn設定保存.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn設定保存.Location = new System.Drawing.Point(376, 8);
            this.btn設定保存.Name = "btn設定保存";
            this.btn設定保存.Size = new System.Drawing.Size(80, 32);
            this.btn設定保存.TabIndex = 0;
            this.btn設定保存.Text = "設定保存";
            this.btn設定保存.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pan設定
            // 
            this.pan設定.Controls.Add(this.tcn設定);
            this.pan設定.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan設定.Location = new System.Drawing.Point(0, 0);
            this.pan設定.Name = "pan設定";
            this.pan設定.Size = new System.Drawing.Size(546, 416);
            this.pan設定.TabIndex = 1;
            // 
            // tcn設定
            // 
            this.tcn設定.Controls.Add(this.tpg文書);
            this.tcn設定.Controls.Add(this.tpg関連付け);
            this.tcn設定.Controls.Add(this.tpg圧縮);
            this.tcn設定.Controls.Add(this.tpg解凍);
            this.tcn設定.Controls.Add(this.tpgプラグイン);
            this.tcn設定.Controls.Add(this.tpg起動終了);
            this.tcn設定.Controls.Add(this.tpgログ);
            this.tcn設定.Controls.Add(this.tpgその他);
            this.tcn設定.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcn設定.Location = new System.Drawing.Point(0, 0);
            this.tcn設定.Multiline = true;
            this.tcn設定.Name = "tcn設定";
            this.tcn設定.SelectedIndex = 0;
            this.tcn設定.Size = new System.Drawing.Size(546, 416);
            this.tcn設定.TabIndex = 0;
            // 
            // tpg文書
            // 
            this.tpg文書.Controls.Add(this.pan文書);
            this.tpg文書.Location = new System.Drawing.Point(4, 21);
            this.tpg文書.Name = "tpg文書";
            this.tpg文書.Size = new System.Drawing.Size(538, 391);
            this.tpg文書.TabIndex = 7;
            this.tpg文書.Text = "文書印刷";
            this.tpg文書.Visible = false;
            // 
            // pan文書
            // 
            this.pan文書.Controls.Add(this.groupBox5);
            this.pan文書.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan文書.Location = new System.Drawing.Point(0, 0);
            this.pan文書.Name = "pan文書";
            this.pan文書.Size = new System.Drawing.Size(538, 391);
            this.pan文書.TabIndex = 0;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.groupBox15);
            this.groupBox5.Controls.Add(this.grp文書扱い);
            this.groupBox5.Controls.Add(this.grp印刷オプション);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Location = new System.Drawing.Point(0, 0);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(538, 391);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.rdo文書_文書リスト形式_XML);
            this.groupBox15.Controls.Add(this.rdo文書_文書リスト形式_一覧);
            this.groupBox15.Controls.Add(this.chk文書_拡張設定_利用する);
            this.groupBox15.Controls.Add(this.label17);
            this.groupBox15.Controls.Add(this.label18);
            this.groupBox15.Location = new System.Drawing.Point(8, 300);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(520, 72);
            this.groupBox15.TabIndex = 3;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "文書別設定";
            this.groupBox15.Visible = false;
            // 
            // rdo文書_文書リスト形式_XML
            // 
            this.rdo文書_文書リスト形式_XML.Checked = true;
            this.rdo文書_文書リスト形式_XML.Location = new System.Drawing.Point(272, 16);
            this.rdo文書_文書リスト形式_XML.Name = "rdo文書_文書リスト形式_XML";
            this.rdo文書_文書リスト形式_XML.Size = new System.Drawing.Size(232, 16);
            this.rdo文書_文書リスト形式_XML.TabIndex = 7;
            this.rdo文書_文書リスト形式_XML.TabStop = true;
            this.rdo文書_文書リスト形式_XML.Text = "XML形式（文書個別設定を保持できます）";
            // 
            // rdo文書_文書リスト形式_一覧
            // 
            this.rdo文書_文書リスト形式_一覧.Location = new System.Drawing.Point(160, 16);
            this.rdo文書_文書リスト形式_一覧.Name = "rdo文書_文書リスト形式_一覧";
            this.rdo文書_文書リスト形式_一覧.Size = new System.Drawing.Size(104, 16);
            this.rdo文書_文書リスト形式_一覧.TabIndex = 0;
            this.rdo文書_文書リスト形式_一覧.Text = "文書一覧形式";
            // 
            // chk文書_拡張設定_利用する
            // 
            this.chk文書_拡張設定_利用する.Location = new System.Drawing.Point(160, 40);
            this.chk文書_拡張設定_利用する.Name = "chk文書_拡張設定_利用する";
            this.chk文書_拡張設定_利用する.Size = new System.Drawing.Size(152, 16);
            this.chk文書_拡張設定_利用する.TabIndex = 1;
            this.chk文書_拡張設定_利用する.Text = "拡張設定を利用する。";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(16, 40);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(128, 16);
            this.label17.TabIndex = 5;
            this.label17.Text = "文書毎の拡張設定";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(16, 16);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(128, 16);
            this.label18.TabIndex = 5;
            this.label18.Text = "文書リストの形式";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grp文書扱い
            // 
            this.grp文書扱い.Controls.Add(this.chk文書_文書選択状態);
            this.grp文書扱い.Controls.Add(this.label6);
            this.grp文書扱い.Controls.Add(this.label3);
            this.grp文書扱い.Controls.Add(this.label1);
            this.grp文書扱い.Controls.Add(this.txt文書_拡張子フィルタ);
            this.grp文書扱い.Controls.Add(this.chk文書_印刷不可文書);
            this.grp文書扱い.Controls.Add(this.lbl拡張子フィルタ);
            this.grp文書扱い.Controls.Add(this.lbl印刷不可文書);
            this.grp文書扱い.Controls.Add(this.chk文書_文書ダブルクリック);
            this.grp文書扱い.Controls.Add(this.label16);
            this.grp文書扱い.Controls.Add(this.chk文書_同一ファイル登録);
            this.grp文書扱い.Location = new System.Drawing.Point(8, 20);
            this.grp文書扱い.Name = "grp文書扱い";
            this.grp文書扱い.Size = new System.Drawing.Size(520, 164);
            this.grp文書扱い.TabIndex = 1;
            this.grp文書扱い.TabStop = false;
            this.grp文書扱い.Text = "文書の扱い";
            // 
            // chk文書_文書選択状態
            // 
            this.chk文書_文書選択状態.Location = new System.Drawing.Point(160, 20);
            this.chk文書_文書選択状態.Name = "chk文書_文書選択状態";
            this.chk文書_文書選択状態.Size = new System.Drawing.Size(104, 16);
            this.chk文書_文書選択状態.TabIndex = 0;
            this.chk文書_文書選択状態.Text = "選択状態にする";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(136, 16);
            this.label6.TabIndex = 6;
            this.label6.Text = "文書登録時";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(136, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "文書ダブルクリック時の動作";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(160, 136);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(328, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "※ここで指定した拡張子のみ印刷対象とする。（doc,xls・・・）";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt文書_拡張子フィルタ
            // 
            this.txt文書_拡張子フィルタ.Location = new System.Drawing.Point(160, 116);
            this.txt文書_拡張子フィルタ.Name = "txt文書_拡張子フィルタ";
            this.txt文書_拡張子フィルタ.Size = new System.Drawing.Size(328, 19);
            this.txt文書_拡張子フィルタ.TabIndex = 4;
            // 
            // chk文書_印刷不可文書
            // 
            this.chk文書_印刷不可文書.Location = new System.Drawing.Point(160, 68);
            this.chk文書_印刷不可文書.Name = "chk文書_印刷不可文書";
            this.chk文書_印刷不可文書.Size = new System.Drawing.Size(152, 16);
            this.chk文書_印刷不可文書.TabIndex = 2;
            this.chk文書_印刷不可文書.Text = "警告メッセージを表示する";
            // 
            // lbl拡張子フィルタ
            // 
            this.lbl拡張子フィルタ.Location = new System.Drawing.Point(16, 120);
            this.lbl拡張子フィルタ.Name = "lbl拡張子フィルタ";
            this.lbl拡張子フィルタ.Size = new System.Drawing.Size(136, 16);
            this.lbl拡張子フィルタ.TabIndex = 1;
            this.lbl拡張子フィルタ.Text = "拡張子フィルタ";
            this.lbl拡張子フィルタ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl印刷不可文書
            // 
            this.lbl印刷不可文書.Location = new System.Drawing.Point(16, 68);
            this.lbl印刷不可文書.Name = "lbl印刷不可文書";
            this.lbl印刷不可文書.Size = new System.Drawing.Size(136, 16);
            this.lbl印刷不可文書.TabIndex = 0;
            this.lbl印刷不可文書.Text = "印刷不可文書の扱い";
            this.lbl印刷不可文書.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chk文書_文書ダブルクリック
            // 
            this.chk文書_文書ダブルクリック.Location = new System.Drawing.Point(160, 44);
            this.chk文書_文書ダブルクリック.Name = "chk文書_文書ダブルクリック";
            this.chk文書_文書ダブルクリック.Size = new System.Drawing.Size(348, 16);
            this.chk文書_文書ダブルクリック.TabIndex = 1;
            this.chk文書_文書ダブルクリック.Text = "印刷設定画面を表示する（チェックがない場合は文書を開く）";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(16, 92);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(136, 16);
            this.label16.TabIndex = 0;
            this.label16.Text = "同一文書をリストに登録";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chk文書_同一ファイル登録
            // 
            this.chk文書_同一ファイル登録.Location = new System.Drawing.Point(160, 92);
            this.chk文書_同一ファイル登録.Name = "chk文書_同一ファイル登録";
            this.chk文書_同一ファイル登録.Size = new System.Drawing.Size(152, 16);
            this.chk文書_同一ファイル登録.TabIndex = 3;
            this.chk文書_同一ファイル登録.Text = "登録する";
            // 
            // grp印刷オプション
            // 
            this.grp印刷オプション.Controls.Add(this.chk文書_確認メッセージ);
            this.grp印刷オプション.Controls.Add(this.label2);
            this.grp印刷オプション.Controls.Add(this.chk文書_確認ダイアログ);
            this.grp印刷オプション.Controls.Add(this.lbl確認ダイアログ);
            this.grp印刷オプション.Controls.Add(this.rdo文書_リスト単位);
            this.grp印刷オプション.Controls.Add(this.rdo文書_文書単位);
            this.grp印刷オプション.Controls.Add(this.lbl印刷繰返し);
            this.grp印刷オプション.Location = new System.Drawing.Point(8, 192);
            this.grp印刷オプション.Name = "grp印刷オプション";
            this.grp印刷オプション.Size = new System.Drawing.Size(520, 100);
            this.grp印刷オプション.TabIndex = 2;
            this.grp印刷オプション.TabStop = false;
            this.grp印刷オプション.Text = "印刷";
            // 
            // chk文書_確認メッセージ
            // 
            this.chk文書_確認メッセージ.Location = new System.Drawing.Point(164, 72);
            this.chk文書_確認メッセージ.Name = "chk文書_確認メッセージ";
            this.chk文書_確認メッセージ.Size = new System.Drawing.Size(96, 16);
            this.chk文書_確認メッセージ.TabIndex = 3;
            this.chk文書_確認メッセージ.Text = "表示する";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "印刷時の確認メッセージ";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chk文書_確認ダイアログ
            // 
            this.chk文書_確認ダイアログ.Location = new System.Drawing.Point(164, 48);
            this.chk文書_確認ダイアログ.Name = "chk文書_確認ダイアログ";
            this.chk文書_確認ダイアログ.Size = new System.Drawing.Size(96, 16);
            this.chk文書_確認ダイアログ.TabIndex = 2;
            this.chk文書_確認ダイアログ.Text = "表示する";
            // 
            // lbl確認ダイアログ
            // 
            this.lbl確認ダイアログ.Location = new System.Drawing.Point(16, 48);
            this.lbl確認ダイアログ.Name = "lbl確認ダイアログ";
            this.lbl確認ダイアログ.Size = new System.Drawing.Size(136, 16);
            this.lbl確認ダイアログ.TabIndex = 3;
            this.lbl確認ダイアログ.Text = "文書毎の確認ダイアログ";
            this.lbl確認ダイアログ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdo文書_リスト単位
            // 
            this.rdo文書_リスト単位.Checked = true;
            this.rdo文書_リスト単位.Location = new System.Drawing.Point(316, 24);
            this.rdo文書_リスト単位.Name = "rdo文書_リスト単位";
            this.rdo文書_リスト単位.Size = new System.Drawing.Size(136, 16);
            this.rdo文書_リスト単位.TabIndex = 1;
            this.rdo文書_リスト単位.TabStop = true;
            this.rdo文書_リスト単位.Text = "リスト単位で部数印刷";
            // 
            // rdo文書_文書単位
            // 
            this.rdo文書_文書単位.Location = new System.Drawing.Point(164, 24);
            this.rdo文書_文書単位.Name = "rdo文書_文書単位";
            this.rdo文書_文書単位.Size = new System.Drawing.Size(136, 16);
            this.rdo文書_文書単位.TabIndex = 0;
            this.rdo文書_文書単位.Text = "文書単位で部数印刷";
            // 
            // lbl印刷繰返し
            // 
            this.lbl印刷繰返し.Location = new System.Drawing.Point(16, 24);
            this.lbl印刷繰返し.Name = "lbl印刷繰返し";
            this.lbl印刷繰返し.Size = new System.Drawing.Size(136, 16);
            this.lbl印刷繰返し.TabIndex = 0;
            this.lbl印刷繰返し.Text = "複数部数印刷の繰返し";
            this.lbl印刷繰返し.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tpg関連付け
            // 
            this.tpg関連付け.Controls.Add(this.pan関連付け);
            this.tpg関連付け.Location = new System.Drawing.Point(4, 21);
            this.tpg関連付け.Name = "tpg関連付け";
            this.tpg関連付け.Size = new System.Drawing.Size(538, 391);
            this.tpg関連付け.TabIndex = 3;
            this.tpg関連付け.Text = "拡張子の関連付け";
            this.tpg関連付け.Visible = false;
            // 
            // pan関連付け
            // 
            this.pan関連付け.Controls.Add(this.groupBox10);
            this.pan関連付け.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan関連付け.Location = new System.Drawing.Point(0, 0);
            this.pan関連付け.Name = "pan関連付け";
            this.pan関連付け.Size = new System.Drawing.Size(538, 391);
            this.pan関連付け.TabIndex = 0;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.btn関連付け_削除);
            this.groupBox10.Controls.Add(this.btn関連付け_変更);
            this.groupBox10.Controls.Add(this.btn関連付け_追加);
            this.groupBox10.Controls.Add(this.panel1);
            this.groupBox10.Controls.Add(this.lvw関連付け_リスト);
            this.groupBox10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox10.Location = new System.Drawing.Point(0, 0);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(538, 391);
            this.groupBox10.TabIndex = 4;
            this.groupBox10.TabStop = false;
            // 
            // btn関連付け_削除
            // 
            this.btn関連付け_削除.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn関連付け_削除.Location = new System.Drawing.Point(496, 288);
            this.btn関連付け_削除.Name = "btn関連付け_削除";
            this.btn関連付け_削除.Size = new System.Drawing.Size(40, 31);
            this.btn関連付け_削除.TabIndex = 3;
            this.btn関連付け_削除.Text = "削除";
            // 
            // btn関連付け_変更
            // 
            this.btn関連付け_変更.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn関連付け_変更.Location = new System.Drawing.Point(456, 288);
            this.btn関連付け_変更.Name = "btn関連付け_変更";
            this.btn関連付け_変更.Size = new System.Drawing.Size(40, 31);
            this.btn関連付け_変更.TabIndex = 2;
            this.btn関連付け_変更.Text = "変更";
            // 
            // btn関連付け_追加
            // 
            this.btn関連付け_追加.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn関連付け_追加.Location = new System.Drawing.Point(416, 288);
            this.btn関連付け_追加.Name = "btn関連付け_追加";
            this.btn関連付け_追加.Size = new System.Drawing.Size(40, 31);
            this.btn関連付け_追加.TabIndex = 1;
            this.btn関連付け_追加.Text = "追加";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtCommand);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 320);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(532, 68);
            this.panel1.TabIndex = 3;
            // 
            // txtCommand
            // 
            this.txtCommand.Location = new System.Drawing.Point(0, 0);
            this.txtCommand.Multiline = true;
            this.txtCommand.Name = "txtCommand";
            this.txtCommand.ReadOnly = true;
            this.txtCommand.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCommand.Size = new System.Drawing.Size(532, 64);
            this.txtCommand.TabIndex = 0;
            this.txtCommand.TabStop = false;
            // 
            // lvw関連付け_リスト
            // 
            this.lvw関連付け_リスト.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ch拡張子,
            this.ch印刷コマンド,
            this.ch編集コマンド});
            this.lvw関連付け_リスト.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvw関連付け_リスト.FullRowSelect = true;
            this.lvw関連付け_リスト.HideSelection = false;
            this.lvw関連付け_リスト.Location = new System.Drawing.Point(3, 15);
            this.lvw関連付け_リスト.MultiSelect = false;
            this.lvw関連付け_リスト.Name = "lvw関連付け_リスト";
            this.lvw関連付け_リスト.Size = new System.Drawing.Size(532, 273);
            this.lvw関連付け_リスト.TabIndex = 0;
            this.lvw関連付け_リスト.UseCompatibleStateImageBehavior = false;
            this.lvw関連付け_リスト.View = System.Windows.Forms.View.Details;
            this.lvw関連付け_リスト.Click += new System.EventHandler(this.lvw関連付け_リスト_Click);
            // 
            // ch拡張子
            // 
            this.ch拡張子.Text = "拡張子";
            // 
            // ch印刷コマンド
            // 
            this.ch印刷コマンド.Text = "印刷コマンド";
            this.ch印刷コマンド.Width = 227;
            // 
            // ch編集コマンド
            // 
            this.ch編集コマンド.Text = "編集コマンド";
            this.ch編集コマンド.Width = 234;
            // 
            // tpg圧縮
            // 
            this.tpg圧縮.Controls.Add(this.pan圧縮);
            this.tpg圧縮.Location = new System.Drawing.Point(4, 21);
            this.tpg圧縮.Name = "tpg圧縮";
            this.tpg圧縮.Size = new System.Drawing.Size(538, 391);
            this.tpg圧縮.TabIndex = 5;
            this.tpg圧縮.Text = "圧縮";
            this.tpg圧縮.Visible = false;
            // 
            // pan圧縮
            // 
            this.pan圧縮.Controls.Add(this.groupBox9);
            this.pan圧縮.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan圧縮.Location = new System.Drawing.Point(0, 0);
            this.pan圧縮.Name = "pan圧縮";
            this.pan圧縮.Size = new System.Drawing.Size(538, 391);
            this.pan圧縮.TabIndex = 0;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.lbl圧縮Comment);
            this.groupBox9.Controls.Add(this.grp圧縮形式);
            this.groupBox9.Controls.Add(this.groupBox1);
            this.groupBox9.Controls.Add(this.grp圧縮後動作);
            this.groupBox9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox9.Location = new System.Drawing.Point(0, 0);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(538, 391);
            this.groupBox9.TabIndex = 9;
            this.groupBox9.TabStop = false;
            // 
            // lbl圧縮Comment
            // 
            this.lbl圧縮Comment.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl圧縮Comment.Location = new System.Drawing.Point(8, 268);
            this.lbl圧縮Comment.Name = "lbl圧縮Comment";
            this.lbl圧縮Comment.Size = new System.Drawing.Size(520, 120);
            this.lbl圧縮Comment.TabIndex = 9;
            this.lbl圧縮Comment.Text = "※コメント";
            // 
            // grp圧縮形式
            // 
            this.grp圧縮形式.Location = new System.Drawing.Point(8, 20);
            this.grp圧縮形式.Name = "grp圧縮形式";
            this.grp圧縮形式.Size = new System.Drawing.Size(520, 48);
            this.grp圧縮形式.TabIndex = 0;
            this.grp圧縮形式.TabStop = false;
            this.grp圧縮形式.Text = "圧縮形式";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.txt圧縮_圧縮フォルダ);
            this.groupBox1.Controls.Add(this.chk圧縮_指定圧縮);
            this.groupBox1.Controls.Add(this.btn圧縮_圧縮参照);
            this.groupBox1.Location = new System.Drawing.Point(8, 72);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(520, 88);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "フォルダの設定";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(8, 16);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(230, 12);
            this.label22.TabIndex = 4;
            this.label22.Text = "フォルダ選択ダイアログで初期選択されるフォルダ";
            // 
            // txt圧縮_圧縮フォルダ
            // 
            this.txt圧縮_圧縮フォルダ.Location = new System.Drawing.Point(8, 32);
            this.txt圧縮_圧縮フォルダ.MaxLength = 256;
            this.txt圧縮_圧縮フォルダ.Name = "txt圧縮_圧縮フォルダ";
            this.txt圧縮_圧縮フォルダ.Size = new System.Drawing.Size(480, 19);
            this.txt圧縮_圧縮フォルダ.TabIndex = 0;
            // 
            // chk圧縮_指定圧縮
            // 
            this.chk圧縮_指定圧縮.Location = new System.Drawing.Point(8, 56);
            this.chk圧縮_指定圧縮.Name = "chk圧縮_指定圧縮";
            this.chk圧縮_指定圧縮.Size = new System.Drawing.Size(152, 16);
            this.chk圧縮_指定圧縮.TabIndex = 2;
            this.chk圧縮_指定圧縮.Text = "上記フォルダ固定で圧縮する";
            // 
            // btn圧縮_圧縮参照
            // 
            this.btn圧縮_圧縮参照.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn圧縮_圧縮参照.Location = new System.Drawing.Point(488, 32);
            this.btn圧縮_圧縮参照.Name = "btn圧縮_圧縮参照";
            this.btn圧縮_圧縮参照.Size = new System.Drawing.Size(20, 22);
            this.btn圧縮_圧縮参照.TabIndex = 1;
            this.btn圧縮_圧縮参照.Text = "...";
            // 
            // grp圧縮後動作
            // 
            this.grp圧縮後動作.Controls.Add(this.chk圧縮_圧縮先開く);
            this.grp圧縮後動作.Location = new System.Drawing.Point(8, 168);
            this.grp圧縮後動作.Name = "grp圧縮後動作";
            this.grp圧縮後動作.Size = new System.Drawing.Size(520, 92);
            this.grp圧縮後動作.TabIndex = 2;
            this.grp圧縮後動作.TabStop = false;
            this.grp圧縮後動作.Text = "圧縮後の動作";
            // 
            // chk圧縮_圧縮先開く
            // 
            this.chk圧縮_圧縮先開く.Location = new System.Drawing.Point(8, 16);
            this.chk圧縮_圧縮先開く.Name = "chk圧縮_圧縮先開く";
            this.chk圧縮_圧縮先開く.Size = new System.Drawing.Size(128, 16);
            this.chk圧縮_圧縮先開く.TabIndex = 0;
            this.chk圧縮_圧縮先開く.Text = "圧縮先フォルダを開く";
            // 
            // tpg解凍
            // 
            this.tpg解凍.Controls.Add(this.pan解凍);
            this.tpg解凍.Location = new System.Drawing.Point(4, 21);
            this.tpg解凍.Name = "tpg解凍";
            this.tpg解凍.Size = new System.Drawing.Size(538, 391);
            this.tpg解凍.TabIndex = 4;
            this.tpg解凍.Text = "解凍";
            this.tpg解凍.Visible = false;
            // 
            // pan解凍
            // 
            this.pan解凍.Controls.Add(this.groupBox8);
            this.pan解凍.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan解凍.Location = new System.Drawing.Point(0, 0);
            this.pan解凍.Name = "pan解凍";
            this.pan解凍.Size = new System.Drawing.Size(538, 391);
            this.pan解凍.TabIndex = 0;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.lbl解凍Comment);
            this.groupBox8.Controls.Add(this.grp解凍フォルダ);
            this.groupBox8.Controls.Add(this.grp解凍後動作);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox8.Location = new System.Drawing.Point(0, 0);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(538, 391);
            this.groupBox8.TabIndex = 7;
            this.groupBox8.TabStop = false;
            // 
            // lbl解凍Comment
            // 
            this.lbl解凍Comment.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl解凍Comment.Location = new System.Drawing.Point(8, 268);
            this.lbl解凍Comment.Name = "lbl解凍Comment";
            this.lbl解凍Comment.Size = new System.Drawing.Size(520, 120);
            this.lbl解凍Comment.TabIndex = 10;
            this.lbl解凍Comment.Text = "※コメント";
            // 
            // grp解凍フォルダ
            // 
            this.grp解凍フォルダ.Controls.Add(this.label21);
            this.grp解凍フォルダ.Controls.Add(this.btn解凍_参照);
            this.grp解凍フォルダ.Controls.Add(this.txt解凍_フォルダ);
            this.grp解凍フォルダ.Controls.Add(this.chk解凍_指定解凍);
            this.grp解凍フォルダ.Location = new System.Drawing.Point(8, 20);
            this.grp解凍フォルダ.Name = "grp解凍フォルダ";
            this.grp解凍フォルダ.Size = new System.Drawing.Size(520, 88);
            this.grp解凍フォルダ.TabIndex = 5;
            this.grp解凍フォルダ.TabStop = false;
            this.grp解凍フォルダ.Text = "フォルダの設定";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(8, 16);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(230, 12);
            this.label21.TabIndex = 3;
            this.label21.Text = "フォルダ選択ダイアログで初期選択されるフォルダ";
            // 
            // btn解凍_参照
            // 
            this.btn解凍_参照.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn解凍_参照.Location = new System.Drawing.Point(488, 32);
            this.btn解凍_参照.Name = "btn解凍_参照";
            this.btn解凍_参照.Size = new System.Drawing.Size(20, 22);
            this.btn解凍_参照.TabIndex = 1;
            this.btn解凍_参照.Text = "...";
            // 
            // txt解凍_フォルダ
            // 
            this.txt解凍_フォルダ.Location = new System.Drawing.Point(8, 32);
            this.txt解凍_フォルダ.Name = "txt解凍_フォルダ";
            this.txt解凍_フォルダ.Size = new System.Drawing.Size(480, 19);
            this.txt解凍_フォルダ.TabIndex = 0;
            // 
            // chk解凍_指定解凍
            // 
            this.chk解凍_指定解凍.AutoSize = true;
            this.chk解凍_指定解凍.Location = new System.Drawing.Point(8, 56);
            this.chk解凍_指定解凍.Name = "chk解凍_指定解凍";
            this.chk解凍_指定解凍.Size = new System.Drawing.Size(160, 16);
            this.chk解凍_指定解凍.TabIndex = 2;
            this.chk解凍_指定解凍.Text = "上記フォルダ固定で解凍する";
            // 
            // grp解凍後動作
            // 
            this.grp解凍後動作.Controls.Add(this.chk解凍_解凍先開く);
            this.grp解凍後動作.Location = new System.Drawing.Point(8, 116);
            this.grp解凍後動作.Name = "grp解凍後動作";
            this.grp解凍後動作.Size = new System.Drawing.Size(520, 80);
            this.grp解凍後動作.TabIndex = 6;
            this.grp解凍後動作.TabStop = false;
            this.grp解凍後動作.Text = "解凍後の動作";
            // 
            // chk解凍_解凍先開く
            // 
            this.chk解凍_解凍先開く.Location = new System.Drawing.Point(8, 16);
            this.chk解凍_解凍先開く.Name = "chk解凍_解凍先開く";
            this.chk解凍_解凍先開く.Size = new System.Drawing.Size(128, 16);
            this.chk解凍_解凍先開く.TabIndex = 0;
            this.chk解凍_解凍先開く.Text = "解凍先フォルダを開く";
            // 
            // tpgプラグイン
            // 
            this.tpgプラグイン.Controls.Add(this.panel2);
            this.tpgプラグイン.Location = new System.Drawing.Point(4, 21);
            this.tpgプラグイン.Name = "tpgプラグイン";
            this.tpgプラグイン.Size = new System.Drawing.Size(538, 391);
            this.tpgプラグイン.TabIndex = 9;
            this.tpgプラグイン.Text = "印刷プラグイン";
            this.tpgプラグイン.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox11);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(538, 391);
            this.panel2.TabIndex = 0;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.btnプラグイン_Down);
            this.groupBox11.Controls.Add(this.btnプラグイン_Up);
            this.groupBox11.Controls.Add(this.lvwプラグイン_リスト);
            this.groupBox11.Controls.Add(this.groupBox12);
            this.groupBox11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox11.Location = new System.Drawing.Point(0, 0);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(538, 391);
            this.groupBox11.TabIndex = 0;
            this.groupBox11.TabStop = false;
            // 
            // btnプラグイン_Down
            // 
            this.btnプラグイン_Down.Enabled = false;
            this.btnプラグイン_Down.Location = new System.Drawing.Point(504, 112);
            this.btnプラグイン_Down.Name = "btnプラグイン_Down";
            this.btnプラグイン_Down.Size = new System.Drawing.Size(24, 20);
            this.btnプラグイン_Down.TabIndex = 3;
            this.btnプラグイン_Down.Text = "▼";
            this.btnプラグイン_Down.Visible = false;
            // 
            // btnプラグイン_Up
            // 
            this.btnプラグイン_Up.Enabled = false;
            this.btnプラグイン_Up.Location = new System.Drawing.Point(504, 92);
            this.btnプラグイン_Up.Name = "btnプラグイン_Up";
            this.btnプラグイン_Up.Size = new System.Drawing.Size(24, 20);
            this.btnプラグイン_Up.TabIndex = 2;
            this.btnプラグイン_Up.Text = "▲";
            this.btnプラグイン_Up.Visible = false;
            // 
            // lvwプラグイン_リスト
            // 
            this.lvwプラグイン_リスト.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmName,
            this.clmExten,
            this.clmComment});
            this.lvwプラグイン_リスト.FullRowSelect = true;
            this.lvwプラグイン_リスト.HideSelection = false;
            this.lvwプラグイン_リスト.Location = new System.Drawing.Point(8, 76);
            this.lvwプラグイン_リスト.MultiSelect = false;
            this.lvwプラグイン_リスト.Name = "lvwプラグイン_リスト";
            this.lvwプラグイン_リスト.Size = new System.Drawing.Size(496, 292);
            this.lvwプラグイン_リスト.TabIndex = 1;
            this.lvwプラグイン_リスト.UseCompatibleStateImageBehavior = false;
            this.lvwプラグイン_リスト.View = System.Windows.Forms.View.Details;
            // 
            // clmName
            // 
            this.clmName.Text = "プラグイン名";
            this.clmName.Width = 114;
            // 
            // clmExten
            // 
            this.clmExten.Text = "対応拡張子";
            this.clmExten.Width = 78;
            // 
            // clmComment
            // 
            this.clmComment.Text = "コメント";
            this.clmComment.Width = 289;
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.btnプラグイン_参照);
            this.groupBox12.Controls.Add(this.txtプラグイン_フォルダ);
            this.groupBox12.Location = new System.Drawing.Point(8, 20);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(520, 48);
            this.groupBox12.TabIndex = 0;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "プラグインが存在するフォルダ";
            // 
            // btnプラグイン_参照
            // 
            this.btnプラグイン_参照.Enabled = false;
            this.btnプラグイン_参照.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnプラグイン_参照.Location = new System.Drawing.Point(496, 16);
            this.btnプラグイン_参照.Name = "btnプラグイン_参照";
            this.btnプラグイン_参照.Size = new System.Drawing.Size(20, 22);
            this.btnプラグイン_参照.TabIndex = 1;
            this.btnプラグイン_参照.Text = "...";
            this.btnプラグイン_参照.Visible = false;
            // 
            // txtプラグイン_フォルダ
            // 
            this.txtプラグイン_フォルダ.Location = new System.Drawing.Point(0, 16);
            this.txtプラグイン_フォルダ.Multiline = true;
            this.txtプラグイン_フォルダ.Name = "txtプラグイン_フォルダ";
            this.txtプラグイン_フォルダ.ReadOnly = true;
            this.txtプラグイン_フォルダ.Size = new System.Drawing.Size(496, 32);
            this.txtプラグイン_フォルダ.TabIndex = 0;
            // 
            // tpg起動終了
            // 
            this.tpg起動終了.Controls.Add(this.pan起動終了);
            this.tpg起動終了.Location = new System.Drawing.Point(4, 21);
            this.tpg起動終了.Name = "tpg起動終了";
            this.tpg起動終了.Size = new System.Drawing.Size(538, 391);
            this.tpg起動終了.TabIndex = 6;
            this.tpg起動終了.Text = "起動・終了";
            // 
            // pan起動終了
            // 
            this.pan起動終了.Controls.Add(this.groupBox4);
            this.pan起動終了.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan起動終了.Location = new System.Drawing.Point(0, 0);
            this.pan起動終了.Name = "pan起動終了";
            this.pan起動終了.Size = new System.Drawing.Size(538, 391);
            this.pan起動終了.TabIndex = 0;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.grp起動時);
            this.groupBox4.Controls.Add(this.grp終了時);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Location = new System.Drawing.Point(0, 0);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(538, 391);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            // 
            // grp起動時
            // 
            this.grp起動時.Controls.Add(this.groupBox16);
            this.grp起動時.Controls.Add(this.grp起動時の大きさ);
            this.grp起動時.Location = new System.Drawing.Point(8, 20);
            this.grp起動時.Name = "grp起動時";
            this.grp起動時.Size = new System.Drawing.Size(520, 168);
            this.grp起動時.TabIndex = 0;
            this.grp起動時.TabStop = false;
            this.grp起動時.Text = "起動時";
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.rdo起動終了_位置_左上);
            this.groupBox16.Controls.Add(this.rdo起動終了_位置_画面の中央);
            this.groupBox16.Controls.Add(this.rdo起動終了_位置_指定しない);
            this.groupBox16.Location = new System.Drawing.Point(256, 20);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(260, 140);
            this.groupBox16.TabIndex = 1;
            this.groupBox16.TabStop = false;
            this.groupBox16.Text = "起動時の位置";
            // 
            // rdo起動終了_位置_左上
            // 
            this.rdo起動終了_位置_左上.Location = new System.Drawing.Point(16, 56);
            this.rdo起動終了_位置_左上.Name = "rdo起動終了_位置_左上";
            this.rdo起動終了_位置_左上.Size = new System.Drawing.Size(48, 16);
            this.rdo起動終了_位置_左上.TabIndex = 2;
            this.rdo起動終了_位置_左上.Text = "左上";
            // 
            // rdo起動終了_位置_画面の中央
            // 
            this.rdo起動終了_位置_画面の中央.Location = new System.Drawing.Point(16, 40);
            this.rdo起動終了_位置_画面の中央.Name = "rdo起動終了_位置_画面の中央";
            this.rdo起動終了_位置_画面の中央.Size = new System.Drawing.Size(88, 16);
            this.rdo起動終了_位置_画面の中央.TabIndex = 1;
            this.rdo起動終了_位置_画面の中央.Text = "画面の中央";
            // 
            // rdo起動終了_位置_指定しない
            // 
            this.rdo起動終了_位置_指定しない.Location = new System.Drawing.Point(16, 24);
            this.rdo起動終了_位置_指定しない.Name = "rdo起動終了_位置_指定しない";
            this.rdo起動終了_位置_指定しない.Size = new System.Drawing.Size(80, 16);
            this.rdo起動終了_位置_指定しない.TabIndex = 0;
            this.rdo起動終了_位置_指定しない.Text = "指定しない";
            // 
            // grp起動時の大きさ
            // 
            this.grp起動時の大きさ.Controls.Add(this.txt起動終了_高さ);
            this.grp起動時の大きさ.Controls.Add(this.label5);
            this.grp起動時の大きさ.Controls.Add(this.txt起動終了_幅);
            this.grp起動時の大きさ.Controls.Add(this.label4);
            this.grp起動時の大きさ.Controls.Add(this.rdo起動終了_大きさ固定);
            this.grp起動時の大きさ.Controls.Add(this.rdo起動終了_大きさ前回);
            this.grp起動時の大きさ.Controls.Add(this.rdo起動終了_大きさ指定しない);
            this.grp起動時の大きさ.Location = new System.Drawing.Point(8, 20);
            this.grp起動時の大きさ.Name = "grp起動時の大きさ";
            this.grp起動時の大きさ.Size = new System.Drawing.Size(244, 140);
            this.grp起動時の大きさ.TabIndex = 0;
            this.grp起動時の大きさ.TabStop = false;
            this.grp起動時の大きさ.Text = "起動時の大きさ";
            // 
            // txt起動終了_高さ
            // 
            this.txt起動終了_高さ.Enabled = false;
            this.txt起動終了_高さ.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt起動終了_高さ.Location = new System.Drawing.Point(144, 80);
            this.txt起動終了_高さ.Name = "txt起動終了_高さ";
            this.txt起動終了_高さ.Size = new System.Drawing.Size(48, 19);
            this.txt起動終了_高さ.TabIndex = 4;
            this.txt起動終了_高さ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(112, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 19);
            this.label5.TabIndex = 5;
            this.label5.Text = "高さ";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt起動終了_幅
            // 
            this.txt起動終了_幅.Enabled = false;
            this.txt起動終了_幅.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt起動終了_幅.Location = new System.Drawing.Point(56, 80);
            this.txt起動終了_幅.Name = "txt起動終了_幅";
            this.txt起動終了_幅.Size = new System.Drawing.Size(48, 19);
            this.txt起動終了_幅.TabIndex = 3;
            this.txt起動終了_幅.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(32, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 19);
            this.label4.TabIndex = 3;
            this.label4.Text = "幅";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdo起動終了_大きさ固定
            // 
            this.rdo起動終了_大きさ固定.Location = new System.Drawing.Point(16, 56);
            this.rdo起動終了_大きさ固定.Name = "rdo起動終了_大きさ固定";
            this.rdo起動終了_大きさ固定.Size = new System.Drawing.Size(48, 16);
            this.rdo起動終了_大きさ固定.TabIndex = 2;
            this.rdo起動終了_大きさ固定.Text = "固定";
            // 
            // rdo起動終了_大きさ前回
            // 
            this.rdo起動終了_大きさ前回.Location = new System.Drawing.Point(16, 40);
            this.rdo起動終了_大きさ前回.Name = "rdo起動終了_大きさ前回";
            this.rdo起動終了_大きさ前回.Size = new System.Drawing.Size(88, 16);
            this.rdo起動終了_大きさ前回.TabIndex = 1;
            this.rdo起動終了_大きさ前回.Text = "前回の大きさ";
            // 
            // rdo起動終了_大きさ指定しない
            // 
            this.rdo起動終了_大きさ指定しない.Location = new System.Drawing.Point(16, 24);
            this.rdo起動終了_大きさ指定しない.Name = "rdo起動終了_大きさ指定しない";
            this.rdo起動終了_大きさ指定しない.Size = new System.Drawing.Size(80, 16);
            this.rdo起動終了_大きさ指定しない.TabIndex = 0;
            this.rdo起動終了_大きさ指定しない.Text = "指定しない";
            // 
            // grp終了時
            // 
            this.grp終了時.Controls.Add(this.chk起動終了_空リスト保存);
            this.grp終了時.Controls.Add(this.chk起動終了_保存確認);
            this.grp終了時.Controls.Add(this.chk起動終了_文書保持);
            this.grp終了時.Controls.Add(this.lbl文書保持);
            this.grp終了時.Controls.Add(this.chk起動終了_保存形式);
            this.grp終了時.Controls.Add(this.label20);
            this.grp終了時.Location = new System.Drawing.Point(4, 200);
            this.grp終了時.Name = "grp終了時";
            this.grp終了時.Size = new System.Drawing.Size(524, 180);
            this.grp終了時.TabIndex = 1;
            this.grp終了時.TabStop = false;
            this.grp終了時.Text = "終了時";
            // 
            // chk起動終了_空リスト保存
            // 
            this.chk起動終了_空リスト保存.Location = new System.Drawing.Point(132, 52);
            this.chk起動終了_空リスト保存.Name = "chk起動終了_空リスト保存";
            this.chk起動終了_空リスト保存.Size = new System.Drawing.Size(128, 16);
            this.chk起動終了_空リスト保存.TabIndex = 2;
            this.chk起動終了_空リスト保存.Text = "空のリストを保存する";
            // 
            // chk起動終了_保存確認
            // 
            this.chk起動終了_保存確認.Location = new System.Drawing.Point(132, 36);
            this.chk起動終了_保存確認.Name = "chk起動終了_保存確認";
            this.chk起動終了_保存確認.Size = new System.Drawing.Size(112, 16);
            this.chk起動終了_保存確認.TabIndex = 1;
            this.chk起動終了_保存確認.Text = "保存の確認を行う";
            // 
            // chk起動終了_文書保持
            // 
            this.chk起動終了_文書保持.Checked = true;
            this.chk起動終了_文書保持.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk起動終了_文書保持.Location = new System.Drawing.Point(116, 20);
            this.chk起動終了_文書保持.Name = "chk起動終了_文書保持";
            this.chk起動終了_文書保持.Size = new System.Drawing.Size(120, 16);
            this.chk起動終了_文書保持.TabIndex = 0;
            this.chk起動終了_文書保持.Text = "終了時状態を保持";
            // 
            // lbl文書保持
            // 
            this.lbl文書保持.Location = new System.Drawing.Point(8, 20);
            this.lbl文書保持.Name = "lbl文書保持";
            this.lbl文書保持.Size = new System.Drawing.Size(100, 16);
            this.lbl文書保持.TabIndex = 1;
            this.lbl文書保持.Text = "文書リストの保存";
            this.lbl文書保持.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chk起動終了_保存形式
            // 
            this.chk起動終了_保存形式.Checked = true;
            this.chk起動終了_保存形式.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk起動終了_保存形式.Location = new System.Drawing.Point(116, 88);
            this.chk起動終了_保存形式.Name = "chk起動終了_保存形式";
            this.chk起動終了_保存形式.Size = new System.Drawing.Size(148, 16);
            this.chk起動終了_保存形式.TabIndex = 3;
            this.chk起動終了_保存形式.Text = "開いた形式のまま保存";
            this.chk起動終了_保存形式.Visible = false;
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(8, 72);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(124, 16);
            this.label20.TabIndex = 1;
            this.label20.Text = "文書リストの保存形式";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label20.Visible = false;
            // 
            // tpgログ
            // 
            this.tpgログ.Controls.Add(this.panLog);
            this.tpgログ.Location = new System.Drawing.Point(4, 21);
            this.tpgログ.Name = "tpgログ";
            this.tpgログ.Size = new System.Drawing.Size(538, 391);
            this.tpgログ.TabIndex = 10;
            this.tpgログ.Text = "ログ";
            this.tpgログ.Visible = false;
            // 
            // panLog
            // 
            this.panLog.Controls.Add(this.txtログ_現在のファイル名);
            this.panLog.Controls.Add(this.label7);
            this.panLog.Controls.Add(this.groupBox7);
            this.panLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panLog.Location = new System.Drawing.Point(0, 0);
            this.panLog.Name = "panLog";
            this.panLog.Size = new System.Drawing.Size(538, 391);
            this.panLog.TabIndex = 0;
            // 
            // txtログ_現在のファイル名
            // 
            this.txtログ_現在のファイル名.Location = new System.Drawing.Point(102, 4);
            this.txtログ_現在のファイル名.Multiline = true;
            this.txtログ_現在のファイル名.Name = "txtログ_現在のファイル名";
            this.txtログ_現在のファイル名.ReadOnly = true;
            this.txtログ_現在のファイル名.Size = new System.Drawing.Size(422, 36);
            this.txtログ_現在のファイル名.TabIndex = 0;
            this.txtログ_現在のファイル名.TabStop = false;
            this.txtログ_現在のファイル名.Text = "textBox1";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(4, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(92, 16);
            this.label7.TabIndex = 0;
            this.label7.Text = "現在のログファイル";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.groupBox14);
            this.groupBox7.Controls.Add(this.groupBox13);
            this.groupBox7.Location = new System.Drawing.Point(4, 44);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(526, 190);
            this.groupBox7.TabIndex = 1;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "ログ出力設定";
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.btnログ_出力フォルダ参照);
            this.groupBox14.Controls.Add(this.txtログ_出力フォルダ);
            this.groupBox14.Controls.Add(this.label12);
            this.groupBox14.Controls.Add(this.label11);
            this.groupBox14.Controls.Add(this.txtログ_ファイル名);
            this.groupBox14.Location = new System.Drawing.Point(8, 104);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(510, 78);
            this.groupBox14.TabIndex = 1;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "出力先";
            // 
            // btnログ_出力フォルダ参照
            // 
            this.btnログ_出力フォルダ参照.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnログ_出力フォルダ参照.Location = new System.Drawing.Point(482, 48);
            this.btnログ_出力フォルダ参照.Name = "btnログ_出力フォルダ参照";
            this.btnログ_出力フォルダ参照.Size = new System.Drawing.Size(20, 22);
            this.btnログ_出力フォルダ参照.TabIndex = 4;
            this.btnログ_出力フォルダ参照.Text = "...";
            // 
            // txtログ_出力フォルダ
            // 
            this.txtログ_出力フォルダ.Location = new System.Drawing.Point(92, 50);
            this.txtログ_出力フォルダ.Name = "txtログ_出力フォルダ";
            this.txtログ_出力フォルダ.Size = new System.Drawing.Size(388, 19);
            this.txtログ_出力フォルダ.TabIndex = 3;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 50);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(68, 16);
            this.label12.TabIndex = 2;
            this.label12.Text = "出力フォルダ";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(10, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(56, 16);
            this.label11.TabIndex = 0;
            this.label11.Text = "ファイル名";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtログ_ファイル名
            // 
            this.txtログ_ファイル名.Location = new System.Drawing.Point(93, 22);
            this.txtログ_ファイル名.Name = "txtログ_ファイル名";
            this.txtログ_ファイル名.Size = new System.Drawing.Size(387, 19);
            this.txtログ_ファイル名.TabIndex = 1;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.chkログ_バックアップ有無);
            this.groupBox13.Controls.Add(this.label15);
            this.groupBox13.Controls.Add(this.label14);
            this.groupBox13.Controls.Add(this.txtログ_サイズ);
            this.groupBox13.Controls.Add(this.label13);
            this.groupBox13.Controls.Add(this.chkログ_DEBUGログ出力);
            this.groupBox13.Controls.Add(this.chkログ_エラーログ出力);
            this.groupBox13.Controls.Add(this.label25);
            this.groupBox13.Controls.Add(this.chkログ_印刷ログ出力);
            this.groupBox13.Controls.Add(this.label10);
            this.groupBox13.Controls.Add(this.label9);
            this.groupBox13.Controls.Add(this.label19);
            this.groupBox13.Location = new System.Drawing.Point(8, 22);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(510, 76);
            this.groupBox13.TabIndex = 0;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "出力するログの設定";
            // 
            // chkログ_バックアップ有無
            // 
            this.chkログ_バックアップ有無.Location = new System.Drawing.Point(272, 48);
            this.chkログ_バックアップ有無.Name = "chkログ_バックアップ有無";
            this.chkログ_バックアップ有無.Size = new System.Drawing.Size(44, 18);
            this.chkログ_バックアップ有無.TabIndex = 8;
            this.chkログ_バックアップ有無.Text = "する";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(208, 48);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(60, 16);
            this.label15.TabIndex = 7;
            this.label15.Text = "バックアップ";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(164, 48);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(30, 16);
            this.label14.TabIndex = 6;
            this.label14.Text = "[KB]";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtログ_サイズ
            // 
            this.txtログ_サイズ.Location = new System.Drawing.Point(94, 46);
            this.txtログ_サイズ.Name = "txtログ_サイズ";
            this.txtログ_サイズ.Size = new System.Drawing.Size(68, 19);
            this.txtログ_サイズ.TabIndex = 5;
            this.txtログ_サイズ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(8, 48);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(82, 16);
            this.label13.TabIndex = 4;
            this.label13.Text = "最大ログサイズ";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkログ_DEBUGログ出力
            // 
            this.chkログ_DEBUGログ出力.Location = new System.Drawing.Point(426, 24);
            this.chkログ_DEBUGログ出力.Name = "chkログ_DEBUGログ出力";
            this.chkログ_DEBUGログ出力.Size = new System.Drawing.Size(68, 18);
            this.chkログ_DEBUGログ出力.TabIndex = 3;
            this.chkログ_DEBUGログ出力.Text = "出力する";
            // 
            // chkログ_エラーログ出力
            // 
            this.chkログ_エラーログ出力.Location = new System.Drawing.Point(248, 24);
            this.chkログ_エラーログ出力.Name = "chkログ_エラーログ出力";
            this.chkログ_エラーログ出力.Size = new System.Drawing.Size(68, 18);
            this.chkログ_エラーログ出力.TabIndex = 3;
            this.chkログ_エラーログ出力.Text = "出力する";
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(345, 24);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(75, 16);
            this.label25.TabIndex = 2;
            this.label25.Text = "DEBUGログ";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkログ_印刷ログ出力
            // 
            this.chkログ_印刷ログ出力.Location = new System.Drawing.Point(96, 24);
            this.chkログ_印刷ログ出力.Name = "chkログ_印刷ログ出力";
            this.chkログ_印刷ログ出力.Size = new System.Drawing.Size(68, 18);
            this.chkログ_印刷ログ出力.TabIndex = 1;
            this.chkログ_印刷ログ出力.Text = "出力する";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(184, 24);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(52, 16);
            this.label10.TabIndex = 2;
            this.label10.Text = "エラーログ";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(82, 16);
            this.label9.TabIndex = 0;
            this.label9.Text = "印刷ログ";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(320, 48);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(174, 16);
            this.label19.TabIndex = 9;
            this.label19.Text = "(サイズオーバー時の旧ログ）";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tpgその他
            // 
            this.tpgその他.Controls.Add(this.panその他);
            this.tpgその他.Location = new System.Drawing.Point(4, 21);
            this.tpgその他.Name = "tpgその他";
            this.tpgその他.Size = new System.Drawing.Size(538, 391);
            this.tpgその他.TabIndex = 8;
            this.tpgその他.Text = "その他";
            this.tpgその他.Visible = false;
            // 
            // panその他
            // 
            this.panその他.Controls.Add(this.groupBox6);
            this.panその他.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panその他.Location = new System.Drawing.Point(0, 0);
            this.panその他.Name = "panその他";
            this.panその他.Size = new System.Drawing.Size(538, 391);
            this.panその他.TabIndex = 0;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.groupBox17);
            this.groupBox6.Controls.Add(this.grpタブ);
            this.groupBox6.Controls.Add(this.groupBox2);
            this.groupBox6.Controls.Add(this.grpショートカット作成);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox6.Location = new System.Drawing.Point(0, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(538, 391);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.label27);
            this.groupBox17.Controls.Add(this.label23);
            this.groupBox17.Controls.Add(this.txtその他_印刷間隔);
            this.groupBox17.Controls.Add(this.txtその他_印刷タイムアウト);
            this.groupBox17.Controls.Add(this.label26);
            this.groupBox17.Controls.Add(this.label24);
            this.groupBox17.Location = new System.Drawing.Point(8, 196);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(520, 83);
            this.groupBox17.TabIndex = 2;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "印刷タイムアウト";
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(152, 20);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(356, 20);
            this.label23.TabIndex = 2;
            this.label23.Text = "秒　※次の文書の印刷を始めるまでの時間を指定できます。";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtその他_印刷タイムアウト
            // 
            this.txtその他_印刷タイムアウト.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtその他_印刷タイムアウト.Location = new System.Drawing.Point(100, 41);
            this.txtその他_印刷タイムアウト.Name = "txtその他_印刷タイムアウト";
            this.txtその他_印刷タイムアウト.Size = new System.Drawing.Size(48, 19);
            this.txtその他_印刷タイムアウト.TabIndex = 0;
            this.txtその他_印刷タイムアウト.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(12, 20);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(84, 20);
            this.label24.TabIndex = 0;
            this.label24.Text = "印刷間隔";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpタブ
            // 
            this.grpタブ.Controls.Add(this.label8);
            this.grpタブ.Controls.Add(this.txtその他_最大タブ数);
            this.grpタブ.Controls.Add(this.lbl最大タブ数);
            this.grpタブ.Controls.Add(this.chkその他_タブ改行);
            this.grpタブ.Location = new System.Drawing.Point(8, 20);
            this.grpタブ.Name = "grpタブ";
            this.grpタブ.Size = new System.Drawing.Size(520, 48);
            this.grpタブ.TabIndex = 0;
            this.grpタブ.TabStop = false;
            this.grpタブ.Text = "タブの設定";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(132, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(52, 20);
            this.label8.TabIndex = 2;
            this.label8.Text = "(1～100)";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtその他_最大タブ数
            // 
            this.txtその他_最大タブ数.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtその他_最大タブ数.Location = new System.Drawing.Point(80, 20);
            this.txtその他_最大タブ数.Name = "txtその他_最大タブ数";
            this.txtその他_最大タブ数.Size = new System.Drawing.Size(48, 19);
            this.txtその他_最大タブ数.TabIndex = 1;
            this.txtその他_最大タブ数.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbl最大タブ数
            // 
            this.lbl最大タブ数.Location = new System.Drawing.Point(12, 20);
            this.lbl最大タブ数.Name = "lbl最大タブ数";
            this.lbl最大タブ数.Size = new System.Drawing.Size(64, 20);
            this.lbl最大タブ数.TabIndex = 0;
            this.lbl最大タブ数.Text = "最大タブ数";
            this.lbl最大タブ数.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkその他_タブ改行
            // 
            this.chkその他_タブ改行.Location = new System.Drawing.Point(284, 20);
            this.chkその他_タブ改行.Name = "chkその他_タブ改行";
            this.chkその他_タブ改行.Size = new System.Drawing.Size(80, 20);
            this.chkその他_タブ改行.TabIndex = 3;
            this.chkその他_タブ改行.Text = "タブの改行";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.grpExprolrer);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Location = new System.Drawing.Point(8, 72);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(520, 124);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "フォルダ";
            // 
            // grpExprolrer
            // 
            this.grpExprolrer.Controls.Add(this.btnその他_Explorer参照);
            this.grpExprolrer.Controls.Add(this.txtその他_Explorerフォルダ);
            this.grpExprolrer.Controls.Add(this.chkその他_Explorer_上記と同じ);
            this.grpExprolrer.Location = new System.Drawing.Point(8, 68);
            this.grpExprolrer.Name = "grpExprolrer";
            this.grpExprolrer.Size = new System.Drawing.Size(504, 48);
            this.grpExprolrer.TabIndex = 1;
            this.grpExprolrer.TabStop = false;
            this.grpExprolrer.Text = "Explorerを開く時の初期表示フォルダ";
            // 
            // btnその他_Explorer参照
            // 
            this.btnその他_Explorer参照.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnその他_Explorer参照.Location = new System.Drawing.Point(476, 20);
            this.btnその他_Explorer参照.Name = "btnその他_Explorer参照";
            this.btnその他_Explorer参照.Size = new System.Drawing.Size(20, 22);
            this.btnその他_Explorer参照.TabIndex = 2;
            this.btnその他_Explorer参照.Text = "...";
            // 
            // txtその他_Explorerフォルダ
            // 
            this.txtその他_Explorerフォルダ.Location = new System.Drawing.Point(88, 20);
            this.txtその他_Explorerフォルダ.Name = "txtその他_Explorerフォルダ";
            this.txtその他_Explorerフォルダ.Size = new System.Drawing.Size(384, 19);
            this.txtその他_Explorerフォルダ.TabIndex = 1;
            // 
            // chkその他_Explorer_上記と同じ
            // 
            this.chkその他_Explorer_上記と同じ.Location = new System.Drawing.Point(4, 20);
            this.chkその他_Explorer_上記と同じ.Name = "chkその他_Explorer_上記と同じ";
            this.chkその他_Explorer_上記と同じ.Size = new System.Drawing.Size(80, 20);
            this.chkその他_Explorer_上記と同じ.TabIndex = 0;
            this.chkその他_Explorer_上記と同じ.Text = "上記と同じ";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnその他_ダイアログ参照);
            this.groupBox3.Controls.Add(this.txtその他_ダイアログフォルダ);
            this.groupBox3.Location = new System.Drawing.Point(8, 16);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(504, 48);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "ダイアログ表示時の初期表示フォルダ";
            // 
            // btnその他_ダイアログ参照
            // 
            this.btnその他_ダイアログ参照.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnその他_ダイアログ参照.Location = new System.Drawing.Point(476, 20);
            this.btnその他_ダイアログ参照.Name = "btnその他_ダイアログ参照";
            this.btnその他_ダイアログ参照.Size = new System.Drawing.Size(20, 22);
            this.btnその他_ダイアログ参照.TabIndex = 1;
            this.btnその他_ダイアログ参照.Text = "...";
            // 
            // txtその他_ダイアログフォルダ
            // 
            this.txtその他_ダイアログフォルダ.Location = new System.Drawing.Point(8, 20);
            this.txtその他_ダイアログフォルダ.Name = "txtその他_ダイアログフォルダ";
            this.txtその他_ダイアログフォルダ.Size = new System.Drawing.Size(464, 19);
            this.txtその他_ダイアログフォルダ.TabIndex = 0;
            // 
            // grpショートカット作成
            // 
            this.grpショートカット作成.Controls.Add(this.grp送る_開く);
            this.grpショートカット作成.Controls.Add(this.grp送る_印刷);
            this.grpショートカット作成.Controls.Add(this.grpデスクトップ_開く);
            this.grpショートカット作成.Controls.Add(this.grpデスクトップ_印刷);
            this.grpショートカット作成.Location = new System.Drawing.Point(8, 308);
            this.grpショートカット作成.Name = "grpショートカット作成";
            this.grpショートカット作成.Size = new System.Drawing.Size(520, 76);
            this.grpショートカット作成.TabIndex = 3;
            this.grpショートカット作成.TabStop = false;
            this.grpショートカット作成.Text = "ショートカットの作成";
            // 
            // grp送る_開く
            // 
            this.grp送る_開く.Controls.Add(this.btnその他_送る開く_削除);
            this.grp送る_開く.Controls.Add(this.btnその他_送る開く_作成);
            this.grp送る_開く.Location = new System.Drawing.Point(392, 20);
            this.grp送る_開く.Name = "grp送る_開く";
            this.grp送る_開く.Size = new System.Drawing.Size(120, 48);
            this.grp送る_開く.TabIndex = 3;
            this.grp送る_開く.TabStop = false;
            this.grp送る_開く.Text = "送る(開く用)";
            // 
            // btnその他_送る開く_削除
            // 
            this.btnその他_送る開く_削除.Location = new System.Drawing.Point(72, 16);
            this.btnその他_送る開く_削除.Name = "btnその他_送る開く_削除";
            this.btnその他_送る開く_削除.Size = new System.Drawing.Size(40, 23);
            this.btnその他_送る開く_削除.TabIndex = 1;
            this.btnその他_送る開く_削除.Text = "削除";
            // 
            // btnその他_送る開く_作成
            // 
            this.btnその他_送る開く_作成.Location = new System.Drawing.Point(8, 16);
            this.btnその他_送る開く_作成.Name = "btnその他_送る開く_作成";
            this.btnその他_送る開く_作成.Size = new System.Drawing.Size(40, 23);
            this.btnその他_送る開く_作成.TabIndex = 0;
            this.btnその他_送る開く_作成.Text = "作成";
            // 
            // grp送る_印刷
            // 
            this.grp送る_印刷.Controls.Add(this.btnその他_送る印刷_削除);
            this.grp送る_印刷.Controls.Add(this.btnその他_送る印刷_作成);
            this.grp送る_印刷.Location = new System.Drawing.Point(264, 20);
            this.grp送る_印刷.Name = "grp送る_印刷";
            this.grp送る_印刷.Size = new System.Drawing.Size(120, 48);
            this.grp送る_印刷.TabIndex = 2;
            this.grp送る_印刷.TabStop = false;
            this.grp送る_印刷.Text = "送る(印刷用)";
            // 
            // btnその他_送る印刷_削除
            // 
            this.btnその他_送る印刷_削除.Location = new System.Drawing.Point(72, 16);
            this.btnその他_送る印刷_削除.Name = "btnその他_送る印刷_削除";
            this.btnその他_送る印刷_削除.Size = new System.Drawing.Size(40, 23);
            this.btnその他_送る印刷_削除.TabIndex = 1;
            this.btnその他_送る印刷_削除.Text = "削除";
            // 
            // btnその他_送る印刷_作成
            // 
            this.btnその他_送る印刷_作成.Location = new System.Drawing.Point(8, 16);
            this.btnその他_送る印刷_作成.Name = "btnその他_送る印刷_作成";
            this.btnその他_送る印刷_作成.Size = new System.Drawing.Size(40, 23);
            this.btnその他_送る印刷_作成.TabIndex = 0;
            this.btnその他_送る印刷_作成.Text = "作成";
            // 
            // grpデスクトップ_開く
            // 
            this.grpデスクトップ_開く.Controls.Add(this.btnその他_デスクトップ開く_削除);
            this.grpデスクトップ_開く.Controls.Add(this.btnその他_デスクトップ開く_作成);
            this.grpデスクトップ_開く.Location = new System.Drawing.Point(136, 20);
            this.grpデスクトップ_開く.Name = "grpデスクトップ_開く";
            this.grpデスクトップ_開く.Size = new System.Drawing.Size(120, 48);
            this.grpデスクトップ_開く.TabIndex = 1;
            this.grpデスクトップ_開く.TabStop = false;
            this.grpデスクトップ_開く.Text = "デスクトップ(開く用)";
            // 
            // btnその他_デスクトップ開く_削除
            // 
            this.btnその他_デスクトップ開く_削除.Location = new System.Drawing.Point(72, 16);
            this.btnその他_デスクトップ開く_削除.Name = "btnその他_デスクトップ開く_削除";
            this.btnその他_デスクトップ開く_削除.Size = new System.Drawing.Size(40, 23);
            this.btnその他_デスクトップ開く_削除.TabIndex = 1;
            this.btnその他_デスクトップ開く_削除.Text = "削除";
            // 
            // btnその他_デスクトップ開く_作成
            // 
            this.btnその他_デスクトップ開く_作成.Location = new System.Drawing.Point(8, 16);
            this.btnその他_デスクトップ開く_作成.Name = "btnその他_デスクトップ開く_作成";
            this.btnその他_デスクトップ開く_作成.Size = new System.Drawing.Size(40, 23);
            this.btnその他_デスクトップ開く_作成.TabIndex = 0;
            this.btnその他_デスクトップ開く_作成.Text = "作成";
            // 
            // grpデスクトップ_印刷
            // 
            this.grpデスクトップ_印刷.Controls.Add(this.btnその他_デスクトップ印刷_削除);
            this.grpデスクトップ_印刷.Controls.Add(this.btnその他_デスクトップ印刷_作成);
            this.grpデスクトップ_印刷.Location = new System.Drawing.Point(8, 20);
            this.grpデスクトップ_印刷.Name = "grpデスクトップ_印刷";
            this.grpデスクトップ_印刷.Size = new System.Drawing.Size(120, 48);
            this.grpデスクトップ_印刷.TabIndex = 0;
            this.grpデスクトップ_印刷.TabStop = false;
            this.grpデスクトップ_印刷.Text = "デスクトップ(印刷用)";
            // 
            // btnその他_デスクトップ印刷_削除
            // 
            this.btnその他_デスクトップ印刷_削除.Location = new System.Drawing.Point(72, 16);
            this.btnその他_デスクトップ印刷_削除.Name = "btnその他_デスクトップ印刷_削除";
            this.btnその他_デスクトップ印刷_削除.Size = new System.Drawing.Size(40, 23);
            this.btnその他_デスクトップ印刷_削除.TabIndex = 1;
            this.btnその他_デスクトップ印刷_削除.Text = "削除";
            // 
            // btnその他_デスクトップ印刷_作成
            // 
            this.btnその他_デスクトップ印刷_作成.Location = new System.Drawing.Point(8, 16);
            this.btnその他_デスクトップ印刷_作成.Name = "btnその他_デスクトップ印刷_作成";
            this.btnその他_デスクトップ印刷_作成.Size = new System.Drawing.Size(40, 23);
            this.btnその他_デスクトップ印刷_作成.TabIndex = 0;
            this.btnその他_デスクトップ印刷_作成.Text = "作成";
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(12, 40);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(84, 20);
            this.label26.TabIndex = 0;
            this.label26.Text = "タイムアウト時間";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtその他_印刷間隔
            // 
            this.txtその他_印刷間隔.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtその他_印刷間隔.Location = new System.Drawing.Point(100, 21);
            this.txtその他_印刷間隔.Name = "txtその他_印刷間隔";
            this.txtその他_印刷間隔.Size = new System.Drawing.Size(48, 19);
            this.txtその他_印刷間隔.TabIndex = 0;
            this.txtその他_印刷間隔.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(152, 40);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(356, 20);
            this.label27.TabIndex = 2;
            this.label27.Text = "秒（60秒以上） ";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frm環境設定
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(546, 464);
            this.Controls.Add(this.pan設定);
            this.Controls.Add(this.pan環境設定);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm環境設定";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "環境設定";
            this.pan環境設定.ResumeLayout(false);
            this.pan設定.ResumeLayout(false);
            this.tcn設定.ResumeLayout(false);
            this.tpg文書.ResumeLayout(false);
            this.pan文書.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox15.ResumeLayout(false);
            this.grp文書扱い.ResumeLayout(false);
            this.grp文書扱い.PerformLayout();
            this.grp印刷オプション.ResumeLayout(false);
            this.tpg関連付け.ResumeLayout(false);
            this.pan関連付け.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tpg圧縮.ResumeLayout(false);
            this.pan圧縮.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grp圧縮後動作.ResumeLayout(false);
            this.tpg解凍.ResumeLayout(false);
            this.pan解凍.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.grp解凍フォルダ.ResumeLayout(false);
            this.grp解凍フォルダ.PerformLayout();
            this.grp解凍後動作.ResumeLayout(false);
            this.tpgプラグイン.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.tpg起動終了.ResumeLayout(false);
            this.pan起動終了.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.grp起動時.ResumeLayout(false);
            this.groupBox16.ResumeLayout(false);
            this.grp起動時の大きさ.ResumeLayout(false);
            this.grp起動時の大きさ.PerformLayout();
            this.grp終了時.ResumeLayout(false);
            this.tpgログ.ResumeLayout(false);
            this.panLog.ResumeLayout(false);
            this.panLog.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.tpgその他.ResumeLayout(false);
            this.panその他.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            this.grpタブ.ResumeLayout(false);
            this.grpタブ.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.grpExprolrer.ResumeLayout(false);
            this.grpExprolrer.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.grpショートカット作成.ResumeLayout(false);
            this.grp送る_開く.ResumeLayout(false);
            this.grp送る_印刷.ResumeLayout(false);
            this.grpデスクトップ_開く.ResumeLayout(false);
            this.grpデスクトップ_印刷.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Attaches the handlers by tab. One handler serves several controls of a tab and tells
		/// them apart by comparing sender with the fields. The foreach needs the array that init
		/// builds, which is empty when no compress DLL is known, so the loop then adds nothing.
		/// </summary>
		private void setEvent() {
            btn閉じる.Click += new EventHandler(EV_全体_Button_Click);
            btn設定保存.Click += new EventHandler(EV_全体_Button_Click);
			txt起動終了_高さ.KeyPress += new KeyPressEventHandler(EV_起動終了_TxtBox_KeyPress);
			txt起動終了_高さ.Validating += new CancelEventHandler(EV_起動終了_TxtBox_Validating);
			txt起動終了_幅.KeyPress += new KeyPressEventHandler(EV_起動終了_TxtBox_KeyPress);
			txt起動終了_幅.Validating += new CancelEventHandler(EV_起動終了_TxtBox_Validating);
			rdo起動終了_大きさ固定.CheckedChanged += new EventHandler(EV_起動終了_RdoBtn_CheckedChanged);
			rdo起動終了_大きさ前回.CheckedChanged += new EventHandler(EV_起動終了_RdoBtn_CheckedChanged);
			rdo起動終了_大きさ指定しない.CheckedChanged += new EventHandler(EV_起動終了_RdoBtn_CheckedChanged);
			chk起動終了_空リスト保存.CheckedChanged += new EventHandler(EV_起動終了_ChkBox_CheckedChanged);
			chk起動終了_保存確認.CheckedChanged += new EventHandler(EV_起動終了_ChkBox_CheckedChanged);
			chk起動終了_文書保持.CheckedChanged += new EventHandler(EV_起動終了_ChkBox_CheckedChanged);
			rdo文書_文書リスト形式_XML.CheckedChanged += new EventHandler(EV_文書_RdoBtn_CheckedChanged);
			rdo文書_文書リスト形式_一覧.CheckedChanged += new EventHandler(EV_文書_RdoBtn_CheckedChanged);
			chk文書_拡張設定_利用する.CheckedChanged += new EventHandler(EV_文書_ChkBox_CheckedChanged);
			chk文書_文書選択状態.CheckedChanged += new EventHandler(EV_文書_ChkBox_CheckedChanged);
			chk文書_印刷不可文書.CheckedChanged += new EventHandler(EV_文書_ChkBox_CheckedChanged);
			chk文書_文書ダブルクリック.CheckedChanged += new EventHandler(EV_文書_ChkBox_CheckedChanged);
			chk文書_同一ファイル登録.CheckedChanged += new EventHandler(EV_文書_ChkBox_CheckedChanged);
			chk文書_確認メッセージ.CheckedChanged += new EventHandler(EV_文書_ChkBox_CheckedChanged);
			chk文書_確認ダイアログ.CheckedChanged += new EventHandler(EV_文書_ChkBox_CheckedChanged);
			rdo文書_文書単位.CheckedChanged += new EventHandler(EV_文書_RdoBtn_CheckedChanged);
			btnその他_Explorer参照.Click += new EventHandler(EV_その他_Button_Click);
			btnその他_ダイアログ参照.Click += new EventHandler(EV_その他_Button_Click);
			btnその他_送る開く_削除.Click += new EventHandler(EV_その他_Button_Click);
			btnその他_送る開く_作成.Click += new EventHandler(EV_その他_Button_Click);
			btnその他_送る印刷_削除.Click += new EventHandler(EV_その他_Button_Click);
			btnその他_送る印刷_作成.Click += new EventHandler(EV_その他_Button_Click);
			btnその他_デスクトップ開く_削除.Click += new EventHandler(EV_その他_Button_Click);
			btnその他_デスクトップ開く_作成.Click += new EventHandler(EV_その他_Button_Click);
			btnその他_デスクトップ印刷_削除.Click += new EventHandler(EV_その他_Button_Click);
			btnその他_デスクトップ印刷_作成.Click += new EventHandler(EV_その他_Button_Click);
			txtその他_最大タブ数.KeyPress += new KeyPressEventHandler(EV_その他_TxtBox_KeyPress);
			txtその他_最大タブ数.Validating += new CancelEventHandler(EV_その他_TxtBox_Validating);
            txtその他_印刷タイムアウト.KeyPress += new KeyPressEventHandler(EV_その他_TxtBox_KeyPress);
            txtその他_印刷タイムアウト.Validating += new CancelEventHandler(EV_その他_TxtBox_Validating);
            txtその他_印刷間隔.KeyPress += new KeyPressEventHandler(EV_その他_TxtBox_KeyPress);
            txtその他_印刷間隔.Validating += new CancelEventHandler(EV_その他_TxtBox_Validating);
			chkその他_タブ改行.CheckedChanged += new EventHandler(EV_その他_ChkBox_CheckedChanged);
			txtその他_Explorerフォルダ.Validating += new CancelEventHandler(EV_その他_TxtBox_Validating);
			chkその他_Explorer_上記と同じ.CheckedChanged += new EventHandler(EV_その他_ChkBox_CheckedChanged);
			txtその他_ダイアログフォルダ.Validating += new CancelEventHandler(EV_その他_TxtBox_Validating);
			btn解凍_参照.Click += new EventHandler(EV_解凍_Button_Click);
			chk解凍_指定解凍.CheckedChanged += new EventHandler(EV_解凍_ChkBox_CheckedChanged);
			btn圧縮_圧縮参照.Click += new EventHandler(EV_圧縮_Button_Click);
			chk圧縮_指定圧縮.CheckedChanged += new EventHandler(EV_圧縮_ChkBox_CheckedChanged);
			chk圧縮_圧縮先開く.Click += new EventHandler(EV_圧縮_ChkBox_CheckedChanged);
			foreach (RadioButton rdo in rdo圧縮_圧縮形式) {
				rdo.CheckedChanged += new EventHandler(EV_圧縮_RdoBtn_CheckedChanged);
			}
			btn関連付け_削除.Click += new EventHandler(EV_関連付け_Button_Click);
			btn関連付け_変更.Click += new EventHandler(EV_関連付け_Button_Click);
			btn関連付け_追加.Click += new EventHandler(EV_関連付け_Button_Click);
			// Double-click and the Enter key both open the edit dialog for the selected row. The
			// Delete key removes the row with no confirmation, unlike btn関連付け_削除.
			lvw関連付け_リスト.DoubleClick += new EventHandler(this.lvw関連付け_リスト_DoubleClick);
			lvw関連付け_リスト.KeyUp += new KeyEventHandler(this.lvw関連付け_リスト_KeyUp);
			lvw関連付け_リスト.ColumnClick += new ColumnClickEventHandler(this.lvw関連付け_リスト_ColumnClick);
			btnプラグイン_Down.Click += new EventHandler(EV_プラグイン_Button_Click);
			btnプラグイン_Up.Click += new EventHandler(EV_プラグイン_Button_Click);
			btnプラグイン_参照.Click += new EventHandler(EV_プラグイン_Button_Click);
			lvwプラグイン_リスト.DoubleClick += new EventHandler(this.lvwプラグイン_リスト_DoubleClick);
			txtプラグイン_フォルダ.KeyPress += new KeyPressEventHandler(EV_プラグイン_TxtBox_KeyPress);
			txtプラグイン_フォルダ.Validating += new CancelEventHandler(EV_プラグイン_TxtBox_Validating);
			btnログ_出力フォルダ参照.Click += new EventHandler(EV_ログ_Button_Click);
			txtログ_出力フォルダ.KeyPress += new KeyPressEventHandler(EV_ログ_TxtBox_KeyPress);
			txtログ_ファイル名.KeyPress += new KeyPressEventHandler(EV_ログ_TxtBox_KeyPress);
			txtログ_サイズ.KeyPress += new KeyPressEventHandler(EV_ログ_TxtBox_KeyPress);
		}

		/// <summary>
		/// 全体のButtonClickイベント
		/// </summary>
		private void EV_全体_Button_Click(object sender, EventArgs e) {
			// Only the close and save buttons are wired here, so the cast to Button holds for
			// every sender.
			Button btn = (Button)sender;
			if (btn.Equals(btn設定保存)) {
				// 設定保存 returns false only when f_入力チェック rejects an input, and in that case nothing
				// has been written to SettingsCtl yet.
				if (設定保存()) {  
					this.Close();
				} else {
					// Button.OnClick has already copied OK into the form's DialogResult before
					// this handler runs. Setting None cancels the close, so the user can correct
					// the field whose tab f_入力チェック selected.
					this.DialogResult = DialogResult.None;
				}
			} else if (btn.Equals(btn閉じる)) {
				this.Close();
			}
		}

		/// <summary>
		/// 起動・終了のButtonClickイベント
		/// </summary>
		private void EV_起動終了_Button_Click(object sender, EventArgs e) {
		}

		/// <summary>
		/// 起動・終了のCheckedChangedイベント
		/// </summary>
		private void EV_起動終了_ChkBox_CheckedChanged(object sender, EventArgs e) {
			CheckBox chk = (CheckBox)sender;
			// 保存確認 and 空リスト保存 only apply while the list is kept, so their Enabled state follows
			// 文書保持. Their Checked values are left alone, and 設定保存 writes false for both when 文書保持
			// is off.
			if (chk.Equals(chk起動終了_文書保持)) {
                chk起動終了_保存確認.Enabled = chk.Checked;
                chk起動終了_空リスト保存.Enabled = chk.Checked;
			}
		}

		/// <summary>
		/// 起動・終了のCheckedChangedイベント
		/// </summary>
		private void EV_起動終了_RdoBtn_CheckedChanged(object sender, EventArgs e) {
			RadioButton rdo = (RadioButton)sender;
			if (rdo.Equals(rdo起動終了_大きさ指定しない)
				|| rdo.Equals(rdo起動終了_大きさ前回)
				|| rdo.Equals(rdo起動終了_大きさ固定)) {
				// The handler runs for each size radio whose state changes. Fixed is in effect
				// exactly when neither of the other two is checked.
				if (!rdo起動終了_大きさ指定しない.Checked && !rdo起動終了_大きさ前回.Checked) {
					// 大きさ固定が選択
					m_setCtl.StartUpEnd.StartUpSize = AllPrint.Setting.StartUpEnd.Size.Fixed;
					// StartUpSize = Fixed was written to the shared SettingsCtl just above, before
					// any save. The other two choices reach the settings only through 設定保存.
					txt起動終了_幅.Enabled = true;				// 起動時の大きさ[幅]
					txt起動終了_高さ.Enabled = true;				// 起動時の大きさ[高さ]
					// Choosing Fixed prefills both boxes with the owner window's current size,
					// replacing any typed value. This needs the dialog to have been shown with an
					// Owner.
					txt起動終了_幅.Text = this.Owner.Width.ToString();		// 起動時の大きさ[幅]
					txt起動終了_高さ.Text = this.Owner.Height.ToString();	// 起動時の大きさ[高さ]
				} else {
					// それ以外
					txt起動終了_幅.Enabled = false;			// 起動時の大きさ[幅]
					txt起動終了_高さ.Enabled = false;			// 起動時の大きさ[高さ]
				}
			}
		}

		/// <summary>
		/// 起動・終了のKeyPressイベント
		/// </summary>
		private void EV_起動終了_TxtBox_KeyPress(object sender, KeyPressEventArgs e) {
			if (sender.Equals(txt起動終了_幅)
				|| sender.Equals(txt起動終了_高さ)) {
				// Keys other than digits and backspace (Lib.IsNumberChar) are swallowed before they reach the box.
				if (Lib.IsNumberChar(e.KeyChar) == false) {
                    e.Handled = true;
				}
			}
		}

		/// <summary>
		/// 起動・終了のValidatingイベント
		/// </summary>
		private void EV_起動終了_TxtBox_Validating(object sender, CancelEventArgs e) {
			// An emptied size box is set to "0" so that later int.Parse calls see a number.
			// f_入力チェック requires both values above 1. Example: clearing the width gives "0", and
			// saving then shows the 不正 message.
			if (sender.Equals(txt起動終了_高さ)) {
				// 起動時の大きさ[高さ]
				if (txt起動終了_高さ.Text.Length == 0) {
					txt起動終了_高さ.Text = "0";
				}
			} else if (sender.Equals(txt起動終了_幅)) {
				// 起動時の大きさ[幅]
				if (txt起動終了_幅.Text.Length == 0) {
					txt起動終了_幅.Text = "0";
				}
			}
		}

		/// <summary>
		/// 文書印刷のButtonClickイベント
		/// </summary>
		private void EV_文書_Button_Click(object sender, EventArgs e) {
		}

		/// <summary>
		/// 文書印刷のCheckedChangedイベント
		/// </summary>
		private void EV_文書_ChkBox_CheckedChanged(object sender, EventArgs e) {
			// Wired to every 文書 checkbox in setEvent, but takes no action. These boxes reach
			// SettingsCtl only through 設定保存.
			CheckBox chk = (CheckBox)sender;
		}

		/// <summary>
		/// 文書印刷のCheckedChangedイベント
		/// </summary>
		private void EV_文書_RdoBtn_CheckedChanged(object sender, EventArgs e) {
			// Wired to the 文書 list-format and copies radios, with no action. Their state is read
			// only at save.
			RadioButton rdo = (RadioButton)sender;
		}

		/// <summary>
		/// 文書印刷のKeyPressイベント
		/// </summary>
		private void EV_文書_TxtBox_KeyPress(object sender, KeyPressEventArgs e) {
			TextBox txt = (TextBox)sender;
		}

		/// <summary>
		/// 文書印刷のValidatingイベント
		/// </summary>
		private void EV_文書_TxtBox_Validating(object sender, CancelEventArgs e) {
			TextBox txt = (TextBox)sender;
		}

		/// <summary>
		/// その他のButtonClickイベント
		/// </summary>
		private void EV_その他_Button_Click(object sender, EventArgs e) {
			// Each 作成 button creates a shortcut to ComObj's m_AppFileName in the desktop or SendTo
			// folder. The print variant passes the "/p" argument to the application and the open
			// variant passes none. Each 削除 button deletes the file its paired 作成 button writes.
			string Desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
			string SendTo = System.Environment.GetFolderPath(System.Environment.SpecialFolder.SendTo);
            string lnkfile_PrintFile = "\\AllPrint3(印刷用).lnk";
            string lnkfile_OpenFile = "AllPrint3.lnk";
			string appfile = ComObj.getInstance().m_AppFileName;
			Button btn = (Button)sender;
			if (btn.Equals(btnその他_デスクトップ印刷_作成)) {
				Lib.CreateShortCut(appfile, Desktop + "\\" + lnkfile_PrintFile, "/p");
			} else if (btn.Equals(btnその他_デスクトップ印刷_削除)) {
                // File.Delete does not throw when the file is absent, so deleting a shortcut that
                // was never created does nothing.
                File.Delete(Desktop + "\\" + lnkfile_PrintFile);
			} else if (btn.Equals(btnその他_デスクトップ開く_作成)) {
				Lib.CreateShortCut(appfile, Desktop + "\\" + lnkfile_OpenFile, "");
			} else if (btn.Equals(btnその他_デスクトップ開く_削除)) {
				File.Delete(Desktop + "\\" + lnkfile_OpenFile);
			} else if (btn.Equals(btnその他_送る印刷_作成)) {
				Lib.CreateShortCut(appfile, SendTo + "\\" + lnkfile_PrintFile, "/p");
			} else if (btn.Equals(btnその他_送る印刷_削除)) {
				File.Delete(SendTo + "\\" + lnkfile_PrintFile);
			} else if (btn.Equals(btnその他_送る開く_作成)) {
				Lib.CreateShortCut(appfile, SendTo + "\\" + lnkfile_OpenFile, "");
			} else if (btn.Equals(btnその他_送る開く_削除)) {
				File.Delete(SendTo + "\\" + lnkfile_OpenFile);
			} else if (btn.Equals(btnその他_ダイアログ参照)) {
				string str = Lib.OpenFolderDialog(this, txtその他_ダイアログフォルダ.Text);
				// Lib.OpenFolderDialog's empty result is taken as no choice and leaves the box
				// unchanged.
				if (!str.Equals("")) {
					txtその他_ダイアログフォルダ.Text = str;
					// While 上記と同じ is on, a folder picked for dialogs is copied to the Explorer box
					// so the two stay equal.
					if (chkその他_Explorer_上記と同じ.Checked == true) {
						txtその他_Explorerフォルダ.Text = str;
					}
				}
			} else if (btn.Equals(btnその他_Explorer参照)) {
				string str = Lib.OpenFolderDialog(this, txtその他_Explorerフォルダ.Text);
				if (!str.Equals("")) {
                    txtその他_Explorerフォルダ.Text = str;
				}
			}
		}

		/// <summary>
		/// その他のCheckedChangedイベント
		/// </summary>
		private void EV_その他_ChkBox_CheckedChanged(object sender, EventArgs e) {
			CheckBox chk = (CheckBox)sender;
			// 上記と同じ locks the Explorer folder to the dialog folder. The Explorer box and its
			// browse button are disabled, and the dialog folder is copied across when the box is
			// ticked. Unticking leaves the copied text in place for editing.
			if (chk.Equals(chkその他_Explorer_上記と同じ)) {
				txtその他_Explorerフォルダ.Enabled = !chk.Checked;
				btnその他_Explorer参照.Enabled = !chk.Checked;
				if (chk.Checked) {
					txtその他_Explorerフォルダ.Text = txtその他_ダイアログフォルダ.Text;
				}
			}
		}

		/// <summary>
		/// その他のCheckedChangedイベント
		/// </summary>
		private void EV_その他_RdoBtn_CheckedChanged(object sender, EventArgs e) {
			RadioButton rdo = (RadioButton)sender;
		}

		/// <summary>
		/// その他のKeyPressイベント
		/// </summary>
		private void EV_その他_TxtBox_KeyPress(object sender, KeyPressEventArgs e) {
			// The three numeric boxes keep only keystrokes that Lib.IsNumberChar accepts. The
			// range rules are applied later, in the Validating handler.
			if (sender.Equals(txtその他_最大タブ数 )
                || sender.Equals(txtその他_印刷タイムアウト)
                || sender.Equals(txtその他_印刷間隔)) {
				if (Lib.IsNumberChar(e.KeyChar) == false) {
                    e.Handled = true;
				}
			}
		}

		/// <summary>
		/// その他のValidatingイベント
		/// </summary>
		private void EV_その他_TxtBox_Validating(object sender, CancelEventArgs e) {
			// Each numeric box is set to "0" when blank, then parsed and range-checked. Setting
			// Cancel keeps focus in the box until the value passes. int.Parse throws for text that
			// is not a plain int, such as more digits than an int holds. Example: a blank tab
			// count becomes 0 and gets the 1～100 warning.
			if (sender.Equals(txtその他_最大タブ数)) {
				if (txtその他_最大タブ数.Text.Trim().Length == 0) {
                    txtその他_最大タブ数.Text = "0";
				}
				int tabNum = int.Parse(txtその他_最大タブ数.Text);
				if (Lib.chkNumberRange(tabNum, 1, 100) == false) {
                    Msg.getInstance().Warning(this, "タブ数は1～100の範囲で入力してください。");
					e.Cancel = true;
					return;
				}
            } else if (sender.Equals(txtその他_印刷タイムアウト)) {
                if (txtその他_印刷タイムアウト.Text.Trim().Length == 0) {
                    txtその他_印刷タイムアウト.Text = "0";
                }
                int time = int.Parse(txtその他_印刷タイムアウト.Text);
                // Example: 30 is refused with the 60～1800 warning, while 600 passes.
                if (Lib.chkNumberRange(time, 60, 1800) == false) {
                    Msg.getInstance().Warning(this, "タイムアウト時間は60～1800の範囲で入力してください。");
                    e.Cancel = true;
                    return;
                }
            } else if (sender.Equals(txtその他_印刷間隔)) {
                if (txtその他_印刷間隔.Text.Trim().Length == 0) {
                    txtその他_印刷間隔.Text = "0";
                }
                int time = int.Parse(txtその他_印刷間隔.Text);
                // Example: 400 is refused with the 0～300 warning, while 100 passes.
                if (Lib.chkNumberRange(time, 0, 300) == false) {
                    Msg.getInstance().Warning(this, "印刷間隔は0～300の範囲で入力してください。");
                    e.Cancel = true;
                    return;
                }
            } else if (sender.Equals(txtその他_Explorerフォルダ)
				|| sender.Equals(txtその他_ダイアログフォルダ)) {
				// An empty folder box is accepted without a check. A non-empty path must name an
				// existing directory; otherwise a warning is shown and focus stays.
				if (((TextBox)sender).Text.Length > 0) {
					if (!System.IO.Directory.Exists(((TextBox)sender).Text)) {
						Msg.getInstance().Warning(this, "フォルダが存在しません。");
						e.Cancel = true;
                        return;
					} else {
						// A valid dialog folder is mirrored into the Explorer box while 上記と同じ is
						// on. When the sender is the Explorer box itself, this rewrites the same
						// text.
						if (chkその他_Explorer_上記と同じ.Checked) {
							txtその他_Explorerフォルダ.Text = ((TextBox)sender).Text;
						}
					}
				}
			}
		}

		/// <summary>
		/// 解凍のButtonClickイベント
		/// </summary>
		private void EV_解凍_Button_Click(object sender, EventArgs e) {
			// Only the extract browse button is wired here. A cancelled or empty folder choice
			// leaves the box as it was.
			Button btn = (Button)sender;
			if (btn.Equals(btn解凍_参照)) {
				string str = Lib.OpenFolderDialog(this, txt解凍_フォルダ.Text);
				if (!str.Equals("")) {
					txt解凍_フォルダ.Text = str;
				}
			}
		}

		/// <summary>
		/// 解凍のCheckedChangedイベント
		/// </summary>
		private void EV_解凍_ChkBox_CheckedChanged(object sender, EventArgs e) {
		}

		/// <summary>
		/// 解凍のCheckedChangedイベント
		/// </summary>
		private void EV_解凍_RdoBtn_CheckedChanged(object sender, EventArgs e) {
			RadioButton rdo = (RadioButton)sender;
		}

		/// <summary>
		/// 解凍のKeyPressイベント
		/// </summary>
		private void EV_解凍_TxtBox_KeyPress(object sender, KeyPressEventArgs e) {
			TextBox txt = (TextBox)sender;
		}

		/// <summary>
		/// 解凍のValidatingイベント
		/// </summary>
		private void EV_解凍_TxtBox_Validating(object sender, CancelEventArgs e) {
			TextBox txt = (TextBox)sender;
		}

		/// <summary>
		/// 圧縮のButtonClickイベント
		/// </summary>
		private void EV_圧縮_Button_Click(object sender, EventArgs e) {
			// Only the compress browse button is wired here. The chosen folder replaces the box
			// text unless the result is empty.
			Button btn = (Button)sender;
			if (btn.Equals(btn圧縮_圧縮参照)) {
				string str = Lib.OpenFolderDialog(this, txt圧縮_圧縮フォルダ.Text);
				if (!str.Equals("")) {
					txt圧縮_圧縮フォルダ.Text = str;
				}
			}
		}

		/// <summary>
		/// 圧縮のCheckedChangedイベント
		/// </summary>
		private void EV_圧縮_ChkBox_CheckedChanged(object sender, EventArgs e) {
		}

		/// <summary>
		/// 圧縮のCheckedChangedイベント
		/// </summary>
		private void EV_圧縮_RdoBtn_CheckedChanged(object sender, EventArgs e) {
			RadioButton rdo = (RadioButton)sender;
		}

		/// <summary>
		/// 圧縮のKeyPressイベント
		/// </summary>
		private void EV_圧縮_TxtBox_KeyPress(object sender, KeyPressEventArgs e) {
			TextBox txt = (TextBox)sender;
		}

		/// <summary>
		/// 圧縮のValidatingイベント
		/// </summary>
		private void EV_圧縮_TxtBox_Validating(object sender, CancelEventArgs e) {
			TextBox txt = (TextBox)sender;
		}

		/// <summary>
		/// 拡張子の関連付けButtonClickイベント
		/// </summary>
		private void EV_関連付け_Button_Click(object sender, EventArgs e) {
			string[] items;
			string str;
			Button btn = (Button)sender;
			// The new extension is lower-cased both for the duplicate check and for the stored
			// row. The check compares it exactly against every row's text. Example: entering "DOC"
			// when a "doc" row exists reports 登録されています and adds nothing.
			if (btn.Equals(btn関連付け_追加)) {
				frmExten dlg = new frmExten();
				dlg.WinTitle += "【追加】";
				dlg.btn登録.Text = "登録";
				if (dlg.ShowDialog() == DialogResult.OK) {
					bool blnCheck = false;
					foreach (ListViewItem obj in lvw関連付け_リスト.Items) {
						if (obj.Text.Equals(dlg.txt拡張子.Text.ToLower())) {
							blnCheck = true;
							break;
						}
					}
					if (blnCheck == true) {
						Msg.getInstance().ErrMsg(this, "登録されています。");
					} else {
						items = new string[] { dlg.txt拡張子.Text.ToLower(),
											   dlg.txt印刷時起動コマンド.Text,
											   dlg.txt編集エディタ.Text };
						ListViewItem item = new ListViewItem(items);
						// The new row is added already selected, so Enter or Delete acts on it
						// next.
						item.Selected = true;
						lvw関連付け_リスト.Items.Add(item);
					}
				}
				// ShowDialog does not dispose the form it shows, so the dialog is disposed here
				// whether it returned OK or not.
				dlg.Dispose();
				// Focus goes back to the list after the modal dialog closes, whether or not a row
				// was added.
				lvw関連付け_リスト.Select();
			} else if (btn.Equals(btn関連付け_変更)) {
				EditList();
			} else if (btn.Equals(btn関連付け_削除)) {
				// Asks for confirmation naming the selected extension before DeleteList removes
				// it. With no selection the button does nothing.
				if (lvw関連付け_リスト.SelectedIndices.Count > 0) {
					str = "関連付け[";
					str += lvw関連付け_リスト.SelectedItems[0].Text;
					str += "]を削除しますか?";
					if (Msg.getInstance().MsgYesNo(this, str) == DialogResult.Yes) {
						DeleteList();
					}
				}
			}
		}

		/// <summary>
		/// 拡張子の関連付けCheckedChangedイベント
		/// </summary>
		private void EV_関連付け_ChkBox_CheckedChanged(object sender, EventArgs e) {
			CheckBox chk = (CheckBox)sender;
		}

		/// <summary>
		/// 拡張子の関連付けCheckedChangedイベント
		/// </summary>
		private void EV_関連付け_RdoBtn_CheckedChanged(object sender, EventArgs e) {
			RadioButton rdo = (RadioButton)sender;
		}

		/// <summary>
		/// 拡張子の関連付けKeyPressイベント
		/// </summary>
		private void EV_関連付け_TxtBox_KeyPress(object sender, KeyPressEventArgs e) {
			TextBox txt = (TextBox)sender;
		}

		/// <summary>
		/// 拡張子の関連付けValidatingイベント
		/// </summary>
		private void EV_関連付け_TxtBox_Validating(object sender, CancelEventArgs e) {
			TextBox txt = (TextBox)sender;
		}

		/// <summary>
		/// 拡張子の関連付けColumnClickイベント
		/// </summary>
		private void lvw関連付け_リスト_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e) {
			// Reuses the comparer that init installed as the sorter and only changes its Column
			// before sorting again. The cast relies on that sorter still being in place.
			ListView prm = (ListView)sender;
			// 現在のソートキーを元にComparerを作成
			CALVITRA.CLib.ListViewItemComparer comparer = ((CALVITRA.CLib.ListViewItemComparer)prm.ListViewItemSorter);

			// e.Column is 0 for the extension, 1 for the print command and 2 for the edit command.
			comparer.Column = e.Column;			// 現在のソートキーを変更
			// ソートを実行
			prm.Sort();
		}

		/// <summary>
		/// 拡張子の関連付けClickイベント
		/// </summary>
		private void lvw関連付け_リスト_Click(object sender, EventArgs e) {
			// Builds a three-line summary from SelectedItems[0], so it relies on a row being
			// selected when the list raises Click.
			string str = "";
			str += "==== 拡張子[" + lvw関連付け_リスト.SelectedItems[0].Text + "] ====\r\n";
			str += "印刷>" + lvw関連付け_リスト.SelectedItems[0].SubItems[1].Text;
			str += "\r\n";
			str += "編集>" + lvw関連付け_リスト.SelectedItems[0].SubItems[2].Text;
			txtCommand.Text= str;
		}

		/// <summary>
		/// 拡張子の関連付けDoubleClickイベント
		/// </summary>
		private void lvw関連付け_リスト_DoubleClick(object sender, EventArgs e) {
			// Double-clicking with no selection does nothing. Otherwise EditList opens the dialog
			// for the selected row.
			ListView lvw = (ListView)sender;
			if (lvw.SelectedIndices.Count > 0) {
				EditList();
			}
		}

		/// <summary>
		/// 拡張子の関連付けKeyUpイベント
		/// </summary>
		private void lvw関連付け_リスト_KeyUp(object sender, KeyEventArgs e) {
			// Enter edits and Delete removes the selected row. Any other key, or any key with
			// nothing selected, is ignored.
			ListView lvw = (ListView)sender;
			if (lvw.SelectedIndices.Count > 0) {
				if (e.KeyData == Keys.Enter) {
					EditList();
				} else if (e.KeyData == Keys.Delete) {
					DeleteList();
				}
			}
		}

		/// <summary>
		/// プラグインDoubleClickイベント
		/// </summary>
		private void lvwプラグイン_リスト_DoubleClick(object sender, EventArgs e) {
            // The row text is the key into m_slstPPI. The row's check is flipped, and a fresh
            // plugin instance is created, shown, and disposed by the using block once Show
            // returns. A null instance is skipped.
            if (lvwプラグイン_リスト.SelectedIndices.Count > 0) {
                ListViewItem item = lvwプラグイン_リスト.SelectedItems[0];
                PrintPluginInfo info = (PrintPluginInfo)m_slstPPI[item.Text];
                item.Checked = !item.Checked;
                using (IPrintPlugin prg = info.CreateInstance()) {
                    if (prg != null) {
						prg.Show();
                    }
                }
			}
		}

		/// <summary>
		/// プラグインのButtonClickイベント
		/// </summary>
		private void EV_プラグイン_Button_Click(object sender, EventArgs e) {
			Button btn = (Button)sender;
			// A newly chosen plugin folder is rescanned at once, and its plugins replace every row
			// of the list.
			if (btn.Equals(btnプラグイン_参照)) {
				string str = Lib.OpenFolderDialog(this, txtプラグイン_フォルダ.Text);
                if (!str.Equals("")) {
                    txtプラグイン_フォルダ.Text = str;
                    UpdatePluginFolder();
                }
            } else if (btn.Equals(btnプラグイン_Up)) {
                // Up moves the selected row one place toward the top by removing and reinserting
                // it; the first row stays put. 設定保存 passes each row's position to PrintPluginMng,
                // so this changes the plugin order. Example: the row at index 2 moves to index 1.
                if (lvwプラグイン_リスト.SelectedIndices.Count > 0) {
                    ListViewItem lvi = lvwプラグイン_リスト.SelectedItems[0];
                    int index = lvwプラグイン_リスト.SelectedIndices[0];
                    if (index > 0) {
                        lvwプラグイン_リスト.Items.Remove(lvi);
                        lvwプラグイン_リスト.Items.Insert(index - 1, lvi);
                    }
                }
            } else if (btn.Equals(btnプラグイン_Down)) {
                // Down works the same way toward the bottom. Index < Count - 1 keeps the last row
                // in place. Example: with four rows, the row at index 3 does not move.
                if (lvwプラグイン_リスト.SelectedIndices.Count > 0) {
                    ListViewItem lvi = lvwプラグイン_リスト.SelectedItems[0];
                    int index = lvwプラグイン_リスト.SelectedIndices[0];
                    if (index < lvwプラグイン_リスト.Items.Count - 1) {
                        lvwプラグイン_リスト.Items.Remove(lvi);
                        lvwプラグイン_リスト.Items.Insert(index + 1, lvi);
                    }
                }
            }
		}

		/// <summary>
		/// プラグインのCheckedChangedイベント
		/// </summary>
		private void EV_プラグイン_ChkBox_CheckedChanged(object sender, EventArgs e) {
			CheckBox chk = (CheckBox)sender;
		}

		/// <summary>
		/// プラグインのCheckedChangedイベント
		/// </summary>
		private void EV_プラグイン_RdoBtn_CheckedChanged(object sender, EventArgs e) {
			RadioButton rdo = (RadioButton)sender;
		}

		/// <summary>
		/// プラグインのKeyPressイベント
		/// </summary>
		private void EV_プラグイン_TxtBox_KeyPress(object sender, KeyPressEventArgs e) {
			TextBox txt = (TextBox)sender;
		}

		/// <summary>
		/// プラグインのValidatingイベント
		/// </summary>
		private void EV_プラグイン_TxtBox_Validating(object sender, CancelEventArgs e) {
			TextBox txt = (TextBox)sender;
            // Leaving the plugin folder box rescans that folder and rebuilds the list, only when
            // its text was edited there; the browse button rescans on its own.
            if (txt.Modified) UpdatePluginFolder();
		}

		/// <summary>
		/// ログのButtonClickイベント
		/// </summary>
		private void EV_ログ_Button_Click(object sender, EventArgs e) {
			Button btn = (Button)sender;
			if (btn.Equals(btnログ_出力フォルダ参照)) {
				string str = Lib.OpenFolderDialog(this, txtログ_出力フォルダ.Text.Trim());
                if (!str.Equals("")) {
                    txtログ_出力フォルダ.Text = str;
                }
			}
		}

		/// <summary>
		/// ログのCheckedChangedイベント
		/// </summary>
		private void EV_ログ_ChkBox_CheckedChanged(object sender, EventArgs e) {
			CheckBox chk = (CheckBox)sender;
		}

		/// <summary>
		/// ログのCheckedChangedイベント
		/// </summary>
		private void EV_ログ_RdoBtn_CheckedChanged(object sender, EventArgs e) {
			RadioButton rdo = (RadioButton)sender;
		}

		/// <summary>
		/// ログのKeyPressイベント
		/// </summary>
		private void EV_ログ_TxtBox_KeyPress(object sender, KeyPressEventArgs e) {
			// Each log box has its own character filter: Lib.IsFileNameChar for the file name,
			// Lib.IsFolderNameChar for the folder, and Lib.IsNumberChar for the size in KB.
			if (sender.Equals(txtログ_ファイル名)) {
				if (Lib.IsFileNameChar(e.KeyChar) == false) {
					e.Handled = true;
					return;
				}
            } else if (sender.Equals(txtログ_出力フォルダ)) {
                if (Lib.IsFolderNameChar(e.KeyChar) == false) {
                    e.Handled = true;
				    return;
                }
            } else if (sender.Equals(txtログ_サイズ)) {
                if (Lib.IsNumberChar(e.KeyChar) == false) {
                    e.Handled = true;
                    return;
                }
            }
		}

		/// <summary>
		/// ログのValidatingイベント
		/// </summary>
		private void EV_ログ_TxtBox_Validating(object sender, CancelEventArgs e) {
			TextBox txt = (TextBox)sender;
		}

		/// <summary>
		/// Copies SettingsCtl into the controls tab by tab and builds the parts made at run time:
		/// the association rows with their sorter, the compress-format radio buttons and the plugin
		/// rows. It runs before setEvent, so setting Checked or Text here triggers none of this
		/// file's handlers.
		/// </summary>
		private void init() {
			m_setCtl = SettingsCtl.getInstance();
			
			// Each radio is checked exactly when StartUpSize equals its value.
			rdo起動終了_大きさ指定しない.Checked = m_setCtl.StartUpEnd.StartUpSize.Equals(AllPrint.Setting.StartUpEnd.Size.None);
			rdo起動終了_大きさ前回.Checked = m_setCtl.StartUpEnd.StartUpSize.Equals(AllPrint.Setting.StartUpEnd.Size.Same);
			rdo起動終了_大きさ固定.Checked = m_setCtl.StartUpEnd.StartUpSize.Equals(AllPrint.Setting.StartUpEnd.Size.Fixed);
			
			txt起動終了_幅.Enabled = m_setCtl.StartUpEnd.StartUpSize.Equals(AllPrint.Setting.StartUpEnd.Size.Same);
			txt起動終了_高さ.Enabled = m_setCtl.StartUpEnd.StartUpSize.Equals(AllPrint.Setting.StartUpEnd.Size.Same);

			// The size boxes end up filled from the stored Width and Height and enabled only for
			// Fixed. For any other mode they are cleared and disabled.
			if (m_setCtl.StartUpEnd.StartUpSize.Equals(AllPrint.Setting.StartUpEnd.Size.Fixed))
            {
                txt起動終了_幅.Text = m_setCtl.StartUpEnd.Width.ToString();
                txt起動終了_高さ.Text = m_setCtl.StartUpEnd.Height.ToString();
				txt起動終了_幅.Enabled = true;
				txt起動終了_高さ.Enabled = true;
			} else {
				txt起動終了_幅.Text = "";
				txt起動終了_高さ.Text = "";
				txt起動終了_幅.Enabled = false;
				txt起動終了_高さ.Enabled = false;
			}

			rdo起動終了_位置_指定しない.Checked = m_setCtl.StartUpEnd.StartUpLocation.Equals(AllPrint.Setting.StartUpEnd.Location.None);
			rdo起動終了_位置_画面の中央.Checked = m_setCtl.StartUpEnd.StartUpLocation.Equals(AllPrint.Setting.StartUpEnd.Location.Center);
			rdo起動終了_位置_左上.Checked = m_setCtl.StartUpEnd.StartUpLocation.Equals(AllPrint.Setting.StartUpEnd.Location.LeftTop);
			
			chk起動終了_文書保持.Checked = m_setCtl.StartUpEnd.ListSave;
			// When the list is not kept, the two dependent options are shown unchecked and
			// disabled regardless of their stored values, matching what 設定保存 writes for them.
			if (m_setCtl.StartUpEnd.ListSave) {
				chk起動終了_保存確認.Enabled = true;				// 保存確認
				chk起動終了_空リスト保存.Enabled = true;				// 空リスト保存
				chk起動終了_保存確認.Checked = m_setCtl.StartUpEnd.ListSaveConfirm;	// 保存確認
				chk起動終了_空リスト保存.Checked = m_setCtl.StartUpEnd.NullListSave;	// 空リスト保存
			} else {
				chk起動終了_保存確認.Enabled = false;				// 保存確認
				chk起動終了_空リスト保存.Enabled = false;				// 空リスト保存
				chk起動終了_保存確認.Checked = false;				// 保存確認
				chk起動終了_空リスト保存.Checked = false;				// 空リスト保存
			}
			// chk起動終了_保存形式 is hidden in the layout but is still loaded here and saved back by
			// 設定保存.
			chk起動終了_保存形式.Checked = m_setCtl.StartUpEnd.SaveSame;
			// 文書印刷
			chk文書_文書選択状態.Checked = m_setCtl.Document.AddDocSelect;	// 文書_文書選択状態
			// Each document setting maps one-to-one to a control. Document.Copies true means
			// copies per list, so the two copies radios get opposite values.
			chk文書_印刷不可文書.Checked = m_setCtl.Document.WarringMsg;	// 文書_印刷不可文書
			txt文書_拡張子フィルタ.Text = m_setCtl.Document.ExtenFilter;		// 文書_拡張子フィルター
			chk文書_文書ダブルクリック.Checked = m_setCtl.Document.DoubleClick;	// 文書_文書ダブルクリック
			chk文書_同一ファイル登録.Checked = m_setCtl.Document.DuplicationDoc;	// 文書_同一ファイル登録
			rdo文書_リスト単位.Checked = m_setCtl.Document.Copies;			// 文書_リスト単位
			rdo文書_文書単位.Checked = !m_setCtl.Document.Copies;			//文書_文書単位
			chk文書_確認ダイアログ.Checked = m_setCtl.Document.PrintConfirmDlg;	// 文書_確認ダイアログ
			chk文書_確認メッセージ.Checked = m_setCtl.Document.PrintConfirmMsg;	// 文書_確認メッセージ
			chk文書_拡張設定_利用する.Checked = m_setCtl.Document.DocOption;		// 文書_拡張設定　利用する
			// ListFormat is compared case-insensitively with "XML". Any other value, including the
			// "LIST" that 設定保存 writes, selects the list format.
			if (m_setCtl.Document.ListFormat.ToUpper().Equals("XML")) {
				rdo文書_文書リスト形式_XML.Checked = true;			// 文書リスト形式
			} else {
				rdo文書_文書リスト形式_一覧.Checked = true;
			}
			// その他
			txtその他_最大タブ数.Text = m_setCtl.Other.TabNum.ToString();	// その他_最大タブ数
            // Timeout and interval are shown as stored. Their ranges are applied only when the
            // user leaves each box.
            txtその他_印刷タイムアウト.Text = m_setCtl.Other.PrintTimeOut.ToString();	// その他_秒
            txtその他_印刷間隔.Text = m_setCtl.Other.PrintInterval.ToString();	// その他_秒
			chkその他_タブ改行.Checked = m_setCtl.Other.TabKaigyo;		// その他_タブ改行
			txtその他_ダイアログフォルダ.Text = m_setCtl.Other.DlgFolder;		// その他_ダイアログフォルダ
			txtその他_Explorerフォルダ.Text = m_setCtl.Other.ExplorerFolder;		// その他_Explorerフォルダ
			// With no stored Explorer folder, 上記と同じ stays unticked and the Explorer box stays
			// enabled. Otherwise the box is ticked, and the Explorer box and button disabled,
			// exactly when both folders are equal.
			if (!txtその他_Explorerフォルダ.Text.Equals("")) {
                chkその他_Explorer_上記と同じ.Checked = txtその他_ダイアログフォルダ.Text.Equals(txtその他_Explorerフォルダ.Text);		// その他_Explorer_上記と同じ
                txtその他_Explorerフォルダ.Enabled = !txtその他_ダイアログフォルダ.Text.Equals(txtその他_Explorerフォルダ.Text);		// その他_Explorerフォルダ
                btnその他_Explorer参照.Enabled = !txtその他_ダイアログフォルダ.Text.Equals(txtその他_Explorerフォルダ.Text);		// その他_Explorer参照
            }
			// 関連付け_リスト
			ListViewItemComparer comparer = new ListViewItemComparer();
			// ColumnModes gets an array of default entries before the comparer becomes the sorter.
			// BeginUpdate and EndUpdate below hold redraw while the rows are added.
			comparer.ColumnModes = new CALVITRA.CLib.ListViewItemComparer.ComparerMode[4];
			lvw関連付け_リスト.ListViewItemSorter = comparer;
			lvw関連付け_リスト.BeginUpdate();
			// Only extensions present in both PrintCmd and EditCmd become rows. 設定保存 clears both
			// tables and refills them from the rows, so an extension that has only a print command
			// is not written back.
			foreach (string key in m_setCtl.Link.PrintCmd.Keys) {
				if (m_setCtl.Link.EditCmd.ContainsKey(key)) {
					string[] items = new string[]{
					                                 key,
					                                 m_setCtl.Link.PrintCmd[key].ToString(),
					                                 m_setCtl.Link.EditCmd[key].ToString()
					                             };
					ListViewItem item = new ListViewItem(items);
					lvw関連付け_リスト.Items.Add(item);
				}
			}
			lvw関連付け_リスト.EndUpdate();
			// 解凍
			chk解凍_指定解凍.Checked = m_setCtl.Extract.Shitei;	// 解凍　指定解凍
			// The extract settings load straight into their controls. The two comment labels get
			// the same help text, listing the DLL names for each archive type.
			txt解凍_フォルダ.Text = m_setCtl.Extract.FolderName;	// 解凍　フォルダ名
			chk解凍_解凍先開く.Checked = m_setCtl.Extract.Open;		// 解凍　解凍先開く
			lbl解凍Comment.Text = "※圧縮＆解凍機能を利用する場合、対応するDLLをインストールして下さい。";
			lbl解凍Comment.Text += "\n　LHA用　　：Unlha32.DLL";
			lbl解凍Comment.Text += "\n　CAP用　　：Cab32.DLL";
			lbl解凍Comment.Text += "\n　ZIP解凍用：UnZip.DLL";
			lbl解凍Comment.Text += "\n　ZIP圧縮用：Zip32j.DLL";
			lbl解凍Comment.Text += "\n※他の圧縮＆解凍を行いたい場合は「ArchiveDll.config」に追加して下さい。";
			lbl解凍Comment.ForeColor = Color.Blue;
			// 圧縮
			chk圧縮_指定圧縮.Checked = m_setCtl.Compress.Shitei;	// 圧縮　指定圧縮
			txt圧縮_圧縮フォルダ.Text = m_setCtl.Compress.FolderName;	// 圧縮　フォルダ名
			chk圧縮_圧縮先開く.Checked = m_setCtl.Compress.Open;		// 圧縮　圧縮先開く
			lbl圧縮Comment.Text = "※圧縮＆解凍機能を利用する場合、対応するDLLをインストールして下さい。";
			lbl圧縮Comment.Text += "\n　LHA用　　：Unlha32.DLL";
			lbl圧縮Comment.Text += "\n　CAP用　　：Cab32.DLL";
			lbl圧縮Comment.Text += "\n　ZIP解凍用：UnZip.DLL";
			lbl圧縮Comment.Text += "\n　ZIP圧縮用：Zip32j.DLL";
			lbl圧縮Comment.Text += "\n※他の圧縮＆解凍を行いたい場合は「ArchiveDll.config」に追加して下さい。";
			lbl圧縮Comment.ForeColor = Color.Blue;
			// Adds one radio per key of ComObj's m_CompressDll. Each sits at x = 10 + i*60, is
			// labelled with the key minus its first character in upper case, and is 16 pixels wide
			// per label character. Example: a key "xzip" at i = 1 sits at x = 70 with the label
			// "ZIP", 48 pixels wide.
			rdo圧縮_圧縮形式 = new RadioButton[ComObj.getInstance().m_CompressDll.Count];
			grp圧縮形式.SuspendLayout();
			// With no compress DLL the array stays empty and the group is disabled. 設定保存 then
			// leaves Compress.Form as it was.
			if (ComObj.getInstance().m_CompressDll.Count == 0) {
				grp圧縮形式.Enabled = false;
			} else {
				bool blnChk = false;
				int i = 0;
				foreach (string key in ComObj.getInstance().m_CompressDll.Keys) {
					rdo圧縮_圧縮形式[i] = new RadioButton();
					rdo圧縮_圧縮形式[i].Location = new Point(10 + i * 60, 20);
					rdo圧縮_圧縮形式[i].Text = key.Substring(1).ToUpper();
					rdo圧縮_圧縮形式[i].Size = new Size(rdo圧縮_圧縮形式[i].Text.Length * 16, 16);
					rdo圧縮_圧縮形式[i].TabIndex = i;
					rdo圧縮_圧縮形式[i].Checked = m_setCtl.Compress.Form.Equals(rdo圧縮_圧縮形式[i].Text);
					grp圧縮形式.Controls.Add(rdo圧縮_圧縮形式[i]);
					// A second comparison ignores case, so a stored "zip" still selects the "ZIP"
					// radio.
					if (key.Substring(1).ToUpper().Equals(m_setCtl.Compress.Form.ToUpper())) {
                        rdo圧縮_圧縮形式[i].Checked = true;
					}
					if (rdo圧縮_圧縮形式[i].Checked) {
						blnChk = true;
					}
					i++;
				}
				// If no format matched the stored one, the first is selected, so a format is
				// always chosen when any exist.
				if (!blnChk) {
					rdo圧縮_圧縮形式[0].Checked = true;
				}
			}
			grp圧縮形式.ResumeLayout();
			// プラグイン
			lvwプラグイン_リスト.CheckBoxes = true;	    // プラグイン　CheckBoxes
			// The row checkboxes turned on just above show each plugin's enabled flag. The folder
			// box is filled from Plugin.Folder.
			txtプラグイン_フォルダ.Text = m_setCtl.Plugin.Folder;	    // プラグイン　フォルダー
            // プラグイン一覧
            
            m_slstPPI = (SortedList)ComObj.getInstance().m_Plugins.Clone();

            // m_slstPPI starts as a shallow copy of ComObj's plugin table. Rows follow
            // PrintPluginMng's order: mng[i] is the plugin name at position i, and mng[name] is
            // its enabled flag.
            PrintPluginMng mng = PrintPluginMng.getInstance();

            for (int i = 0; i < mng.Count; i++)
            {
                PrintPluginInfo info = (PrintPluginInfo)ComObj.getInstance().m_Plugins[mng[i]];
                // A plugin whose CreateInstance returns null gets no row, so it is absent from the
                // PrintPluginMng list that 設定保存 rebuilds from the rows.
                using (IPrintPlugin prg = info.CreateInstance())
                {
                    if (prg != null)
                    {
                        ListViewItem lvi = new ListViewItem(mng[i]);
                        lvi.SubItems.Add(prg.Exten);
                        lvi.SubItems.Add(prg.Comment);
                        lvi.Checked = mng[mng[i]];
                        lvwプラグイン_リスト.Items.Add(lvi);
                    }
                }
            }
			// ログ設定
			txtログ_現在のファイル名.Text = m_setCtl.LogSetup.FileName;
			// The log flags, size and backup option are copied straight from LogSetup.
			chkログ_印刷ログ出力.Checked = m_setCtl.LogSetup.PrintLog;
			chkログ_エラーログ出力.Checked = m_setCtl.LogSetup.ErrorLog;
            chkログ_DEBUGログ出力.Checked = m_setCtl.LogSetup.DebugLog;
            txtログ_サイズ.Text = m_setCtl.LogSetup.LogSize.ToString();
			// The stored full path is split so that the name and the folder can be edited
			// separately. 設定保存 joins them back.
			txtログ_ファイル名.Text = Path.GetFileName(m_setCtl.LogSetup.FileName);
			txtログ_出力フォルダ.Text = Path.GetDirectoryName(m_setCtl.LogSetup.FileName);
			chkログ_バックアップ有無.Checked = m_setCtl.LogSetup.Backup;
			// 先頭タブを選択状態にする。
			this.tcn設定.SelectedTab = this.tpg文書;
		}

		/* =============================================================================
		/* 機能　　：　設定保存
		/* 返り値　：　True（成功）/ False（失敗）
		/* =============================================================================*/
		public bool 設定保存() {
			// 入力チェック
			if (!f_入力チェック()) {
				return false;
			}
			// 起動・終了
			if (rdo起動終了_大きさ固定.Checked) {
                // Fixed stores the typed size. Same keeps whatever Width and Height were stored
                // before. None resets both to 0. Convert.ToInt32 can rely on digits here, since
                // f_入力チェック has already parsed both boxes.
                m_setCtl.StartUpEnd.Width = Convert.ToInt32(txt起動終了_幅.Text);
                m_setCtl.StartUpEnd.Height = Convert.ToInt32(txt起動終了_高さ.Text);
				m_setCtl.StartUpEnd.StartUpSize = CALVITRA.AllPrint.Setting.StartUpEnd.Size.Fixed;
			} else if ( rdo起動終了_大きさ前回.Checked ) {
				m_setCtl.StartUpEnd.StartUpSize = CALVITRA.AllPrint.Setting.StartUpEnd.Size.Same;
			} else if ( rdo起動終了_大きさ指定しない.Checked ) {
				m_setCtl.StartUpEnd.StartUpSize = CALVITRA.AllPrint.Setting.StartUpEnd.Size.None;
                m_setCtl.StartUpEnd.Width = 0;
                m_setCtl.StartUpEnd.Height = 0;
			}
			// The location choice is stored as the enum value of whichever radio is checked.
			if ( rdo起動終了_位置_指定しない.Checked ) {
				m_setCtl.StartUpEnd.StartUpLocation = CALVITRA.AllPrint.Setting.StartUpEnd.Location.None;
			} else if ( rdo起動終了_位置_画面の中央.Checked ) {
				m_setCtl.StartUpEnd.StartUpLocation = CALVITRA.AllPrint.Setting.StartUpEnd.Location.Center;
			} else if ( rdo起動終了_位置_左上.Checked ) {
				m_setCtl.StartUpEnd.StartUpLocation = CALVITRA.AllPrint.Setting.StartUpEnd.Location.LeftTop;
			}
            // ダイアログ表示
            m_setCtl.Document.WarringMsg = chk文書_印刷不可文書.Checked;
			// 終了時
			m_setCtl.StartUpEnd.ListSave = chk起動終了_文書保持.Checked;		// 起動終了_文書保持
			// The two exit options are stored only while the list is kept; otherwise both are
			// forced to false.
			if (m_setCtl.StartUpEnd.ListSave) {
				m_setCtl.StartUpEnd.ListSaveConfirm = chk起動終了_保存確認.Checked;		// 起動終了_保存確認
				m_setCtl.StartUpEnd.NullListSave = chk起動終了_空リスト保存.Checked;		// 起動終了_空リスト保存
			} else {
				m_setCtl.StartUpEnd.ListSaveConfirm = false;		// 起動終了_保存確認
				m_setCtl.StartUpEnd.NullListSave = false;		// 起動終了_空リスト保存
			}
			m_setCtl.StartUpEnd.SaveSame = chk起動終了_保存形式.Checked;	// 起動終了_保存形式
			// 文書印刷
            m_setCtl.Document.AddDocSelect = chk文書_文書選択状態.Checked;	// 文書_文書選択状態
            m_setCtl.Document.DoubleClick = chk文書_文書ダブルクリック.Checked;	// 文書_文書ダブルクリック
            m_setCtl.Document.WarringMsg = chk文書_印刷不可文書.Checked;	// 文書_印刷不可文書
            m_setCtl.Document.DuplicationDoc = chk文書_同一ファイル登録.Checked;	// 文書_同一ファイル登録
            m_setCtl.Document.ExtenFilter = txt文書_拡張子フィルタ.Text;		// 文書_拡張子フィルタ
            m_setCtl.Document.Copies = rdo文書_リスト単位.Checked;		// 文書_リスト単位
            m_setCtl.Document.PrintConfirmDlg = chk文書_確認ダイアログ.Checked;	// 文書_確認ダイアログ
            m_setCtl.Document.PrintConfirmMsg = chk文書_確認メッセージ.Checked;	// 文書_確認メッセージ
			// The list format is written as "LIST" or "XML", the two values init tells apart.
			if (rdo文書_文書リスト形式_一覧.Checked) {
                m_setCtl.Document.ListFormat = "LIST";		// 文書_文書リスト形式
			} else {
                m_setCtl.Document.ListFormat = "XML";		// 文書_文書リスト形式
			}
            m_setCtl.Document.DocOption = chk文書_拡張設定_利用する.Checked;		// 文書_文書拡張設定利用

			// 解凍
            m_setCtl.Extract.Shitei = chk解凍_指定解凍.Checked;	// 解凍　指定解凍
            m_setCtl.Extract.FolderName = txt解凍_フォルダ.Text;	// 解凍　フォルダ名
            m_setCtl.Extract.Open = chk解凍_解凍先開く.Checked;		// 解凍　解凍先開く
			// 関連付け
			m_setCtl.Link.PrintCmd.Clear();
			m_setCtl.Link.EditCmd.Clear();
			// Both association tables were cleared just above and are refilled from the rows, so a
			// deleted row removes its extension from both. The add and edit paths refuse an
			// extension already listed, which keeps Add from meeting a key twice.
			for (int i = 0; i < lvw関連付け_リスト.Items.Count; i++) {
				ListViewItem item = lvw関連付け_リスト.Items[i];
				m_setCtl.Link.PrintCmd.Add(item.Text, item.SubItems[1].Text);
				m_setCtl.Link.EditCmd.Add(item.Text, item.SubItems[2].Text);
			}
			// プラグイン
			m_setCtl.Plugin.Folder = txtプラグイン_フォルダ.Text;		// プラグイン　フォルダー
            // PrintPluginMng is cleared and refilled in display order. Each row adds its name, its
            // position and its check state.
            PrintPluginMng mng = PrintPluginMng.getInstance();
            mng.Clear();
            for (int i = 0; i < lvwプラグイン_リスト.Items.Count; i++) {
                ListViewItem item = lvwプラグイン_リスト.Items[i];
                mng.Add(item.Text, i, item.Checked);
            }
			// ログ設定
            m_setCtl.LogSetup.PrintLog = chkログ_印刷ログ出力.Checked;
            m_setCtl.LogSetup.ErrorLog = chkログ_エラーログ出力.Checked;
            m_setCtl.LogSetup.DebugLog = chkログ_DEBUGログ出力.Checked;
			m_setCtl.LogSetup.Backup = chkログ_バックアップ有無.Checked;
			// An empty size box is stored as 0.
			if (txtログ_サイズ.Text .Length == 0) {
				m_setCtl.LogSetup.LogSize = 0;
			} else {
                m_setCtl.LogSetup.LogSize = Convert.ToInt32(txtログ_サイズ.Text);
			}
			// Joins the trimmed folder and file name with one backslash. Example: folder "dir" or
			// "dir\" with name "a.log" both give "dir\a.log".
			string strpath = txtログ_出力フォルダ.Text.Trim();
			if (strpath.EndsWith(@"\")) {
				strpath += txtログ_ファイル名.Text.Trim();
			} else {
				strpath += @"\" + txtログ_ファイル名.Text.Trim();
			}
			m_setCtl.LogSetup.FileName = strpath;
			// 圧縮
			for (int i = 0; i < rdo圧縮_圧縮形式.Length; i++) {
				// The first checked format radio sets Compress.Form. With no radios the stored
				// form is left unchanged.
				if (rdo圧縮_圧縮形式[i].Checked) {
					m_setCtl.Compress.Form = rdo圧縮_圧縮形式[i].Text;
                    break;
				}
			}
            m_setCtl.Compress.Shitei = chk圧縮_指定圧縮.Checked;
            m_setCtl.Compress.FolderName = txt圧縮_圧縮フォルダ.Text;
            m_setCtl.Compress.Open = chk圧縮_圧縮先開く.Checked;
			// その他
            m_setCtl.Other.TabNum = Convert.ToInt32(txtその他_最大タブ数.Text);
            // The numeric boxes are converted here without a range check. Their ranges are
            // enforced only by their Validating handlers.
            m_setCtl.Other.PrintTimeOut = Convert.ToInt32(txtその他_印刷タイムアウト.Text);
            m_setCtl.Other.PrintInterval = Convert.ToInt32(txtその他_印刷間隔.Text);
            m_setCtl.Other.TabKaigyo = chkその他_タブ改行.Checked;
            m_setCtl.Other.DlgFolder = txtその他_ダイアログフォルダ.Text;
            m_setCtl.Other.ExplorerFolder = txtその他_Explorerフォルダ.Text;
			// Persists every value written above. The method then reports success.
			m_setCtl.SaveSettings();
			return true;
		}

		// 入力チェック処理
		public bool f_入力チェック() {
			// 起動時の大きさチェック
			if (rdo起動終了_大きさ固定.Checked) {
				// Only the Fixed size and the log output are checked. At the first failure the
				// method shows a message, selects the tab holding the field and returns false.
				if (txt起動終了_幅.Text.Equals("") || txt起動終了_高さ.Text.Equals("")) {
					Msg.getInstance().ErrMsg(this, "起動時の大きさを入力してください。");
					this.tcn設定.SelectedTab = this.tpg起動終了;
					return false;
				}
				int w = int.Parse(txt起動終了_幅.Text);
				int h = int.Parse(txt起動終了_高さ.Text);
				// Both values must be above 1. Example: a width of 1 fails, while 2 by 2 passes.
				if (w <= 1 || h <= 1) {
					Msg.getInstance().ErrMsg(this, "起動時の幅、高さの指定が不正です。");
					this.tcn設定.SelectedTab = this.tpg起動終了;
					return false;
				}
			}
			///////////////////////////////////////////
			// ログ関連チェック
			///////////////////////////////////////////
			// ログファイル名指定チェック
			if (txtログ_ファイル名.Text.Trim().Length == 0) {
				this.tcn設定.SelectedTab = this.tpgログ;
				Msg.getInstance().ErrMsg(this, "ログファイル名を指定してください。");
				return false;
			}
			// ログ出力先指定チェック
			if (txtログ_出力フォルダ.Text.Trim().Length == 0) {
				this.tcn設定.SelectedTab = this.tpgログ;
				Msg.getInstance().ErrMsg(this, "ログ出力先を指定してください。");
				return false;
			}
			// ログ出力先が存在するかチェック
			if (!Directory.Exists(txtログ_出力フォルダ.Text.Trim())) {
				this.tcn設定.SelectedTab = this.tpgログ;
				Msg.getInstance().ErrMsg(this, "ログ出力先が存在しません。");
				return false;
			}
			// チェック完了
			return true;
		}

		/* =============================================================================
		/* 機能　　：　ListView：幅調整
		/* 引数　　：　無し
		/* 返り値　：　無し
		/* =============================================================================*/
		private void ResizeList() {
			foreach (ColumnHeader ch in this.lvw関連付け_リスト.Columns) {
				// A width of -2 makes the ListView size each column to its heading.
				ch.Width = -2;
			}
		}

		/* =============================================================================
		/* 機能　　：　拡張子リストを変更
		/* 引数　　：　無し
		/* 返り値　：　無し
		/* =============================================================================*/
		private void EditList() {
			// Opens frmExten prefilled from the selected row. Nothing happens without a selection.
			if (lvw関連付け_リスト.SelectedItems.Count > 0) {
				frmExten dlg = new frmExten();
				dlg.WinTitle += "【編集】";
				dlg.btn登録.Text = "変更";
				dlg.txt拡張子.Text = lvw関連付け_リスト.SelectedItems[0].Text;
				dlg.txt印刷時起動コマンド.Text = lvw関連付け_リスト.SelectedItems[0].SubItems[1].Text;
				dlg.txt編集エディタ.Text = lvw関連付け_リスト.SelectedItems[0].SubItems[2].Text;
				if (dlg.ShowDialog() == DialogResult.OK) {
					// If the extension was changed to one that is not yet present, the edited row
					// replaces the original one. If it was changed to one that is present, the
					// error is shown and nothing changes. Letter case alone is no change.
					if (!dlg.txt拡張子.Text.ToLower().Equals(lvw関連付け_リスト.SelectedItems[0].Text)) {
						bool blnCheck =false;
						foreach (ListViewItem obj in lvw関連付け_リスト.Items) {
							if (obj.Text.Equals(dlg.txt拡張子.Text.ToLower())) {
								blnCheck = true;
								break;
							}
						}
						if (blnCheck == true) {
							Msg.getInstance().ErrMsg(this, "登録されています。");
						} else {
							string[] items = new string[] { dlg.txt拡張子.Text.ToLower(),
															dlg.txt印刷時起動コマンド.Text,
															dlg.txt編集エディタ.Text };
							ListViewItem item = new ListViewItem(items);
							item.Selected = true;
							// The replacement row is appended at the end rather than at the old
							// position, and is selected.
							lvw関連付け_リスト.SelectedItems[0].Remove();
							lvw関連付け_リスト.Items.Add(item);
						}
					} else {
						// With the extension unchanged, the row is updated in place and keeps its
						// position.
						lvw関連付け_リスト.SelectedItems[0].Text = dlg.txt拡張子.Text.ToLower();
						lvw関連付け_リスト.SelectedItems[0].SubItems[1].Text = dlg.txt印刷時起動コマンド.Text;
						lvw関連付け_リスト.SelectedItems[0].SubItems[2].Text = dlg.txt編集エディタ.Text;
					}
				}
				dlg.Dispose();
			}
		}

		/* =============================================================================
		/* 機能　　：　拡張子リストを削除
		/* 引数　　：　無し
		/* 返り値　：　無し
		/* =============================================================================*/
		private void DeleteList() {
			// With MultiSelect off, at most one index is selected. After removal, the row that
			// moved into that index, if any, is selected, so repeated Delete keys work down the
			// list. Example: deleting b from a, b, c leaves a, c with c selected.
			foreach(int i in lvw関連付け_リスト.SelectedIndices) {
				lvw関連付け_リスト.Items.RemoveAt(i);
				lvw関連付け_リスト.Select();
				if (lvw関連付け_リスト.Items.Count > i) {
					lvw関連付け_リスト.Items[i].Selected = true;
				}
			}
		}

		/* =============================================================================
		/* 機能　　：　文字列取得
		/* 引数　　：　プロパティー
		/* 返り値　：　プロパティー（文字列）
		/* =============================================================================*/
		private string GetString(bool p_bool) {
			// Maps true to "する" and false to "しない".
			if (p_bool) {
				return "する";
			} else {
				return "しない";
			}
		}

        /// <summary>
        /// Rescans the folder named in the plugin box with PrintPluginInfo.FindPlugins and replaces
        /// m_slstPPI. It then rebuilds the rows in the table's key order with every row checked, so
        /// earlier order and enabled flags are not carried over. Plugins whose instance is null are
        /// left out.
        /// </summary>
        private void UpdatePluginFolder()
        {
            m_slstPPI = PrintPluginInfo.FindPlugins(txtプラグイン_フォルダ.Text);
            lvwプラグイン_リスト.Items.Clear();
            foreach (string key in m_slstPPI.Keys)
            {
                PrintPluginInfo info = (PrintPluginInfo)m_slstPPI[key];
                using (IPrintPlugin prg = info.CreateInstance())
                {
                    if (prg != null)
                    {
                        ListViewItem lvi = new ListViewItem(key);
                        lvi.SubItems.Add(prg.Exten);
                        lvi.SubItems.Add(prg.Comment);
                        lvi.Checked = true;
                        lvwプラグイン_リスト.Items.Add(lvi);
                    }
                }
            }
        }
	}
}
