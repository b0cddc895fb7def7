using System.Drawing.Printing;
using System.Windows.Forms;

using CALVITRA.Print.Plugin;

namespace CALVITRA.Print.Plugin.PrintCommand
{
	/// <summary>
	/// PrintForm の概要の説明です。
	/// </summary>
	internal class PrintForm : PrintFormBase
	{
		private PrintCommand	m_app;
		/// <summary>
		/// このクラスのコンストラクタ
		/// </summary>
		/// <param name="p_po">PrintCommandクラス</param>
		public PrintForm(PrintCommand p_po, bool p_blnPrint):base(p_po, p_blnPrint)
		{
			m_app = p_po;
			initForm();
		}

		/// <summary>
		/// イベント処理をセットする
		/// </summary>
		protected override void SetEvent()
		{
			// The base handlers are wired first, then the custom ones.
			base.SetEvent();
			SetCustomEvent();
		}

		/// <summary>
		/// OKボタンを押したとき
		/// </summary>
		protected override void OkButtonClick()
		{
			// The base handling runs first and the local settings are applied after it.
			base.OkButtonClick();
			SetSettings();
		}

		/// <summary>
		/// 初期設定
		/// </summary>
		private void initForm()
		{
			// The extension label is appended to the title that the base form sets, so this must
			// run after the base constructor.
			this.Text = this.Text + "【" + m_app.Exten + "】 ･･･ 登録コマンドでの印刷";
		}

		/// <summary>
		///　プロパティの値を制御クラスに設定する
		/// </summary>
		private void SetSettings()
		{
		}

		#region フォーム イベントハンドラ

		/// <summary>
		/// カスタムイベント設定
		/// </summary>
		private void SetCustomEvent()
		{
		}

		#endregion
	}
}
