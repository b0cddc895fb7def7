using System.Windows.Forms;

using CALVITRA.Print.Plugin;


namespace CALVITRA.Print.Plugin.PrintHtml
{
	/// <summary>
	/// IE印刷の設定フォーム
	/// </summary>
	internal class PrintForm
		: PrintFormBase
	{
		/// <summary>
		/// 印刷プラグイン
		/// </summary>
		private PrintHtml m_app;

		/// <summary>
		/// p_blnPrint selects between print confirmation and settings mode. It is passed through to
		/// PrintFormBase.
		/// </summary>
		public PrintForm(PrintHtml p_ph, bool p_blnPrint)
			: base(p_ph, p_blnPrint)
		{
			m_app = p_ph;
			initForm();
		}

		/// <summary>
		/// イベントを設定します。
		/// </summary>
		protected override void SetEvent()
		{
			base.SetEvent();
			SetCustomEvent();
		}

		/// <summary>
		/// OKボタン押下時の処理
		/// </summary>
		protected override void OkButtonClick()
		{
			// The base handling runs first, and then SetSettings, which is currently empty.
			base.OkButtonClick();
			SetSettings();
		}

		/// <summary>
		/// フォームの初期化を行います。
		/// </summary>
		private void initForm()
		{
			// Appends the supported extensions from Exten to whatever title the base form set.
			this.Text = this.Text + "【" + m_app.Exten + "】 ･･･ IEでの印刷";
		}

		/// <summary>
		/// 設定を反映します。
		/// </summary>
		private void SetSettings()
		{
		}

		/// <summary>
		/// 独自のイベントを設定します。
		/// </summary>
		private void SetCustomEvent()
		{
		}
	}
}
