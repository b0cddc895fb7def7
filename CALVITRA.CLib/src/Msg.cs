/*
 * Wraps MessageBox so every dialog in the program gets a caption made of a common prefix and the
 * kind of message, plus a fitting icon, behind one shared Msg object reached through getInstance.
 * A NoMsg switch turns all dialogs off. In that silent mode no box appears, the text goes to the
 * shared Log instead, and each method returns the answer its default button would have given.
 * Callers can therefore branch on the result the same way in silent runs. Errors and warnings
 * shown on screen are also logged when the matching bit of Log.Output is set, while information
 * and question boxes shown on screen are not logged.
 */
using System;
using System.Windows.Forms;

namespace CALVITRA.CLib
{
  public class Msg
  {
    // メッセージを非表示にするかどうか
    private bool m_NoMsg = false;

    #region インスタンス メソッド
    // シングルトンパターン
    private static Msg m_Msg = null;                    // シングルトンパターン用
    /// <summary>
    /// Caption prefix; each box title is this text followed by the kind of message, so an error box
    /// reads the prefix and then エラー.
    /// </summary>
    private static String C_SYSTEM_NAME = "[AllPrint]";     // タイトルの先頭

    /// <summary>
    /// インスタンス作成
    /// </summary>
    /// <returns>インスタンス</returns>
    public static Msg getInstance()
    {
      // インスタンスを取得する
      if (m_Msg == null)
      {
        // Created lazily on the first call; later calls return the same object, so a NoMsg setting
        // made by one caller applies to every caller.
        m_Msg = new Msg();
      }
      return m_Msg;
    }

    /// <summary>
    /// When true, every method below skips MessageBox.Show and logs the text instead; the default
    /// false means dialogs are shown.
    /// </summary>
    public Boolean NoMsg
    {
      get { return m_NoMsg; }
      set { m_NoMsg = value; }
    }

    /**
     * <summary>情報メッセージ表示</summary>
     * <param name="owner"    >オーナー</param>
     * <param name="strMsg"   >メッセージ</param>
     * <returns>DialogResult</returns>
     */
    public DialogResult Infomation(IWin32Window owner, string strMsg)
    {
      // Silent mode answers OK, the only button of this box.
      DialogResult ret = DialogResult.OK;
      if (!m_NoMsg)
      {
        ret = MessageBox.Show(owner,
                              strMsg,
                              C_SYSTEM_NAME + "情報",
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Information);
      }
      else
      {
        // In silent mode the text is logged at INFO level with an empty second argument, and OK is
        // still returned.
        Log.getInstance().Out(Log.LogInfo.INFO, "", strMsg);
      }

      return ret;
    }

    /**
     * <summary>エラーメッセージ表示</summary>
     * <param name="owner"    >オーナー</param>
     * <param name="strMsg"   >メッセージ</param>
     * <returns>DialogResult</returns>
     */
    public DialogResult ErrMsg(IWin32Window owner, string strMsg)
    {
      DialogResult ret = DialogResult.OK;
      if (!m_NoMsg)
      {
        // This box uses the overload that takes MessageBoxOptions, here ServiceNotification, with
        // the first button as default.
        ret = MessageBox.Show(strMsg,
                              C_SYSTEM_NAME + "エラー",
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Error,
                              MessageBoxDefaultButton.Button1,
                              MessageBoxOptions.ServiceNotification);

        Log lg = Log.getInstance();
        // The ERROR bit of Log.Output decides whether a shown error is also logged; in silent mode
        // it is always logged.
        if ((lg.Output & Log.ERROR) != 0)
        {
          Log.getInstance().Out(Log.LogInfo.ERROR, "", strMsg);
        }
      }
      else
      {
        Log.getInstance().Out(Log.LogInfo.ERROR, "", strMsg);
      }

      return ret;
    }

    /**
     * <summary>警告メッセージ表示</summary>
     * <param name="owner"    >オーナー</param>
     * <param name="strMsg"   >メッセージ</param>
     * <returns>DialogResult</returns>
     */
    public DialogResult Warning(IWin32Window owner, string strMsg)
    {
      DialogResult ret = DialogResult.OK;
      if (!m_NoMsg)
      {
        ret = MessageBox.Show(owner,
                              strMsg,
                              C_SYSTEM_NAME + "警告",
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Warning);

        Log lg = Log.getInstance();
        // The WARING bit of Log.Output decides whether a shown warning is also logged; in silent
        // mode it is always logged.
        if ((lg.Output & Log.WARING) != 0)
        {
          Log.getInstance().Out(Log.LogInfo.WARING, "", strMsg);
        }
      }
      else
      {
        Log.getInstance().Out(Log.LogInfo.WARING, "", strMsg);
      }

      return ret;
    }

    /// <summary>
    /// OK/ｷｬﾝｾﾙメッセージ表示(default ボタンOK)
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="strMsg"></param>
    /// <returns></returns>
    public DialogResult MsgOkCancel(IWin32Window owner, string strMsg)
    {
      // Silent mode returns OK, the default button of this box.
      DialogResult ret = DialogResult.OK;

      if (!m_NoMsg)
      {
        ret = MessageBox.Show(owner,
                              strMsg,
                              C_SYSTEM_NAME + "確認",
                              MessageBoxButtons.OKCancel,
                              MessageBoxIcon.Question);
      }
      else
      {
        // The logged text is the message, a newline and the enum name of ret, for example the
        // message followed by a line reading OK.
        Log.getInstance().Out(Log.LogInfo.INFO, "", strMsg + "\n" + ret);
      }

      return ret;
    }

