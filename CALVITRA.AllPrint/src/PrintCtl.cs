/*
 * Prints a list of files through print plugins, one print at a time, while a progress dialog shows
 * the state and offers cancelling. The constructor creates an instance of each plugin that reports
 * it can print, subscribes to its start, end, abort and cancel events, and keys it by its DLL file
 * name. PrintOut loops over copies and files, picks the printer, switches the Windows default
 * printer when it changes, and calls _PrintOut to find and run a matching plugin. It then polls
 * until m_blnPrint is set by a plugin event, the watcher's delete-job event, a timeout or a dialog
 * answer. m_blnPrint and m_blnAbort are the state these handlers share with the loop; afterwards
 * the registry value and default printer are restored.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Drawing.Printing;
using System.Collections;
using System.Threading;
using System.Windows.Forms;  //DialogResult

using CALVITRA.CLib;
using CALVITRA.Print.Plugin;
using CALVITRA.Print.JobCtl;

namespace CALVITRA.AllPrint
{
	/// <summary>
	/// 印刷制御クラス
	/// </summary>
	public class PrintCtl : System.IDisposable
	{
		/// <summary>印刷対象ファイル 操作対象ファイル一覧</summary>
		private ArrayList m_arrFile;
		/// <summary>印刷部数</summary>
		private int m_iCopies;
        /// <summary>印刷plugin list</summary>
		private Hashtable m_htIPP;

        /// <summary>印刷終了フラグ</summary>
        private bool m_blnPrint;
        /// <summary>印刷中止フラグ</summary>
        private bool m_blnAbort;

        /// <summary>親画面 OPEN時のみ</summary>
        private Form m_objOwner;
        /// <summary>次のファイルも確認しないフラグ</summary>
        private bool m_blnNextNotConfirm;
        /// <summary>印刷確認ダイアログ</summary>
        private bool m_bPrintConfirmDlg;
        /// <summary>
        /// Carried from one plugin call to the next. When a plugin reports it, that plugin's page
        /// range is kept in m_strPrintPage and passed to every later file.
        /// </summary>
        private bool m_blnSucceed;
        /// <summary>印刷ページ指定フラグ</summary>
        private string m_strPrintPage;
        /// <summary>指定印刷プリンタ</summary>
        private string m_strPrinterName;


		/// <summary>
		/// Constructor
		/// </summary>
        public PrintCtl(Form p_owner)
		{
            // The owner may be null; every Activate and dialog call in this class checks for that
            // or passes it through.
            m_objOwner = p_owner;
			m_arrFile = new ArrayList();
			m_iCopies = 1;
			m_htIPP = new Hashtable();

            m_strPrintPage = "";

            // Keys are plugin DLL names without extension, the same names PrintPluginMng holds,
            // which lets _PrintOut look plugins up by them. Hashtable.Add throws on a repeated
            // key.
            if (ComObj.getInstance().m_Plugins.Count > 0)
            {
                IPrintPlugin pl;
                foreach (PrintPluginInfo info in ComObj.getInstance().m_Plugins.Values)
                {
                    pl = info.CreateInstance();
                    // Plugins whose isPrint() is false are not kept, so _PrintOut never finds them
                    // in m_htIPP.
                    if (pl != null && pl.isPrint())
                    {
                        pl.PrintStart += new EventHandler(PrintStart);
                        pl.PrintEnd += new EventHandler(PrintEnd);
                        pl.PrintAbort += new EventHandler(PrintAbort);
                        pl.PrintCancel += new EventHandler(PrintCancel);
                        m_htIPP.Add(Path.GetFileNameWithoutExtension(info.Path), pl);
                    }
                }
            }
		}

        public void Dispose()
        {
            // Each plugin is disposed in its own try, so one failure is logged and the rest are
            // still disposed.
            foreach (Print.Plugin.IPrintPlugin plugin in m_htIPP.Values)
            {
                try
                {
                    plugin.Dispose();
                }
                catch (Exception e)
                {
                    Log.getInstance().Out(Log.LogInfo.ERROR, "Dispose", e.Message + "\n" + e.StackTrace);
                }
            }
        }

		
        public string PrinterName
        {
            get
            {
                return m_strPrinterName;
            }
            set
            {
                m_strPrinterName = value;
            }
        }

		/// <summary>
		/// 印刷対象ファイル
		/// </summary>
		public ArrayList ArrayFile
		{
			get
			{
				return m_arrFile;
			}
			set
			{
				m_arrFile = value;
			}
		}
        /// <summary>
        /// Read and updated by _PrintOut. Once it is true, later files are printed without the
        /// confirmation dialog.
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
		/// 印刷部数
		/// </summary>
		public int Copies
		{
			get
			{
				return m_iCopies;
			}
			set
			{
				// Zero or negative values are ignored, so at least one copy is always printed.
				if(value > 0)
				{
					m_iCopies = value;
				}
			}
		}

        /// <summary>
		/// 印刷
		/// </summary>
		/// <returns>処理結果</returns>
		public bool PrintOut()
		{
			PrintDocument pd = new PrintDocument();
			string strDefPrn = "";
			string tmp_printer_name = "";
			string printer_name = "";
			int copy_cnt = 1;
			int file_cnt = 1;
			bool result = true;

			int iInterval;

            //部単位印刷の場合は全体を部数分繰り返し、それ以外はファイル毎に部数分繰り返す
            if (SettingsCtl.getInstance().Document.Copies)
            {
                // Collated example with 3 copies of files A and B: copy_cnt 3 and file_cnt 1 print
                // A B A B A B. Uncollated, copy_cnt 1 and file_cnt 3 print A A A B B B.
                copy_cnt = m_iCopies;
            }
            else
            {
                file_cnt = m_iCopies;
            }

			m_bPrintConfirmDlg = SettingsCtl.getInstance().Document.PrintConfirmDlg;

            // コマンドラインオプション/i処理
            // コマンドラインで指定された場合は、印刷確認ダイアログを表示しない
            if (ComObj.getInstance().m_CmdLine.IsParmNoMsg())
            {
                m_bPrintConfirmDlg = false;
            }


            // One watcher serves the whole run. _PrintOut hands it to each plugin, and its
            // delete-job event ends the wait loop below.
            using (PrinterWatch pw = new PrinterWatch())
            {
                pw.AddJob += new PrinterWatch.PrintHandler(EV_AddJob);
                pw.SetJob += new PrinterWatch.PrintHandler(EV_SetJob);
                pw.DeleteJob += new PrinterWatch.PrintHandler(EV_DelJob);
                pw.UserId = Environment.UserName;

                string file_view = "";


                Object value = null;
                bool reg_change = false;

                try
                {
                    //レジストリ下記の場合は変更
                    //HKEY_CURRENT_USER/Software/Microsoft/Windows NT/CurrentVersion/Windows/Device
                    //
                    //Win8の場合、初期値（NT）からの場合、印刷結果アクティブにならない
                    //
                    //値が 0 の場合、NT ルールを使用する
                    string DefPrn_keyNT = "HKEY_CURRENT_USER\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Windows";
                    value = Microsoft.Win32.Registry.GetValue(DefPrn_keyNT, "LegacyDefaultPrinterMode", null);
                    // Only a value of 0 is switched to 1, and reg_change makes the finally block
                    // write 0 back. A non-numeric value makes Int16.Parse throw, and the outer
                    // catch then stops the run.
                    if (value != null && Int16.Parse(value.ToString()) == 0)
                    {
                        Microsoft.Win32.Registry.SetValue(DefPrn_keyNT, "LegacyDefaultPrinterMode", 1);
                        reg_change = true;
                    }

                    // The current default printer is saved here so the finally block can restore
                    // it after per-file switches.
                    strDefPrn = pd.PrinterSettings.PrinterName;
                    using (clsProgressDlg dlg = new clsProgressDlg())
                    {
                        //File:件数 × 部数 × プラグイン数 × 2 + 1
                        dlg.Minimum = 0;
                        // Each print advances the bar twice, once before and once after the plugin
                        // call, and one of copy_cnt and file_cnt is always 1. Example: 3 files and
                        // 2 copies give 3*2*2+1 = 13.
                        dlg.Maximum = (m_arrFile.Count * copy_cnt * file_cnt * 2) + 1;
                        dlg.Value = 1;
                        dlg.Title = "印刷中.... [" + PrinterName + "]";
                        dlg.ButtonName = "印刷中止";
                        dlg.ownerForm = m_objOwner;
                        dlg.Show();
                        // The loop runs on the UI thread, so DoEvents is what lets the dialog
                        // repaint and register a click on its cancel button.
                        System.Windows.Forms.Application.DoEvents();
                        for (int i = 0; i < copy_cnt; i++)//印刷部数単位の処理
                        {
                            if (m_blnAbort) break;
                            for (int j = 0; j < m_arrFile.Count; j++)//本処理対象ファイル一覧
                            {
                                if (m_blnAbort) break;

                                FileInfoList.FileInformation fi =
                                    (FileInfoList.FileInformation)m_arrFile[j];
                                // file_view keeps the name for the message in the outer catch. A
                                // missing file throws out of all three loops into that catch and
                                // ends the whole run, unlike plugin errors, which are caught per
                                // print.
                                file_view = fi.FileName;
                                //file存在チェック
                                if (!File.Exists(fi.FileName)) throw new FileNotFoundException("ファイルが見つかりません。");

                                dlg.Message = fi.FileName;

                                //Excel表示により非アクティブ(myexcel.Visible = true;)になったため、
                                if (m_objOwner != null) m_objOwner.Activate();
                                System.Windows.Forms.Application.DoEvents();

                                for (int k = 0; k < file_cnt; k++)
                                {
                                    if (m_blnAbort) break;
                                    // Only the very first print skips the pause. Every later copy
                                    // or file waits PrintInterval seconds, and Thread.Sleep blocks
                                    // the UI thread for that time.
                                    if (i > 0 || j > 0 || k > 0)
                                    {
                                        if ((iInterval = SettingsCtl.getInstance().Other.PrintInterval) > 0)
                                        {
                                            dlg.Message = "印刷待ち(" + iInterval + "秒)" + "\r\n" + fi.FileName;
                                            Log.getInstance().Out(Log.LogInfo.DEBUG, "PrintOut()", iInterval + "秒待ち");
                                            System.Threading.Thread.Sleep(iInterval * 1000);
                                            dlg.Message = fi.FileName;
                                        }
                                    }
                                    //ここから対象印刷プラグインの印刷処理
                                    try
                                    {
                                        m_blnPrint = false;
                                        // m_blnPrint must be false before the plugin runs so the
                                        // wait loop below waits for this print and not an earlier
                                        // one.
                                        m_blnAbort = false;
                                        // From the second copy of a file onward, or once the user
                                        // chose not to be asked again, the file's own confirm flag
                                        // is cleared.
                                        if (k > 0 || i > 0 || m_blnNextNotConfirm)
                                        {
                                            fi.Confirm = false;
                                        }

                                        //印刷とエラー処理のみとし、部数、指定ページ等は、印刷制御で行なう

                                        if (_CheckCancel(dlg))
                                        {
                                            m_blnAbort = true;
                                            break;
                                        }

                                        Log.getInstance().Out(Log.LogInfo.TRACE, "PrintOut()", "印刷開始:" + fi.FileName);

                                        // A per-file PrinterName property overrides the printer
                                        // set on this object; an empty value falls back to
                                        // PrinterName.
                                        printer_name = fi.getProperty("PrinterName");
                                        if (printer_name.Equals(""))
                                        {
                                            printer_name = PrinterName;
                                        }

                                        // The default printer is switched only when the target
                                        // differs from the previous print. Because
                                        // tmp_printer_name starts empty, the first print switches
                                        // unless its printer name is also empty.
                                        if (tmp_printer_name != printer_name)
                                        {
                                            PrinterCtl.SetDefaultPrinter(printer_name);
                                        }

                                        tmp_printer_name = printer_name;

                                        dlg.Title = "印刷中.... [" + printer_name + "]";
                                        Log.getInstance().Out(Log.LogInfo.TRACE, "PrintOut()", "出力先プリンタ:" +
                                            printer_name);

                                        dlg.Value++;
                                        System.Windows.Forms.Application.DoEvents();

                                        // lastDoc is true only for the final print of the whole
                                        // run. It changes how _PrintOut words and handles its stop
                                        // prompts.
                                        if (i == copy_cnt - 1 && j == m_arrFile.Count - 1 && k == file_cnt - 1)
                                        {
                                            _PrintOut(fi, pw, true); //印刷プラグインの印刷
                                        }
                                        else
                                        {
                                            _PrintOut(fi, pw, false); //印刷プラグインの印刷
                                        }
                                        //Excel表示により非アクティブ(myexcel.Visible = true;)になったため、
                                        if (m_objOwner != null) m_objOwner.Activate();
                                        // Waits up to PrintTimeOut seconds, polling every 50 ms.
                                        // The wait ends when PrintEnd, PrintAbort, PrintCancel,
                                        // EV_DelJob or _PrintOut set m_blnPrint, or when the user
                                        // confirms cancel. On timeout it shows an error and sets
                                        // m_blnPrint, so the run moves on to the next print.
                                        DateTime dt = DateTime.Now.AddSeconds(SettingsCtl.getInstance().Other.PrintTimeOut);
                                        do
                                        {
                                            //タイムアウト永久ループ防止

                                            System.Threading.Thread.Sleep(50);
                                            // m_blnAbort may already have been set by PrintAbort
                                            // or _PrintOut. Breaking here, together with the
                                            // checks at each loop head, ends the whole run.
                                            if (_CheckCancel(dlg) || m_blnAbort)
                                            {
                                                m_blnAbort = true;
                                                break;
                                            }
                                            if ((dt < DateTime.Now) && !m_blnPrint && !m_blnAbort)
                                            {
                                                Msg.getInstance().ErrMsg(null,
                                                    "【" + fi.FileName + "】の印刷でタイムアウトしました、");
                                                m_blnPrint = true;
                                                break;
                                            }

                                        } while (!m_blnPrint);


                                        // Second progress step for this print, reached after a
                                        // completed wait, a timeout or an abort.
                                        dlg.Value++;
                                        Log.getInstance().Out(Log.LogInfo.TRACE, "PrintOut()", "印刷終了:" + fi.FileName);

                                        System.Threading.Thread.Sleep(200);
                                    }
                                    catch (Exception e)
                                    {
                                        string strMsg = "[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "]";
                                        Log.getInstance().Out(Log.LogInfo.ERROR, strMsg,
                                            e.Message + "\r\n" + e.StackTrace + "\r\n" + "   InnerException:" + (e.InnerException != null ? e.InnerException.Message : ""));
                                        result = false;
                                    }
                                    finally
                                    {
                                        try
                                        {
                                            // Stops the watcher if it is still running, so each
                                            // print begins with the watcher stopped.
                                            if (pw.WatchFlg == true) pw.StopWatch();
                                        }
                                        catch (Exception e)
                                        {
                                            string strMsg = "[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "]";
                                            Log.getInstance().Out(Log.LogInfo.ERROR, strMsg, e.Message + "\r\n" + e.StackTrace);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Reached by a missing file or any error outside the per-print try; it shows
                    // the file being handled and ends the run.
                    result = false;
                    Msg.getInstance().ErrMsg(null, "エラーが発生した為、印刷を中止します。\n" + e.Message + "\r\n" + file_view);
                    string strMsg = "[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "]";
                    Log.getInstance().Out(Log.LogInfo.ERROR, strMsg, e.Message + "\r\n" + e.StackTrace);
                }
                finally
                {
                    try
                    {
                        // The registry value is put back only if this run changed it.
                        if (reg_change)
                        {
                            Microsoft.Win32.Registry.SetValue(
                                "HKEY_CURRENT_USER\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Windows"
                                , "LegacyDefaultPrinterMode", 0);
                        }
                        if (pw.WatchFlg)
                            pw.StopWatch();
                    }
                    catch (Exception e)
                    {
                        string strMsg = "[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "]";
                        Log.getInstance().Out(Log.LogInfo.ERROR, strMsg, e.Message + "\r\n" + e.StackTrace);
                    }

                    // The saved default printer is restored only when it differs from the current
                    // one, which skips the call when nothing was switched.
                    if (strDefPrn != PrinterBase.GetDefaultPrinterName())
                    {
                        PrinterCtl.SetDefaultPrinter(strDefPrn);
                    }
                }
            }
            // An abort by the user or a plugin counts as failure even if every print that ran
            // succeeded.
            if (m_blnAbort || result == false)
            {
			    return false;
            }
            return true;
		}

        /// <summary>
        /// PrintStart clears both flags. PrintEnd and PrintCancel only end the wait, while
        /// PrintAbort also stops the run.
        /// </summary>
        private void PrintStart(object sender, EventArgs e)
        {
            m_blnPrint = false;
            m_blnAbort = false;
        }
        private void PrintEnd(object sender, EventArgs e)
        {
            m_blnPrint = true;
        }
        private void PrintAbort(object sender, EventArgs e)
        {
            m_blnPrint = true;
            m_blnAbort = true;
        }
        private void PrintCancel(object sender, EventArgs e)
        {
            m_blnPrint = true;
        }
        // Progress Dialog　UserInterface
        private bool _CheckCancel(clsProgressDlg pd)
        {
            // A null dialog counts as cancelled. A click on the cancel button is confirmed with a
            // Yes/No question; on No the flag is cleared so the button works again.
            if (pd == null) return true;
            if (pd.Canceled)
            {
                DialogResult dr = Msg.getInstance().MsgYesNo(null, "印刷を中止しますか？");
                if (dr == DialogResult.Yes)
                {
                    return true;
                }
                pd.Canceled = false;
            }
            return false;
        }

        /// <summary>
        /// 印刷処理(プラグイン呼び出し処理)
        /// </summary>
        /// <param name="p_fi">file info</param>
        /// <returns>対象印刷プラグインインスタンス</returns>
        private IPrintPlugin _PrintOut(FileInfoList.FileInformation p_fi, Print.JobCtl.PrinterWatch p_pw, bool lastDoc)
        {
            // Returns the plugin that printed, or null in every other case. PrintOut ignores the
            // return value and reads m_blnPrint and m_blnAbort instead, which every path here
            // sets.
            try
            {
                //処理対象ファイル印刷判断
                // 拡張子を取得する
                SettingsCtl ss = SettingsCtl.getInstance();
                bool cmdFlg = false;
                // Lower-case extension without the dot: "Report.XLSX" gives "xlsx", and a file
                // without an extension gives "".
                string ext = Path.GetExtension(p_fi.FileName).TrimStart('.').ToLower();
                //関連付けにコマンド起動が登録されていたら、起動
                if (SettingsCtl.getInstance().Link.PrintCmd.ContainsKey(ext))
                {
                    // ext becomes the association-command label, which is matched against plugin
                    // extension lists below.
                    cmdFlg = true;
                    ext = "関連付けコマンド";
                }
                // The plugin search runs only when PrintCmd has no entry under ext, which after
                // the replacement above is the association-command label. Otherwise control falls
                // through to the no-plugin prompt.
                if (!SettingsCtl.getInstance().Link.PrintCmd.ContainsKey(ext))
                {
                    PrintPluginMng ppm = PrintPluginMng.getInstance();
                    for (int i = 0; i < ppm.Count; i++)
                    {
                        // Plugins are tried in PrintPluginMng order, skipping those disabled there
                        // or not loaded into m_htIPP. The first plugin whose list holds "*" or ext
                        // handles the file, so list order decides between overlapping plugins.
                        if (!ppm[ppm[i]]) continue;

                        IPrintPlugin p = (IPrintPlugin)m_htIPP[ppm[i]];

                        if (p == null || !p.isPrint()) continue;

                        // Exten is a semicolon-separated list such as "doc;docx", compared
                        // case-insensitively with ext.
                        string[] ar_tmp = p.Exten.Split(';');

                        foreach (string s in ar_tmp)
                        {
                            if (s.Equals("*") || s.ToLower().Equals(ext))
                            {
                                // init comes before any property is set, so a plugin's state from
                                // the previous file is reset before this file's values go in.
                                p.init();

                                //コマンド実行の場合は、拡張子を取得して実行コマンドを取得する
                                if (!cmdFlg)
                                {
                                    p.FileName = p_fi.FileName;
                                }
                                else
                                {
                                    // The real extension is read again because ext now holds the
                                    // command label. The plugin receives the configured
                                    // executable, with quotes removed, and its option string for
                                    // this file.
                                    ext = Path.GetExtension(p_fi.FileName).TrimStart('.').ToLower();
                                    p.FileName = ss.Link.GetPrintExe(ext).Replace("\"", "");
                                    p.CommandLine = ss.Link.GetPrintOption(p_fi.FileName);
                                }

                                // Confirmation follows the run setting, but a "do not ask again"
                                // already given turns it off below.
                                p.Confirm = m_bPrintConfirmDlg;
                                p.OwnerForm = m_objOwner;
                                p.NextNotConfirm = m_blnNextNotConfirm;
                                //次回から確認画面を表示しないオプションの場合は、確認フラグをOFFにする
                                if (m_blnNextNotConfirm)
                                {
                                    p.Confirm = false;
                                }

                                p.SucceedPrintPage = m_blnSucceed;
                                p.UpdateTime = p_fi.GetInfoTime;
                                // Only per-file properties that the plugin lists and that are
                                // non-empty are passed on.
                                if (p.PropertyOptNames != null)
                                {
                                    foreach (string key in p.PropertyOptNames)
                                    {
                                        if (p_fi.getProperty(key) != "")
                                        {
                                            p.setOptProperty(key, p_fi.getProperty(key));
                                        }
                                    }
                                }

                                //印刷範囲指定
                                if (m_strPrintPage != "")
                                {
                                    p.setOptProperty("印刷範囲", m_strPrintPage);
                                }


                                // The job name is the file name without folder; it is set on the
                                // watcher before the plugin receives it.
                                p_pw.JobName = Path.GetFileName(p_fi.FileName);

                                p.PrtWatch = p_pw;

                                // isPrint with a file name lets the plugin refuse this particular
                                // file even though the extension matched.
                                if (p.isPrint(p_fi.FileName))
                                {
                                    // A failed print ends the wait. Except on the last print, the
                                    // user may stop the run, which returns at once without reading
                                    // back the plugin's confirm and page-range answers.
                                    if (!p.PrintOut())
                                    {
                                        m_blnPrint = true;
                                        if (!lastDoc && Msg.getInstance().MsgYesNo(m_objOwner, "終了しますか？", MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                        {
                                            m_blnAbort = true;
                                            return null;
                                        }
                                    }

                                    // The plugin's answers are read back so they apply to later
                                    // files: "do not ask again" turns off confirmation, and a kept
                                    // page range is stored for reuse.
                                    m_blnNextNotConfirm = p.NextNotConfirm;
                                    if (m_blnNextNotConfirm)
                                    {
                                        m_bPrintConfirmDlg = false;
                                    }


                                    m_blnSucceed = p.SucceedPrintPage;
                                    if (m_blnSucceed)
                                    {
                                        m_strPrintPage = p.getOptProperty("印刷範囲");
                                    }

                                }
                                else
                                {
                                    m_blnPrint = true;
                                    if (Msg.getInstance().MsgYesNo(m_objOwner, "【" + p.FileName + "】の印刷をサポートしません。\n終了しますか？", MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                    {
                                        m_blnAbort = true;
                                    }
                                    return null;
                                }
                                return p;
                            }
                        }
                    }
                }


                // No plugin matched. Before the last print, No stops the run and any other answer
                // continues; on the last print, Yes stops it. Setting m_blnAbort alone is enough
                // to end PrintOut's wait loop.
                if (!lastDoc)
                {
                    DialogResult dr = Msg.getInstance().MsgYesNo(m_objOwner,
                    p_fi.FileName + "\r\nを印刷するプラグインがありません。\r\n印刷を続けますか?");
					switch(dr)
					{
						case DialogResult.No:
						{
							m_blnAbort = true;
							break;
						}
						default:
						{
							m_blnPrint = true;
							break;
						}
					}
                }
                else
                {
                    if (Msg.getInstance().MsgYesNo(m_objOwner,
                      p_fi.FileName + "\r\nを印刷するプラグインがありません。印刷を中止しますか？", MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        m_blnAbort = true;
                    }
                    m_blnPrint = true;
                }
            }
            catch (Exception e)
            {
                // Any exception here is shown with its stack trace, and the user chooses whether
                // to stop. The wait is ended either way.
                if (Msg.getInstance().MsgYesNo(m_objOwner, p_fi.FileName + "\r\nエラーが発生しました。印刷を中止しますか？\n"
                    + e.Message + "\r\n" + e.StackTrace, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    m_blnAbort = true;
                }
                m_blnPrint = true;
            }
            return null;
        }

        /// <summary>
        /// 印刷ジョブ毎に呼ばれるイベント
        /// </summary>
        private void EV_AddJob(PrinterWatch.JOB_INFO[] p_jobs, DateTime p_Time)
        {
        }
        private void EV_SetJob(PrinterWatch.JOB_INFO[] p_jobs, DateTime p_Time)
        {
        }
        /// <summary>
        /// Any delete-job event from the watcher is taken as the end of the current print; the add
        /// and set events do nothing.
        /// </summary>
        private void EV_DelJob(PrinterWatch.JOB_INFO[] p_jobs, DateTime p_Time)
        {
            m_blnPrint = true;
        }

        private void EV_TimeOut(object sender, EventArgs e)
        {
        }

        private void EV_FailedConnection(object sender, EventArgs e)
        {
        }
    }
}
