using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace CALVITRA.AllPrint {
	/// <summary>
	/// バージョン情報フォームです。
	/// </summary>
	public class VersionForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>

		#region Windows フォーム デザイナによって生成されたコード 
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.LinkLabel llblHP;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.LinkLabel llblMail;
		private System.Windows.Forms.TextBox txtLicenseComment;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListView lvwPlugin;
		private System.Windows.Forms.ColumnHeader chFileName;
		private System.Windows.Forms.ColumnHeader chVersion;
		private System.Windows.Forms.Button btnOK;
		internal System.Windows.Forms.Label lblFileName;
		private System.Windows.Forms.ColumnHeader chComment;

		public VersionForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// init must run after InitializeComponent because it writes into the controls that
			// method creates, replacing the designer's placeholder texts.
			init ();

			// Both links share one handler, which tells them apart by comparing the sender with
			// llblHP.
			llblHP.LinkClicked += new LinkLabelLinkClickedEventHandler(EV_LinkLabel_LinkClicked);
			llblMail.LinkClicked += new LinkLabelLinkClickedEventHandler(EV_LinkLabel_LinkClicked);

		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで
		/// 変更しないで下さい。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.llblHP = new System.Windows.Forms.LinkLabel();
			this.label3 = new System.Windows.Forms.Label();
			this.llblMail = new System.Windows.Forms.LinkLabel();
			this.txtLicenseComment = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvwPlugin = new System.Windows.Forms.ListView();
			this.chFileName = new System.Windows.Forms.ColumnHeader();
			this.chComment = new System.Windows.Forms.ColumnHeader();
			this.chVersion = new System.Windows.Forms.ColumnHeader();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblFileName = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(8, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(180, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "AllPrint for .NET3";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblVersion
			// 
			this.lblVersion.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblVersion.Location = new System.Drawing.Point(204, 8);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(252, 17);
			this.lblVersion.TabIndex = 1;
			this.lblVersion.Text = "label2";
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCopyright
			// 
			this.lblCopyright.Location = new System.Drawing.Point(152, 352);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(400, 16);
			this.lblCopyright.TabIndex = 2;
			this.lblCopyright.Text = "label2";
			this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 68);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(24, 12);
			this.label2.TabIndex = 3;
			this.label2.Text = "HP";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// llblHP
			// 
			this.llblHP.Location = new System.Drawing.Point(48, 68);
			this.llblHP.Name = "llblHP";
			this.llblHP.Size = new System.Drawing.Size(196, 12);
			this.llblHP.TabIndex = 4;
			this.llblHP.TabStop = true;
			this.llblHP.Text = "http://www.vendor.example/products/";
			this.llblHP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(28, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Mail";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// llblMail
			// 
			this.llblMail.Location = new System.Drawing.Point(48, 80);
			this.llblMail.Name = "llblMail";
			this.llblMail.Size = new System.Drawing.Size(148, 16);
			this.llblMail.TabIndex = 6;
			this.llblMail.TabStop = true;
			this.llblMail.Text = "products@vendor.example";
			this.llblMail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtLicenseComment
			// 
			this.txtLicenseComment.Location = new System.Drawing.Point(8, 100);
			this.txtLicenseComment.Multiline = true;
			this.txtLicenseComment.Name = "txtLicenseComment";
			this.txtLicenseComment.ReadOnly = true;
			this.txtLicenseComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtLicenseComment.Size = new System.Drawing.Size(544, 96);
			this.txtLicenseComment.TabIndex = 7;
			this.txtLicenseComment.Text = "本ソフトはシェアウェアです。気に入ったら送金して下さい。";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lvwPlugin});
			this.groupBox1.Location = new System.Drawing.Point(8, 200);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(544, 148);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "インストールされているプラグイン";
			// 
			// lvwPlugin
			// 
			this.lvwPlugin.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.chFileName,
																						this.chComment,
																						this.chVersion});
			this.lvwPlugin.FullRowSelect = true;
			this.lvwPlugin.GridLines = true;
			this.lvwPlugin.Location = new System.Drawing.Point(8, 18);
			this.lvwPlugin.MultiSelect = false;
			this.lvwPlugin.Name = "lvwPlugin";
			this.lvwPlugin.Size = new System.Drawing.Size(528, 126);
			this.lvwPlugin.TabIndex = 0;
			this.lvwPlugin.UseCompatibleStateImageBehavior = false;
			this.lvwPlugin.View = System.Windows.Forms.View.Details;
			// 
			// chFileName
			// 
			this.chFileName.Text = "ファイル名";
			this.chFileName.Width = 174;
			// 
			// chComment
			// 
			this.chComment.Text = "コメント";
			this.chComment.Width = 245;
			// 
			// chVersion
			// 
			this.chVersion.Text = "バージョン";
			this.chVersion.Width = 88;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(476, 4);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "OK";
			// 
			// lblFileName
			// 
			this.lblFileName.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblFileName.Location = new System.Drawing.Point(8, 32);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(544, 28);
			this.lblFileName.TabIndex = 10;
			this.lblFileName.Text = "ファイル名";
			// 
			// VersionForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(558, 372);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblFileName,
																		  this.btnOK,
																		  this.groupBox1,
																		  this.txtLicenseComment,
																		  this.llblMail,
																		  this.label3,
																		  this.llblHP,
																		  this.label2,
																		  this.lblCopyright,
																		  this.label1,
																		  this.lblVersion});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VersionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AllPrint for .NET3のバージョン情報";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void EV_LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			LinkLabel lbl = sender as LinkLabel;
			// Any link other than llblHP is treated as the mail address.
			if (lbl.Equals (llblHP)) {
				System.Diagnostics.Process.Start (lbl.Text);
			} else {
				System.Diagnostics.Process.Start ("mailto:" + lbl.Text);			
			}
		}

		private void init() {
			Assembly oAssembly = Assembly.GetExecutingAssembly();
			Version version = oAssembly.GetName().Version;

			lblVersion.Text = "Version " + version.ToString();
			llblHP.Text = "http://author.example/";
			llblMail.Text = "author@mail.example";

			// Only FileName is used from this, which is the full path of the assembly file on
			// disk.
			FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(oAssembly.Location);

			// ファイル名を表示
			lblFileName.Text = myFileVersionInfo.FileName;

			// コピーライトの表示
			// AssemblyInfo.csで設定した文字列を出力しています
			AssemblyCopyrightAttribute myCopyright = 
				(AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(
					Assembly.GetExecutingAssembly(), 
					typeof(AssemblyCopyrightAttribute));
			this.lblCopyright.Text = myCopyright.Copyright;

			// ライセンスコメント
			if (LicenseCtl.getInstance().CheckKey()) {
				// The license comment replaces the designer's shareware text only when CheckKey
				// returns true; otherwise that text stays.
				this.txtLicenseComment.Text = LicenseCtl.getInstance().Comment;
			}

			// プラグインの一覧を作る
			foreach (String asmName in ComObj.getInstance().m_Plugins.Keys) {
				CALVITRA.AllPrint.PrintPluginInfo info =
					(CALVITRA.AllPrint.PrintPluginInfo) ComObj.getInstance().m_Plugins[asmName];
				// A null instance adds no row, but the loop still goes on to the next plugin.
				CALVITRA.Print.Plugin.IPrintPlugin print = info.CreateInstance();

				try {
					if (print != null) {
						// The first column shows the file name without folder or extension, e.g. a
						// path ending in Foo.dll shows "Foo". The sub items follow the column
						// order: comment, then version.
						ListViewItem item = new ListViewItem (System.IO.Path.GetFileNameWithoutExtension(info.Path));
						item.SubItems.Add (print.Comment);
						item.SubItems.Add (print.Version);
						lvwPlugin.Items.Add (item);
					} // end if 
				} finally {
					// The finally block disposes the instance even when building or adding the row
					// throws.
					if (print != null) {
						print.Dispose ();
					} // end if 
				} // end try 
			} // end foreach 

		}
	}
}
