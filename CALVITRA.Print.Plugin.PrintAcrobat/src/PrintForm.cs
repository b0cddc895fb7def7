/*
 * Settings dialog for the PDF plugin, built on PrintFormBase with the plugin instance passed
 * through. The title is built from the plugin's extension and the AppName that PrintAcrobat
 * assigns. Each assignment to AppName rebuilds the title. The OK and event hooks call the base
 * behaviour first and then this class's own steps.
 */
using System.Windows.Forms;

using CALVITRA.CLib;
using CALVITRA.Print.Plugin;

namespace CALVITRA.Print.Plugin.PrintAcrobat
{
	/// <summary>
	/// PrintFormBaseを継承した印刷設定フォームです
	/// </summary>
	internal class PrintForm : PrintFormBase
	{
		/// <summary>
		/// 印刷を実行するAcrobat名
		/// </summary>
		public string AppName
		{
			set
			{
				// The field is stored before initForm runs, because initForm reads it to rebuild
				// the title.
				this.m_AppName = value;
				initForm();
			}
			get
			{
				return this.m_AppName;
			}
		}
		//変数
		private PrintAcrobat m_app;
		private string m_AppName = "";
		public PrintForm(PrintAcrobat p_pa, bool p_blnPrint):base(p_pa, p_blnPrint)
		{
			m_app = p_pa;
			// アプリケーションに合わせたフォームの生成
			initForm();

		}

		/// <summary>
		/// アプリケーション名からフォームを初期化
		/// </summary>
		private void initForm()
		{
			// For example, the pdf extension with AppName "Acrobat" gives 印刷設定【pdf】 ･･･
			// Acrobatでの印刷.
			this.Text = "印刷設定【"+m_app.Exten+"】 ･･･ "+m_AppName+"での印刷";
		}

		/// <summary>
		/// Acrobat固有の印刷設定の設定
		/// </summary>
		private void SetSettings()
		{
		}

		#region override用メソッド
		/// <summary>
		/// フォームイベント設定
		/// </summary>
		protected override void SetEvent() 
		{
			base.SetEvent();
			SetCustomEvent();
		}
	
		/// <summary>
		/// Clickイベントメソッド
		/// </summary>
		protected override void OkButtonClick()
		{
			// The base handling runs first, and SetSettings runs after it.
			base.OkButtonClick();
			SetSettings();
		}
		#endregion
		#region イベント定義
		/// <summary>
		/// 各フォーム毎のイベント定義
		/// </summary>
		private void SetCustomEvent()
		{

		}
		#endregion

	}
}
