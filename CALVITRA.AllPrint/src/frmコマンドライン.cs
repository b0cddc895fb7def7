/*
 * Shows a read-only help text that lists the command line switches and usage examples. The Load
 * handler builds this text, so the designer's "TextBox1" placeholder is replaced each time the
 * form loads. ControlBox is off, so there is no title-bar close button, and the OK button sets
 * DialogResult to OK and closes the form. The anchors let the text box grow with the form while OK
 * stays in the bottom-right corner.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CALVITRA.AllPrint
{
	/// <summary>
	/// frmコマンドライン の概要の説明です。
	/// </summary>
	public class frmコマンドライン : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// These are internal, so other classes in the same assembly can reach the controls
		/// directly.
		/// </summary>
		internal System.Windows.Forms.TextBox txt説明;
		internal System.Windows.Forms.Button btnOK;

		public frmコマンドライン()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is released only on explicit disposal, not when called with disposing
			// false.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで
		/// 変更しないで下さい。
		/// </summary>
		private void InitializeComponent()
		{
			this.txt説明 = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txt説明
			// 
			this.txt説明.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txt説明.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt説明.Location = new System.Drawing.Point(8, 7);
			this.txt説明.Multiline = true;
			this.txt説明.Name = "txt説明";
			this.txt説明.ReadOnly = true;
			this.txt説明.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txt説明.Size = new System.Drawing.Size(552, 392);
			this.txt説明.TabIndex = 12;
			this.txt説明.Text = "TextBox1";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.Location = new System.Drawing.Point(496, 408);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(64, 24);
			this.btnOK.TabIndex = 11;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmコマンドライン
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(568, 438);
			this.ControlBox = false;
			this.Controls.Add(this.txt説明);
			this.Controls.Add(this.btnOK);
			this.MaximizeBox = false;
			this.Name = "frmコマンドライン";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "コマンドラインの説明";
			this.Load += new System.EventHandler(this.frmコマンドライン_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// DialogResult is set before Close so that a caller using ShowDialog reads OK as the
		/// result.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e) {
			if (sender.Equals (btnOK)) {
				this.DialogResult = DialogResult.OK;
				this.Close ();
			} // end if 
		}


		private void frmコマンドライン_Load(object sender, System.EventArgs e) {
			// The text is cleared first because every following line appends with +=; without
			// this, "TextBox1" would come before the help text.
			txt説明.Text = "";
			txt説明.Text += "======================================================";
			// Each line starts with "\r\n" because a multiline TextBox breaks lines on CR LF; a
			// bare "\n" would not show as a new line.
			txt説明.Text += "\r\nAllPrint for .NET3 コマンドラインパラメータの説明";
			txt説明.Text += "\r\n======================================================";
			txt説明.Text += "\r\n";
			txt説明.Text += "\r\n● コマンドパラメータ一覧";
			// These lines are display text only, so editing them does not change how arguments are
			// actually handled.
			txt説明.Text += "\r\n　 印刷（ファイル指定）　  ：/p 文書ファイル名・・・";
			txt説明.Text += "\r\n　 印刷（文書リスト指定）  ：/p -l 文書リストファイル名";
			txt説明.Text += "\r\n　 文書リストを指定して開く：/list 文書リストファイル名";
			txt説明.Text += "\r\n　 プリンタ指定　　　　　　：/printer プリンタ名";
			txt説明.Text += "\r\n　 印刷範囲指定　  　　　　：/page 開始ページ-終了ページ";
			txt説明.Text += "\r\n　 環境ファイル指定　　　　：/ini INIファイル名";
			txt説明.Text += "\r\n　 応答メッセージなし　　　：/NoMsg      ※コマンド印刷時のみ友好";
			txt説明.Text += "\r\n　 Window表示なし    　　　：/NoWindow   ※コマンド印刷時のみ友好";
			txt説明.Text += "\r\n";
			txt説明.Text += "\r\n例1）AllPrint for .NET3を開く";
			txt説明.Text += "\r\n　 >AllPrint3.exe";
			txt説明.Text += "\r\n";
			txt説明.Text += "\r\n例2）文書を指定して開く";
			txt説明.Text += "\r\n　 >AllPrint3.exe 文書ファイル名１ 文書ファイル名１・・・";
			txt説明.Text += "\r\n";
			txt説明.Text += "\r\n例3）文書リストを指定して開く";
			txt説明.Text += "\r\n　 >AllPrint3.exe /list 文書リスト名";
			txt説明.Text += "\r\n";
			txt説明.Text += "\r\n例4）文書を印刷する";
			txt説明.Text += "\r\n　 >AllPrint3.exe /p 文書ファイル名１ 文書ファイル名２ ・・・";
			txt説明.Text += "\r\n";
			txt説明.Text += "\r\n例5）文書リストを指定して印刷する";
			txt説明.Text += "\r\n　 >AllPrint3.exe /p -l 文書リストファイル名";
			txt説明.Text += "\r\n";
			txt説明.Text += "\r\n例6）プリンタを指定して印刷する";
			txt説明.Text += "\r\n　 >AllPrint3.exe /printer プリンタ名 /p 文書ファイル名１ 文書ファイル名２ ・・・";
			txt説明.Text += "\r\n　 >AllPrint3.exe /printer プリンタ名 /p -l 文書リストファイル名";
			txt説明.Text += "\r\n";
			txt説明.Text += "\r\n例7）印刷範囲を指定して印刷する";
			txt説明.Text += "\r\n　 >AllPrint3.exe /p 文書ファイル名１ 文書ファイル名２ /page 1-1";
			txt説明.Text += "\r\n　 >AllPrint3.exe /p -l 文書リスト名 /page 1-2";
			txt説明.Text += "\r\n　 ※印刷ダイアログを表示した場合、初期値となります。";
			txt説明.Text += "\r\n　 ※指定ページが存在しない場合、印刷されません。";
			txt説明.Text += "\r\n　 ※ページ範囲を指定できない文書の場合、設定は無視されます。";
			txt説明.Text += "\r\n";
			txt説明.Text += "\r\n例8）INIファイル指定";
			txt説明.Text += "\r\n　 >AllPrint3.exe /ini iniファイル名";
			txt説明.Text += "\r\n";
			// The example relies on the Windows start /wait command, so the second print begins
			// only after the first process exits.
			txt説明.Text += "\r\n例9）コマンドの終了を待つ　Windowsのコマンドの機能です";
			txt説明.Text += "\r\n　 >start /wait AllPrint3.exe /printer プリンタ名１ /p 文書ファイル名１";
			txt説明.Text += "\r\n　 >start /wait AllPrint3.exe /printer プリンタ名２ /p 文書ファイル名２";
			txt説明.Text += "\r\n";
			txt説明.Text += "\r\n注意）文書ファイル名、文書リストファイル名はフルパスを「ダブルクォーテーション(\")」で";
			txt説明.Text += "\r\n　 　 囲む必要があります。";
			// The escapes \" and \\ show a literal quote and backslash, so the user sees a quoted
			// full path such as "C:\文書ファイル.txt".
			txt説明.Text += "\r\n　 >AllPrint3.exe \"C:\\文書ファイル.txt\" \"D:\\フォルダ１\\計算ファイル.xls\" ・・・";
			txt説明.Text += "\r\n注意）NoMsgを指定すると応答メッセージは表示されません。第一ボタンの動作が選択されます。";
			txt説明.Text += "\r\n　 　 但し、印刷アプリケーション（WORD,EXCEL等）により出力されるメッセージは抑止できません。";
		}
	}
}