    /// <summary>
    /// OK/ｷｬﾝｾﾙメッセージ表示
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="strMsg"></param>
    /// <param name="defaultButton"></param>
    /// <returns></returns>
    public DialogResult MsgOkCancel(IWin32Window owner, string strMsg, MessageBoxDefaultButton defaultButton)
    {
      // The silent answer follows the default button: Button2 gives Cancel, and Button1 or any
      // other value gives OK, so Button3 also yields OK.
      DialogResult ret = (defaultButton == MessageBoxDefaultButton.Button2) ? DialogResult.Cancel : DialogResult.OK;

      if (!m_NoMsg)
      {
        // The icon here is Warning, while the two-argument overload uses Question.
        ret = MessageBox.Show(owner,
                              strMsg,
                              C_SYSTEM_NAME + "確認",
                              MessageBoxButtons.OKCancel,
                              MessageBoxIcon.Warning,
                              defaultButton);
      }
      else
      {
        Log.getInstance().Out(Log.LogInfo.INFO, "", strMsg + "\n" + ret);
      }

      return ret;
    }

    /// <summary>
    /// YES/NOメッセージ表示(default ボタンYES)
    /// ※注意：タスクトレイへしまうと全体メッセージに戻る
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="strMsg"></param>
    /// <returns></returns>
    public DialogResult MsgYesNo(IWin32Window owner, string strMsg)
    {
      // Silent mode answers Yes, the first and default button of a Yes/No box.
      DialogResult ret = DialogResult.Yes;

      if (!m_NoMsg)
      {
        ret = MessageBox.Show(owner,
                              strMsg,
                              C_SYSTEM_NAME + "確認",
                              MessageBoxButtons.YesNo,
                              MessageBoxIcon.Warning);
      }
      else
      {
        // Logged at INFO with the assumed answer appended, so the log shows which branch a silent
        // run took.
        Log.getInstance().Out(Log.LogInfo.INFO, "", strMsg + "\n" + ret);
      }

      return ret;
    }

    /// <summary>
    /// YES/NOメッセージ表示
    /// ※注意：タスクトレイへしまうと全体メッセージに戻る
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="strMsg"></param>
    /// <param name="defaultButton"></param>
    /// <returns></returns>
    public DialogResult MsgYesNo(IWin32Window owner, string strMsg, MessageBoxDefaultButton defaultButton)
    {
      // Button2 maps to No; every other default button, including Button1 and Button3, maps to
      // Yes.
      DialogResult ret = (defaultButton == MessageBoxDefaultButton.Button2) ? DialogResult.No : DialogResult.Yes;

      if (!m_NoMsg)
      {
        ret = MessageBox.Show(owner,
                              strMsg,
                              C_SYSTEM_NAME + "確認",
                              MessageBoxButtons.YesNo,
                              MessageBoxIcon.Warning,
                              defaultButton);
      }
      else
      {
        Log.getInstance().Out(Log.LogInfo.INFO, "", strMsg + "\n" + ret);
      }

      return ret;
    }

    /// <summary>
    /// YES/NO/ｷｬﾝｾﾙメッセージ表示(default ボタンYES)
    /// ※注意：タスクトレイへしまうと全体メッセージに戻る
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="strMsg"></param>
    /// <returns></returns>
    public DialogResult MsgYesNoCancel(IWin32Window owner, string strMsg)
    {
      // Silent mode answers Yes, matching the Button1 default passed to MessageBox.Show below.
      DialogResult ret = DialogResult.Yes;

      if (!m_NoMsg)
      {
        ret = MessageBox.Show(owner,
                              strMsg,
                              C_SYSTEM_NAME + "確認",
                              MessageBoxButtons.YesNoCancel,
                              MessageBoxIcon.Warning,
                              MessageBoxDefaultButton.Button1);
      }
      else
      {
        Log.getInstance().Out(Log.LogInfo.INFO, "", strMsg + "\n" + ret);
      }

      return ret;
    }

    /// <summary>
    /// YES/NO/ｷｬﾝｾﾙメッセージ表示
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="strMsg"></param>
    /// <param name="defaultButton"></param>
    /// <returns></returns>
    public DialogResult MsgYesNoCancel(IWin32Window owner, string strMsg, MessageBoxDefaultButton defaultButton)
    {
      // Yes is the starting value, so a default button other than Button1, Button2 or Button3
      // still yields Yes in silent mode.
      DialogResult ret = DialogResult.Yes;
      // Each of the three buttons maps to the answer at its position: Button1 gives Yes, Button2
      // gives No, Button3 gives Cancel.
      if (defaultButton == MessageBoxDefaultButton.Button1)
      {
        ret = DialogResult.Yes;
      }
      else if (defaultButton == MessageBoxDefaultButton.Button2)
      {
        ret = DialogResult.No;
      }
      else if (defaultButton == MessageBoxDefaultButton.Button3)
      {
        ret = DialogResult.Cancel;
      }

      if (!m_NoMsg)
      {
        ret = MessageBox.Show(owner,
                              strMsg,
                              C_SYSTEM_NAME + "確認",
                              MessageBoxButtons.YesNoCancel,
                              MessageBoxIcon.Warning,
                              defaultButton);
      }
      else
      {
        // Logged at INFO with the chosen answer appended, for example the message then Cancel when
        // Button3 was given.
        Log.getInstance().Out(Log.LogInfo.INFO, "", strMsg + "\n" + ret);
      }

      return ret;
    }
    #endregion
  }
}
