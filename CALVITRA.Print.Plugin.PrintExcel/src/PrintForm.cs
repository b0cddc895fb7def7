/*
 * Adds an "Active sheet only" print option to the base print dialog for the Excel print plugin and
 * remembers it between uses. The constructor runs the base setup, then initForm, which changes the
 * title, shows the option and restores its last value from the optional property "PrintActive".
 * When OK is pressed, the base processing runs first, then SetSettings writes the option back as
 * "TRUE" or "FALSE".
 */
using System;
using System.Windows.Forms;

using CALVITRA.CLib;
using CALVITRA.Print.JobCtl;

namespace CALVITRA.Print.Plugin.PrintExcel
{
	/// <summary>
	/// Excel印刷プラグインの印刷ダイアログクラス
	/// 基本クラスは、PrintFormBaseクラス
	/// </summary>
	internal class PrintForm : PrintFormBase
	{
		/// <summary>EXCEL印刷プラグイン</summary>
		private PrintExcel m_app;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="pe">EXCEL印刷プラグイン</param>
		/// <param name="p_blnPrint">True:印刷実行　False:印刷設定表示</param>
		public PrintForm(PrintExcel pe, bool p_blnPrint) : base(pe, p_blnPrint)
		{
			// This must be assigned before initForm, which reads Exten and PrintAppVersion from it
			// for the title.
			m_app = pe;

			// フォーム初期化
			initForm();
		}

		//====================================================================================================

		/// <summary>
		/// イベント設定
		/// </summary>
		protected override void SetEvent()
		{
			// 基底クラスのイベント設定を実施
			base.SetEvent();

			// 独自入力のイベント設定を実施
			SetCustomEvent();
		}

		/// <summary>
		/// OKボタンクリック
		/// </summary>
		protected override void OkButtonClick()
		{
			// 基底クラスのOKボタン処理を実施
			base.OkButtonClick();

			// 独自設定の保存を実施
			SetSettings();
		}

		//====================================================================================================

		#region 初期化処理関連

		/// <summary>
		/// フォーム初期化
		/// </summary>
		private void initForm()
		{
			// フォームテキスト設定
			this.Text = this.Text + "【" + m_app.Exten + "】 ･･･ EXCEL(" + m_app.PrintAppVersion + ")での印刷";

			// その他（Active Sheet印刷）オプション表示
			rdo印刷ページ_その他.Visible = true;
			// The base dialog's "other" radio button is reused as the active-sheet option.
			rdo印刷ページ_その他.Text = "Activeシートのみ印刷";

			// 前回値
			if (g_ipp.getOptProperty("PrintActive").Equals("TRUE"))
			{
				// Only the exact string "TRUE" restores the choice; any other stored value leaves
				// the base default selection.
				rdo印刷ページ_その他.Checked = true;
				// 印刷設定が初期値でないと印刷範囲が機能しない（使用不可にする）
				txt印刷範囲.Enabled = false;
			}
		}

		#endregion

		//====================================================================================================

		#region 処理設定関連

		/// <summary>
		/// 独自設定保存処理
		/// </summary>
		private void SetSettings()
		{
			// Both branches write the flag, so a later opening restores whichever choice was made
			// here.
			if (rdo印刷ページ_その他.Checked)
			{
				g_ipp.setOptProperty("PrintActive", "TRUE");
			}
			else
			{
				g_ipp.setOptProperty("PrintActive", "FALSE");
			}
		}

		#endregion

		//====================================================================================================

		#region イベント処理

		/// <summary>
		/// 独自入力のイベント設定
		/// </summary>
		private void SetCustomEvent()
		{
		}

		#endregion
	}
}
