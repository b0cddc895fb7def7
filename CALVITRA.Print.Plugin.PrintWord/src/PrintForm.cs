/*
 * Adapts the shared print-settings dialog to the Word plugin. The constructor keeps the plugin,
 * then adds the plugin's extension list and the Word version to the window title. The overrides
 * run the base event wiring and OK handling first, then this class's own steps.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using CALVITRA.Print.Plugin;
using CALVITRA.CLib;

namespace CALVITRA.Print.Plugin.PrintWord
{
	/// <summary>
	/// 印刷設定フォーム画面クラス
	/// </summary>
	internal class PrintForm : PrintFormBase
	{
		#region メンバ
		/// <summary>印刷プラグイン</summary>
		private PrintWord	m_app;
		#endregion

		#region PrintFormの実装
		/// <summary>
		/// PrintFormクラスのコンストラクタです。
		/// </summary>
		internal PrintForm(PrintWord p_pw, bool p_blnPrint):base(p_pw,p_blnPrint)
		{
			m_app = p_pw;
			// Runs after m_app is set because the title reads from it. Before Word has started,
			// PrintAppVersion reads the default static WordInfo and shows "0".
			this.initForm();
		}

		/// <summary>
		/// 各イベントをセットする
		/// </summary>
		protected override void SetEvent()
		{
			base.SetEvent();
			SetCustomEvent();
		}

		protected override void OkButtonClick()
		{
			base.OkButtonClick();
			SetSettings();
		}
		#endregion

		#region 初期化処理
		/// <summary>
		/// 初期化項目
		/// </summary>
		private void initForm()
		{
			// 使用WORDシステム表示
			this.Text += "【" + m_app.Exten + "】 ･･･ WORD(" + m_app.PrintAppVersion + ")での印刷";
		}

		/// <summary>
		/// フォームの入力値を設定へ格納する処理
		/// </summary>
		private void SetSettings()
		{

		}

		/// <summary>
		/// カスタムイベントの設定処理
		/// </summary>
		private void SetCustomEvent()
		{

		}
		#endregion 初期化処理
	}
}
