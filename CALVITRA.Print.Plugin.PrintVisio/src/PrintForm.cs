/*
 * Adapts the shared print settings dialog to the Visio plugin. The constructor keeps the plugin,
 * then puts the handled extensions and the Visio version in the window title. Event wiring and OK
 * handling run the base class first, then this form's own hooks.
 */
using System.Drawing;
using System.Windows.Forms;
using CALVITRA.Print;
using CALVITRA.Print.Plugin;

namespace CALVITRA.Print.Plugin.PrintVisio	
{
	internal class PrintForm : PrintFormBase
	{
		#region private変数
        private PrintVisio m_app;
		#endregion

		#region コンストラクタ
		public PrintForm(PrintVisio pv,bool blnPrint):base(pv,blnPrint)
		{
			m_app=pv;
			initForm();
		}
		#endregion

		#region イベントハンドラ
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

		#region private関数
		/// <summary>
		/// PrintAppVersion comes from the version recorded when the plugin started Visio, so the
		/// title shows 0 if Visio has not been started yet.
		/// </summary>
		private void initForm()
		{
			//バインドのタイトル
			this.Text=this.Text+"【"+m_app.Exten+"】"+" ･･･ VISIO("+m_app.PrintAppVersion+")での印刷";
		}
		private void SetSettings()
		{
		}
		private void SetCustomEvent()
		{
		}
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PrintForm
			// 
			this.ClientSize = new System.Drawing.Size(490, 362);
			this.Name = "PrintForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
