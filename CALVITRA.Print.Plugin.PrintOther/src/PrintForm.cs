/*
 * Confirmation and settings dialog for the PrintOther plugin. It builds on PrintFormBase, passing
 * it the plugin and a print flag, and keeps the plugin so the title can show its extension. Event
 * setup and OK handling each run the base behaviour first and then this class's own step.
 */
using System.Windows.Forms;
using System.Drawing.Printing;
using CALVITRA.CLib;
using CALVITRA.Print.Plugin;

namespace CALVITRA.Print.Plugin.PrintOther
{
    class PrintForm : PrintFormBase
    {
        /// <summary>
        /// アプリケーションクラス
        /// </summary>
        private PrintOther m_app;

        /// <summary>
        /// PrintFormクラスの初期化
        /// </summary>
        /// <param name="p_po"></param>
        public PrintForm(PrintOther p_po, bool p_blnPrint)
            :base(p_po, p_blnPrint)
        {
            // initForm reads m_app.Exten, so this assignment must come before that call.
            m_app = p_po;
            initForm();
        }

        /// <summary>
        /// 各イベントを実装する
        /// </summary>
        protected override void SetEvent()
        {
            base.SetEvent();
            SetCustomEvent();
        }

        /// <summary>
        /// OKボタンが押下された場合
        /// </summary>
        protected override void OkButtonClick()
        {
            base.OkButtonClick();
            // Runs after base.OkButtonClick, so this class's settings step always follows the base
            // handling of the click.
            SetSettings();
        }

        /// <summary>
        /// 印刷確認画面を初期化します
        /// </summary>
        private void initForm()
        {
            // Exten returns the constant "*", so the title gains 【*】 followed by the label text.
            this.Text += "【" + m_app.Exten + "】 ･･･ PRINT動詞を持つ拡張子の印刷";
        }

        /// <summary>
        /// プライベートな印刷設定を行います
        /// </summary>
        private void SetSettings()
        {
        }
        /// <summary>
        /// コンポーネントに対しイベントを設定する
        /// </summary>
        private void SetCustomEvent()
        {
        }
    }
}
