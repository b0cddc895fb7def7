/*
 * Prints a file by launching it through the Windows shell with the "print" or "printto" verb
 * registered for its file type. The caller sets FileName, OwnerForm, PrtWatch and Confirm, and
 * optionally the two allowed options, then calls PrintOut. PrintOut stops the printer watch and
 * may show a PrintForm confirmation. It switches the default printer when the PrinterName option
 * names another printer, restarts the watch on the resulting default, raises PrintStart and starts
 * the shell process. It then waits for that process and, in a finally block, restores the original
 * default printer and raises PrintEnd. Option values are kept in a Hashtable that only accepts the
 * names in PROPERTY_OPT_LIST.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALVITRA.Print.Plugin;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using CALVITRA.Print.JobCtl;
using CALVITRA.CLib;

namespace CALVITRA.Print.Plugin.PrintOther
{
    /// <summary>
    /// PRINT動詞を持つ拡張子の文書用の印刷アプリケーションクラスです。
    /// </summary>
    public class PrintOther : CALVITRA.Print.Plugin.IPrintPlugin, IDisposable
    {
        #region 定数宣言

        /// <summary>
        /// プロパティ指定が可能な名称のリスト
        /// </summary>
        private readonly string[] PROPERTY_OPT_LIST = { "印刷範囲", "PrinterName" };

        /// <summary>
        /// Returned by Exten and appended to the PrintForm title.
        /// </summary>
        private const string EXTEN = "*";

        //ジョブスキャン開始待ちタイムアウト時間(ms)
        private const int DEFAULT_JOB_SCAN_START_TIMEOUT = 180000;
        //ジョブスキャン終了待ちタイムアウト時間(ms)
        private const int DEFAULT_JOB_SCAN_END_TIMEOUT = 1800000;
        //ジョブスキャンインターバル(ms)
        private const int DEFAULT_JOB_SCAN_INTERVAL = 30;

        #endregion

        #region メンバ変数

        /// <summary>
        /// 印刷確認設定
        /// </summary>
        private bool m_blnConfirm;
        /// <summary>
        /// バッチ印刷する時に対象となるファイルの名称
        /// </summary>
        private string m_strFileName;
        /// <summary>
        /// コマンドラインからファイルを渡された時の印刷モードで印刷する場合のコマンドライン引数
        /// </summary>
        private string m_strCommandLine;
        /// <summary>
        /// バッチ印刷する時に親となるForm
        /// </summary>
        private System.Windows.Forms.Form m_Form;
        /// <summary>
        /// 連続バッチ印刷時に印刷ダイアログの
        /// 「このメッセージを表示しない」を
        /// チェックした時に設定するフラグ
        /// </summary>
        private bool m_blnNextNotConfirm;
        /// <summary>
        /// バッチ印刷する時に対象となるファイルの総ページ数
        /// </summary>
        private int m_intTotalPage;
        /// <summary>
        /// バッチ印刷する時に対象となるファイルの更新日時
        /// </summary>
        private DateTime m_dtUpdateTime;
        /// <summary>
        /// 成功したページを引き継ぐか
        /// </summary>
        private bool m_bln印刷ページを引き継ぐ;

        /// <summary>
        /// プロパティ用のハッシュ
        /// </summary>
        private Hashtable m_htOptProperty;
        /// <summary>
        /// 印刷フォルダ監視
        /// </summary>
        private PrinterWatch m_pw;
        #endregion

        #region プロパティ

        /// <summary>
        /// 印刷開始イベント
        /// </summary>
        public event EventHandler PrintStart;
        /// <summary>
        /// 印刷終了イベント
        /// </summary>
        public event EventHandler PrintEnd;
        /// <summary>
        /// 印刷キャンセルイベント
        /// </summary>
        public event EventHandler PrintCancel;
        /// <summary>
        /// 印刷中止イベント
        /// </summary>
        public event EventHandler PrintAbort;
        /// <summary>ジョブスキャン開始待ち時間(ms)</summary>
        private int m_jobScanStartTimeout = DEFAULT_JOB_SCAN_START_TIMEOUT;
        /// <summary>ジョブスキャン終了待ち時間(ms)</summary>
        private int m_jobScanEndTimeout = DEFAULT_JOB_SCAN_END_TIMEOUT;
        /// <summary>ジョブスキャンインターバル(ms)</summary>
        private int m_jobScanInterval = DEFAULT_JOB_SCAN_INTERVAL;

        #endregion

        #region コンストラクタ・デストラクタ

        /// <summary>
        /// PrintOtherクラスの新しいインスタンスを初期化します。
        /// </summary>
        public PrintOther()
        {
            // The same reset as init(), except that it also clears CommandLine and OwnerForm;
            // Confirm and SucceedPrintPage are left at their default of false.
            m_strFileName = "";
            m_strCommandLine = "";
            m_Form = null;
            m_blnNextNotConfirm = false;
            m_intTotalPage = 0;
            m_dtUpdateTime = new DateTime();
            m_htOptProperty = new Hashtable();
            // PROPERTY_OPT_LIST is initialised before this body runs, so IsProperty accepts these
            // names. Seeding both with "" makes PropertyOptNames list them and makes
            // IsOptionProperty true.
            setOptProperty("印刷範囲", "");
            setOptProperty("PrinterName", "");
        }

        /// <summary>
        /// リソースを開放する
        /// </summary>
        public void Dispose()
        {
            
        }
        #endregion

        /// <summary>
        /// バッチ印刷する時に対象となるファイルの
        /// フルパスを取得/設定します
        /// </summary>
        public string FileName
        {
            get
            {
                return m_strFileName;
            }
            set
            {
                m_strFileName = value;
            }
        }

        /// <summary>
        /// バッチ印刷する時に親となるFormを
        /// 取得/設定します
        /// </summary>
        public System.Windows.Forms.Form OwnerForm
        {
            get
            {
                return m_Form;
            }
            set
            {
                m_Form = value;
            }
        }

        /// <summary>
        /// 印刷対象とする拡張子を取得します
        /// </summary>
        public string Exten
        {
            get 
            {
                return EXTEN;
            }
        }

        /// <summary>
        /// コマンドラインから渡された印刷パラメータを取得/設定します
        /// </summary>
        public String CommandLine
        {
            get
            {
                return m_strCommandLine;
            }
            set
            {
                m_strCommandLine = value;
            }
        }

        /// <summary>
        /// 印刷プラグインのコメントを取得します
        /// </summary>
        public string Comment
        {
            get
            {
                return "PRINT動詞を持つ拡張子を印刷します。";
            }
        }

        /// <summary>
        /// 印刷プラグインのバージョンを取得します
        /// </summary>
        public string Version
        {
            get
            {
                Assembly myAssembly = Assembly.GetExecutingAssembly();
                System.Version myVersion = myAssembly.GetName().Version;
                return myVersion.ToString();
            }
        }

        /// <summary>
        /// 印刷アプリケーションのバージョンを取得します
        /// </summary>
        public string PrintAppVersion
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// 印刷ページ数を取得/設定します
        /// </summary>
        public int TotalPage
        {
            get
            {
                return m_intTotalPage;
            }
            set
            {
                m_intTotalPage = value;
            }
        }

        /// <summary>
        /// バッチ印刷する時に対象となるファイルの
        /// 更新日時を取得/設定します
        /// </summary>
        public DateTime UpdateTime
        {
            get
            {
                return m_dtUpdateTime;
            }
            set
            {
                m_dtUpdateTime = value;
            }
        }

        /// <summary>
        /// 設定可能なすべてのプロパティ名の配列
        /// </summary>
        public string[] PropertyOptNames
        {
            get
            {
                // The names come out in the Hashtable's internal order, not in the order they were
                // added.
                string[] names = new string[m_htOptProperty.Count];
                m_htOptProperty.Keys.CopyTo(names, 0);
                return names;
            }
        }

        /// <summary>
        /// 設定文字列は指定できないため常に空文字
        /// </summary>
        public string SetString
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// 汎用の印刷プロパティが存在するか
        /// </summary>
        public bool IsOptionProperty
        {
            get
            {
                // After the constructor or init the table holds the two seeded names, so this
                // returns true unless the table has been emptied elsewhere.
                if (m_htOptProperty.Count <= 0)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 次回からの確認ダイアログ表示設定を取得/設定します
        /// </summary>
        public bool NextNotConfirm
        {
            get
            {
                return m_blnNextNotConfirm;
            }
            set
            {
                m_blnNextNotConfirm = value;
            }
        }

        /// <summary>
        /// 確認ダイアログの表示を取得/設定します
        /// </summary>
        public bool Confirm
        {
            get
            {
                return m_blnConfirm;
            }
            set
            {
                m_blnConfirm = value;
            }
        }

        /// <summary>
        /// 成功したページを引き継ぐか
        /// </summary>
        public bool SucceedPrintPage
        {
            get
            {
                return m_bln印刷ページを引き継ぐ;
            }
            set
            {
                m_bln印刷ページを引き継ぐ = value;
            }
        }

        /// <summary>
        /// 印刷フォルダ監視
        /// </summary>
        public PrinterWatch PrtWatch
        {
            get
            {
                return m_pw;
            }
            set
            {
                m_pw = value;
            }
        }
        /// <summary>
        /// ジョブスキャン開始待ち時間を設定/取得する
        /// 0以上の整数のみ指定可能
        /// </summary>
        public int JobScanStartTimeout
        {
            // PrintOut passes DEFAULT_JOB_SCAN_START_TIMEOUT itself to WaitForExit rather than
            // reading this value.
            get { return m_jobScanStartTimeout; }
            set
            {
                // 0 is accepted; only negative values throw.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("JobScanStartTimeoutは0以上の整数のみ指定可能です。");
                }
                m_jobScanStartTimeout = value; 
            }
        }

        /// <summary>
        /// ジョブスキャン終了待ち時間を設定/取得する
        /// 0以上の整数のみ指定可能
        /// </summary>
        public int JobScanEndTimeout
        {
            get { return m_jobScanEndTimeout; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("JobScanEndTimeoutは0以上の整数のみ指定可能です。");
                }
                m_jobScanEndTimeout = value; 
            }
        }

        /// <summary>
        /// ジョブスキャンインターバルを設定/取得する
        /// 100の倍数の正の整数のみ指定可能
        /// </summary>
        public int JobScanInterval 
        {
            get { return m_jobScanInterval; }
            set
            {
                // Accepts 100, 200 and so on; 0, -100 and 150 throw. The default of 30 cannot be
                // set through this setter.
                if (value < 1 || value % 100 != 0)
                {
                    throw new ArgumentOutOfRangeException("JobScanIntervalは100の倍数の正の整数のみ指定可能です。");
                }
                m_jobScanInterval = value;
            }
        }

        #region メソッド
        /// <summary>
        /// 印刷の初期化を行います
        /// </summary>
        public void init()
        {
            // Resets only the per-file state; Confirm, CommandLine, OwnerForm, PrtWatch,
            // SucceedPrintPage and the scan timeouts keep their values.
            m_strFileName = "";
            m_blnNextNotConfirm = false;
            m_intTotalPage = 0;
            m_dtUpdateTime = new DateTime();
            // Clear and then reseed, so every earlier option value goes back to "" while both
            // names stay listed.
            m_htOptProperty.Clear();
            setOptProperty("印刷範囲", "");
            setOptProperty("PrinterName", "");
        }

        /// <summary>
        /// バージョン情報を表示します
        /// </summary>
        public void Show()
        {
            Msg.getInstance().Infomation(OwnerForm, "print又は、printto動詞を持つ拡張子の文書を印刷するプラグインです。\n"
                + "Version " + Version);
        }

        /// <summary>
        /// 印刷可能かどうか判断します。常に可能です。
        /// </summary>
        /// <returns>true</returns>
        public bool isPrint()
        {
            return true;
        }

        /// <summary>
        /// Returns false when the file does not exist. Otherwise it reads the verbs registered for
        /// the file's type through ProcessStartInfo.Verbs and returns true if any of them is
        /// "print" or "printto", compared case-insensitively (so "Print" also matches).
        /// </summary>
        public bool isPrint(String p_strFileName)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(p_strFileName);
            if (!fi.Exists)
            {
                return false;
            }
            System.Diagnostics.ProcessStartInfo p = new System.Diagnostics.ProcessStartInfo(p_strFileName);
            
            foreach (string str in p.Verbs)
            {
                if (str.ToLower().Equals("print"))
                {
                    return true;
                }
                else if (str.ToLower().Equals("printto"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 印刷設定ダイアログを表示します
        /// </summary>
        /// <returns>OK/NG</returns>
        public System.Windows.Forms.DialogResult ShowSetting()
        {
            // false tells the form it is in settings mode rather than print confirmation. The
            // using block disposes the form once ShowDialog returns, and the result is passed back
            // unchanged.
            using (PrintForm f = new PrintForm(this, false))
            {
                return f.ShowDialog(m_Form);
            }
        }

        /// <summary>
        /// PrintDialogを表示し印刷を行います。
        /// </summary>
        /// <returns>印刷できた：True　印刷できない：False</returns>
        public bool PrintOut()
        {
            // PrtWatch must be assigned before PrintOut, because it is dereferenced here first.
            m_pw.StopWatch();
            if (!System.IO.File.Exists(m_strFileName))
            {
                // This throw comes before the try, so no error message is shown and PrintEnd is
                // not raised; the exception reaches the caller.
                throw new Exception("ファイルが見つかりません。");
            }
            //印刷として利用可能な動詞を持つアプリケーションの場合はそのアプリケーションの印刷機能に任せる
            System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
            // A new PrintDocument's settings name the current default printer. This captured name
            // decides whether to switch printers and what to restore in the finally block.
            string strPrName = pd.PrinterSettings.PrinterName;

            try
            {
                //プライベートな設定情報を用いて印刷ダイアログを表示する必要があるなら表示する
                if (m_blnConfirm)
                {
                    // true puts the form in print confirmation mode.
                    using (PrintForm f = new PrintForm(this, true))
                    {
                        DialogResult ret = f.ShowDialog(m_Form);
                        switch (ret)
                        {
                            //印刷をキャンセルした場合
                            case DialogResult.Cancel:
                                if (PrintCancel != null)
                                {
                                    PrintCancel(this, new EventArgs());
                                }
                                //印刷成否を返す
                                return true;
                            //印刷されなかった場合
                            default:
                                // Any result other than OK or Cancel raises PrintAbort and returns
                                // false; PrintEnd still follows from the finally block.
                                if (null != PrintAbort)
                                {
                                    PrintAbort(this, new EventArgs());
                                }
                                //印刷成否を返す
                                return false;
                            //印刷ボタンが押下された場合
                            case DialogResult.OK:
                                break;
                        }
                    }
                    if (null != m_Form)
                    {
                        // Repaints the owner after the dialog closes and before the print process
                        // starts.
                        m_Form.Refresh();
                    }
                }

                //まずはデフォルトプリンター名を取得
                //printto動詞を含む拡張子の場合は
                //デフォルトプリンターに対して印刷する

                using (System.Diagnostics.Process p = new System.Diagnostics.Process())
                {
                    //印刷先のプリンター名
                    //空文字の場合は今のデフォルトプリンターから変更せず印刷
                    string strCheck = getOptProperty("PrinterName");

                    //デフォルトプリンターを変更しなければならない場合は変更する
                    if (!strCheck.Equals(""))
                    {
                        //違うプリンターで印刷したい時は変更
                        if (strPrName != strCheck)
                        {
                            // Switches only when the option is non-empty and differs from the
                            // default captured at the start, e.g. option "PrinterB" while the
                            // default is "PrinterA".
                            PrinterCtl.SetDefaultPrinter(strCheck);
                        }
                    }

                    // Re-read after any switch, so the watch follows the printer that will
                    // actually receive the job.
                    strCheck = CALVITRA.CLib.PrinterBase.GetDefaultPrinterName();

                    m_pw.StopWatch();
                    // Stopping first keeps the watch from running on two printers; it restarts on
                    // the name just read.
                    m_pw.StartWatch(strCheck);

                    if (PrintStart != null)
                    {
                        PrintStart(this, new EventArgs());
                    }

                    p.StartInfo.FileName = m_strFileName;
                    //動詞print/printtoのうち最初に見つかったものを利用する
                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(m_strFileName);
                    // The first verb that is "print" or "printto" wins, in the order Verbs lists
                    // them. If neither is listed, Verb stays unset.
                    foreach (string str in psi.Verbs)
                    {
                        if (str.ToLower().Equals("print"))
                        {
                            p.StartInfo.Verb = "print";
                            break;
                        }
                        else if (str.ToLower().Equals("printto"))
                        {
                            p.StartInfo.Verb = "printto";
                            using (System.Drawing.Printing.PrintDocument pdw = new System.Drawing.Printing.PrintDocument())
                            {
                                // A fresh PrintDocument reads the default printer as it is now, so
                                // after the switch above the argument becomes "\"PrinterB\"". The
                                // quotes keep names that contain spaces together.
                                p.StartInfo.Arguments = "\"" + pdw.PrinterSettings.PrinterName + "\"";
                                break;
                            }
                        }
                    }

                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Minimized; // CreateNoWindow が true の場合は無視されるらしい
                    p.Start();
                    //WaitForExit()だけだと途中で終わってしまうのでSleepを加える
                    try
                    {
                        // Waits up to 180000 ms (3 minutes); on timeout the process is left
                        // running and the method continues.
                        p.WaitForExit(DEFAULT_JOB_SCAN_START_TIMEOUT);
                    }
                    finally
                    {
                        // In a finally block, so the 1000 ms pause follows even if WaitForExit
                        // throws.
                        System.Threading.Thread.Sleep(1000);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors from the dialog, printer switch, watch or process start end up here: the
                // message includes the file, the error text and the stack trace, and the method
                // returns false without raising PrintAbort.
                Msg.getInstance().ErrMsg(m_Form, "【" + m_strFileName + "】の印刷でエラーが発生しました。\n" + e.Message + "\n" + e.StackTrace);
                return false;
            }
            finally
            {
                // Restores the default printer only when the name read through pd now differs from
                // the one captured at the start. This runs on every exit from the try, including
                // cancel and error.
                if (strPrName != pd.PrinterSettings.PrinterName)
                {
                    PrinterCtl.SetDefaultPrinter(strPrName);
                }
                // Raised on every path that entered the try, including cancel, abort and error.
                if (PrintEnd != null)
                {
                    PrintEnd(this, new EventArgs());
                }
            }

            // Reached once the process has been started and waited on, whether or not it exited
            // within the timeout.
            return true;
        }

        /// <summary>
        /// 印刷プロパティを取得します(stringで)
        /// </summary>
        /// <param name="p_strPropertyName">プロパティ名</param>
        /// <returns>値</returns>
        public string getOptProperty(string p_strPropertyName)
        {
            // An unknown name shows an error and returns "", the same value an unset option has,
            // so callers cannot tell the two apart from the result.
            if (!IsProperty(p_strPropertyName))
            {
                Msg.getInstance().ErrMsg(OwnerForm, "【" + p_strPropertyName + "】プロパティは使用できません。");
                return "";
            }

            if (m_htOptProperty.ContainsKey(p_strPropertyName))
            {
                // Values are stored as object, so the result is their ToString text.
                return m_htOptProperty[p_strPropertyName].ToString();
            }

            return "";
        }

        /// <summary>
        /// 印刷プロパティを設定します(objectで)
        /// </summary>
        /// <param name="p_strPropertyName">プロパティ名</param>
        /// <param name="p_strVal">値</param>
        public void setOptProperty(string p_strPropertyName, object p_strVal)
        {
            // An unknown name shows an error and is ignored, so the table never holds names
            // outside PROPERTY_OPT_LIST.
            if (!IsProperty(p_strPropertyName))
            {
                Msg.getInstance().ErrMsg(OwnerForm, "【" + p_strPropertyName + "】プロパティは使用できません。");
                return;
            }

            // An existing name is overwritten; Add is reached only for a new name, which keeps Add
            // from throwing on a duplicate key.
            if (m_htOptProperty.ContainsKey(p_strPropertyName))
            {
                m_htOptProperty[p_strPropertyName] = p_strVal;
                return;
            }

            m_htOptProperty.Add(p_strPropertyName, p_strVal);
        }

        /// <summary>
        /// お気に入りファイル保存用のプロパティを、HashTableで取得
        /// 保存するプロパティは無いため空のHashTableを返す
        /// </summary>
        public Hashtable getAllPropertys()
        {
            // A new, empty table is returned on each call, so callers may change it without
            // affecting this object.
            Hashtable ht = new Hashtable();

            return ht;
        }
        #endregion

        #region プライベートメソッド

        /// <summary>
        /// プロパティ名が存在するかを、確認します
        /// </summary>
        /// <param name="strPropertyName"></param>
        /// <returns></returns>
        private bool IsProperty(string strPropertyName)
        {
            foreach (string strName in PROPERTY_OPT_LIST)
            {
                // string.Equals is ordinal and case-sensitive, so "printername" is rejected while
                // "PrinterName" is accepted.
                if (strName.Equals(strPropertyName))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
