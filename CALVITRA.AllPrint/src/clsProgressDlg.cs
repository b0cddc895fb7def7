/*
 * A modeless progress window with a label, a bar and one button that a long loop updates as it
 * works, checking Canceled between steps. The caller sets Minimum, Maximum, Title and the owner
 * form, calls Show, then sets Value and Message as items finish. Setting Value, Title or Message
 * runs pending window messages, so a click on the button is handled during the loop and only
 * raises the Canceled flag. Dispose closes and frees the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALVITRA.AllPrint
{
	/// <summary>
	/// 進捗ダイアログ（モードレス）。ボタンを押すと Canceled が true になる。
	/// 値やメッセージを設定するたびにメッセージを処理するので、ループ中でもボタンが効く。
	/// </summary>
	public class clsProgressDlg : IDisposable
	{
		private Form m_form;
		private ProgressBar m_bar;
		private Label m_lbl;
		private Button m_btn;
		/// <summary>
		/// Held until Show, which is the only place it is given to the form, so it must be set
		/// before Show.
		/// </summary>
		private Form m_owner;
		/// <summary>
		/// Only the button handler and the Canceled setter change this; the loop must read it.
		/// </summary>
		private bool m_blnCanceled = false;

		public clsProgressDlg() {
			m_form = new Form();
			m_form.FormBorderStyle = FormBorderStyle.FixedDialog;
			// With no control box the window has no close button, so the button is the only way to
			// cancel.
			m_form.ControlBox = false;
			m_form.ShowInTaskbar = false;
			m_form.StartPosition = FormStartPosition.CenterScreen;
			m_form.ClientSize = new Size(400, 110);
			m_lbl = new Label();
			m_lbl.SetBounds(10, 8, 380, 40);
			m_bar = new ProgressBar();
			m_bar.SetBounds(10, 50, 380, 20);
			m_btn = new Button();
			m_btn.SetBounds(300, 78, 90, 25);
			m_btn.Text = "キャンセル";
			m_btn.Click += new EventHandler(EV_btn_Click);
			m_form.Controls.AddRange(new Control[] { m_lbl, m_bar, m_btn });
		}

		private void EV_btn_Click(object sender, EventArgs e) {
			m_blnCanceled = true;
		}

		private void Pump() {
			// Before Show the form is hidden, so setting values then processes no messages.
			if (m_form.Visible) Application.DoEvents();
		}

		public int Minimum {
			get { return m_bar.Minimum; }
			set { m_bar.Minimum = value; }
		}
		public int Maximum {
			get { return m_bar.Maximum; }
			set { m_bar.Maximum = value; }
		}
		/// <summary>Minimum..Maximum に収める</summary>
		public int Value {
			get { return m_bar.Value; }
			// ProgressBar throws on a value outside its range, so the value is clamped first: with
			// 0..100, 150 becomes 100 and -5 becomes 0.
			set { m_bar.Value = Math.Max(m_bar.Minimum, Math.Min(m_bar.Maximum, value)); Pump(); }
		}
		public string Title {
			set { m_form.Text = value; Pump(); }
		}
		public string Message {
			set { m_lbl.Text = value; Pump(); }
		}
		public string ButtonName {
			// Unlike the other setters this one does not pump messages.
			set { m_btn.Text = value; }
		}
		public Form ownerForm {
			set { m_owner = value; }
		}
		public Form progressForm {
			get { return m_form; }
		}
		public bool Canceled {
			get { return m_blnCanceled; }
			// Settable so the flag can be cleared before the dialog is reused.
			set { m_blnCanceled = value; }
		}

		public void Show() {
			if (m_owner != null) m_form.Owner = m_owner;
			m_form.Show();
			// Lets the new window paint at once, before the caller's loop starts.
			Application.DoEvents();
		}

		public bool IsShow() {
			return m_form.Visible;
		}

		public void Dispose() {
			// After this the window cannot be shown again.
			m_form.Close();
			m_form.Dispose();
		}
	}
}
