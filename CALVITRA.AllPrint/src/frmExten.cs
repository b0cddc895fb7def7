/*
 * A modal dialog for adding or editing an extension entry: the extension and two commands, a print
 * command and an editor command. The caller fills and reads the public text boxes. Register closes
 * the dialog with OK only when the entry passes the checks, and Cancel closes it with Cancel.
 * Typing in the extension box is filtered key by key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CALVITRA.CLib;

namespace CALVITRA.AllPrint
{
	/// <summary>
	/// 拡張子の関連付け（追加・編集）ダイアログ
	/// コマンドは "実行ファイル" オプション（<filename> <printer> を置換）の形式
	/// </summary>
	public class frmExten : Form
	{
		/// <summary>
		/// These text boxes are public so the caller can fill them before showing the dialog and
		/// read them after OK.
		/// </summary>
		public TextBox txt拡張子 = new TextBox();
		public TextBox txt印刷時起動コマンド = new TextBox();
		public TextBox txt編集エディタ = new TextBox();
		public Button btn登録 = new Button();
		private Button btnキャンセル = new Button();
		private string m_strTitle = "拡張子の関連付け";

		public frmExten() {
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(460, 140);
			string[] labels = { "拡張子", "印刷時起動コマンド", "編集エディタ" };
			TextBox[] boxes = { txt拡張子, txt印刷時起動コマンド, txt編集エディタ };
			for (int i = 0; i < boxes.Length; i++) {
				Label lbl = new Label();
				lbl.Text = labels[i];
				lbl.SetBounds(10, 12 + i * 30, 120, 20);
				boxes[i].SetBounds(130, 10 + i * 30, 320, 20);
				Controls.Add(lbl);
				Controls.Add(boxes[i]);
			}
			txt拡張子.KeyPress += new KeyPressEventHandler(EV_txt拡張子_KeyPress);
			btn登録.SetBounds(270, 105, 85, 25);
			btn登録.Click += new EventHandler(EV_btn登録_Click);
			btnキャンセル.Text = "ｷｬﾝｾﾙ";
			// In a modal dialog this closes the form with Cancel. The Register button has no
			// DialogResult, so a failed check leaves the dialog open.
			btnキャンセル.DialogResult = DialogResult.Cancel;
			btnキャンセル.SetBounds(365, 105, 85, 25);
			Controls.Add(btn登録);
			Controls.Add(btnキャンセル);
			AcceptButton = btn登録;
			CancelButton = btnキャンセル;
			Text = m_strTitle;
		}

		public string WinTitle {
			get { return m_strTitle; }
			// Sets the field and the caption together, so WinTitle and Text stay the same.
			set { m_strTitle = value; Text = value; }
		}

		private void EV_txt拡張子_KeyPress(object sender, KeyPressEventArgs e) {
			// Blocks '.', so the extension is typed without its dot. It also blocks characters not
			// allowed in file names. Control characters pass, so Backspace still works.
			if (e.KeyChar == '.' || !Lib.IsFileNameChar(e.KeyChar)) e.Handled = true;
		}

		/// <summary>
		/// コマンドは空か、"で囲んだ実行ファイルで始まること（Link.GetExe の形式）
		/// </summary>
		private static bool IsCommand(string cmd) {
			// For example "\"C:\\x.exe\" <filename>" passes because it starts with a quote and has
			// a closing quote at index 2 or later. "\"a\"" also passes, while "\"\"" and a lone
			// space fail, since the text is not trimmed.
			return cmd.Length == 0 || (cmd.Length > 2 && cmd.StartsWith("\"") && cmd.IndexOf("\"", 2) > 0);
		}

		private void EV_btn登録_Click(object sender, EventArgs e) {
			// Trimmed, so an extension of spaces alone counts as empty.
			if (txt拡張子.Text.Trim().Length == 0) {
				Msg.getInstance().ErrMsg(this, "拡張子を入力してください。");
			} else if (!IsCommand(txt印刷時起動コマンド.Text) || !IsCommand(txt編集エディタ.Text)) {
				Msg.getInstance().ErrMsg(this, "コマンドは実行ファイルを\"で囲んで入力してください。");
			} else {
				// Setting DialogResult on a modal form closes it and returns OK to ShowDialog.
				DialogResult = DialogResult.OK;
			}
		}
	}
}
