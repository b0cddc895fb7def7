/*
 * Prints HTML, HTM and XML files by loading them into an Internet Explorer automation object
 * through late-bound COM calls and sending it the print command. PrintOut is the main path: it
 * checks that IE is registered and the file exists, optionally shows PrintForm for confirmation,
 * and switches the default printer to the PrinterName option when that differs. It then starts the
 * PrinterWatch on that printer, navigates IE to the file, polls Busy and calls ExecWB, and
 * restores the previous default printer in a finally block. Option properties live in a Hashtable
 * that accepts only the two names in PROPERTY_OPT_LIST, and init resets them along with the other
 * per-job fields. PrtWatch must be assigned before PrintOut, because PrintOut calls StopWatch on
 * it first.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

using CALVITRA.CLib;
using CALVITRA.Print.Plugin;
using CALVITRA.Print.JobCtl;


namespace CALVITRA.Print.Plugin.PrintHtml
{
	/// <summary>
	/// Print plugin that drives Internet Explorer through late-bound COM calls. It holds one IE
	/// instance in m_objApp across print calls until Dispose releases it.
	/// </summary>
	public class PrintHtml
		: IPrintPlugin,IDisposable
	{
		//内部で使用する定数
		private const string C_PRGID = "InternetExplorer.Application";
		/// <summary>
		/// Semicolon-separated, lowercase and without dots; isPrint splits it and compares it with
		/// the lowercased extension of the file, and Exten returns it unchanged.
		/// </summary>
		private const string EXTEN = "html;htm;xml";

      /// <summary>OLECMDID列挙型</summary>
      private enum E_OLECMDID
      {
         /// <summary>
         /// Values follow the standard Windows OLE command IDs; of all these members, only
         /// OLECMDID_PRINT is passed to ExecWB in this class.
         /// </summary>
         OLECMDID_OPEN = 1,
         OLECMDID_NEW = 2,
         OLECMDID_SAVE = 3,
         OLECMDID_SAVEAS = 4,
         OLECMDID_SAVECOPYAS = 5,
         OLECMDID_PRINT = 6,
         OLECMDID_PRINTPREVIEW = 7,
         OLECMDID_PAGESETUP = 8,
         OLECMDID_SPELL = 9,
         OLECMDID_PROPERTIES = 10,
         OLECMDID_CUT = 11,
         OLECMDID_COPY = 12,
         OLECMDID_PASTE = 13,
         OLECMDID_PASTESPECIAL = 14,
         OLECMDID_UNDO = 15,
         OLECMDID_REDO = 16,
         OLECMDID_SELECTALL = 17,
         OLECMDID_CLEARSELECTION = 18,
         OLECMDID_ZOOM = 19,
         OLECMDID_GETZOOMRANGE = 20,
         OLECMDID_UPDATECOMMANDS = 21,
         OLECMDID_REFRESH = 22,
         OLECMDID_STOP = 23,
         OLECMDID_HIDETOOLBARS = 24,
         OLECMDID_SETPROGRESSMAX = 25,
         OLECMDID_SETPROGRESSPOS = 26,
         OLECMDID_SETPROGRESSTEXT = 27,
         OLECMDID_SETTITLE = 28,
         OLECMDID_SETDOWNLOADSTATE = 29,
         OLECMDID_STOPDOWNLOAD = 30,
      }

      /// <summary>OLECMDF列挙型</summary>
      private enum E_OLECMDF
      {
         OLECMDF_SUPPORTED = 1,
         OLECMDF_ENABLED = 2,
         OLECMDF_LATCHED = 4,
         OLECMDF_NINCHED = 8,
      }

      /// <summary>OLECMDEXECOPT列挙型</summary>
      private enum E_OLECMDEXECOPT
      {
         OLECMDEXECOPT_DODEFAULT = 0,
         OLECMDEXECOPT_PROMPTUSER = 1,
         /// <summary>
         /// PrintOut uses it so ExecWB prints without showing IE's own print dialog.
         /// </summary>
         OLECMDEXECOPT_DONTPROMPTUSER = 2,
         OLECMDEXECOPT_SHOWHELP = 3
      };

      /// <summary>印刷オプションプロパティ</summary>
      private readonly string[] PROPERTY_OPT_LIST = new string[]
        {
            "印刷範囲"
            ,"PrinterName"
        };


      /// <summary>
      /// Raised by PrintOut after the watcher has been started on the target printer and before IE
      /// is created or navigated.
      /// </summary>
      public event EventHandler PrintStart = null;

      public event EventHandler PrintEnd = null;

      /// <summary>
      /// Raised when the confirmation dialog returns Cancel; PrintOut then returns true without
      /// printing.
      /// </summary>
      public event EventHandler PrintCancel=null;

      /// <summary>
      /// Raised when the confirmation dialog returns anything other than OK or Cancel; PrintOut
      /// then returns false.
      /// </summary>
      public event EventHandler PrintAbort=null;


      /// <summary>
      /// When true, PrintOut shows PrintForm first and prints only if it returns OK.
      /// </summary>
      private bool m_blnConfirm;

      /// <summary>
      /// Must name an existing file when PrintOut runs, or PrintOut throws FileNotFoundException;
      /// it is passed as is to IE's Navigate.
      /// </summary>
      private string m_strFileName;

      private string m_strCommandLine;

		
      /// <summary>
      /// Owner for PrintForm dialogs and for Msg error and information boxes; it may stay null.
      /// </summary>
      private System.Windows.Forms.Form	m_Form;

      /// <summary>次ページの確認を非表示にするか</summary>
      private bool m_blnNextNotConfirm;

      /// <summary>
      /// COM-IE
      /// </summary>
      private object m_objApp;

      /// <summary>
      /// 総印刷ページ
      /// </summary>
      private int	m_intTotalPage;

      /// <summary>
      /// アップデート日時
      /// </summary>
      private DateTime m_dtUpdateTime;

      /// <summary>
      /// 印刷ページを引き継ぐか
      /// </summary>
      private bool m_bln印刷ページを引き継ぐ;

      /// <summary>
      /// オプションプロパティ
      /// </summary>
      private Hashtable m_htOptProperty;

      /// <summary>
      /// プリントウォッチャーオブジェクト
      /// </summary>
      private PrinterWatch m_pw;


      #region インスタンス生成

      /// <summary>
      /// Sets the same defaults as init and also clears the command line and the IE reference, then
      /// registers both allowed option names with empty strings, so IsOptionProperty is true from
      /// the start.
      /// </summary>
      public PrintHtml()
		{
          m_objApp = null;
          m_Form = null;

			m_strFileName = "";
			m_strCommandLine = "";
			m_blnConfirm = false;
			m_Form = null;
          m_blnNextNotConfirm = false;
          m_intTotalPage = 0;
          m_dtUpdateTime = new DateTime();
          m_htOptProperty = new Hashtable();

          //初期化を行います。
          setOptProperty("印刷範囲", "");
          // OwnerForm is still null here, so no error box can occur, because both names are in
          // PROPERTY_OPT_LIST.
          setOptProperty("PrinterName", "");
		}

      /// <summary>
      /// Ends the hidden browser and releases the shared IE COM instance. m_objApp is cleared in
      /// finally, so a second Dispose call does nothing even if the release threw.
      /// </summary>
      public void Dispose()
      {
          //ReleaseされていないときはReleaseする
          if (m_objApp != null)
          {
              try
              {
                  // Quit is sent before ReleaseComObject so the browser application itself is
                  // closed, not just unreferenced; if Quit throws, the release is skipped.
                  Lib.doBindingMethod(m_objApp, "Quit");
                  //Releaseを行います。
                  Lib.ReleaseComObject(m_objApp);
              }
              catch (System.Exception ex)
              {
                  // Any failure from Quit or the release is passed on to the caller after the
                  // finally block runs.
                  throw ex;
              }
              finally
              {
                  m_objApp = null;
              }
          }
      }

      #endregion

      #region プロパティ

      #region  ファイル名

      /// <summary>
      /// 印刷ファイル名
      /// </summary>
      public string FileName
      {
          get { return m_strFileName; }
          set { m_strFileName = value; }
      }
      #endregion

      #region  OwnerForm
      /// <summary>
      /// 親フォーム
      /// </summary>
      public System.Windows.Forms.Form	OwnerForm
      {
          get{ return m_Form; }
          set{ m_Form = value;}
      }

      #endregion

      #region アプリケーション拡張子プロパティ

      /// <summary>
      /// アプリケーション拡張子
      /// </summary>
      public string	Exten
      {
          // Returns the raw list, for example "html;htm;xml", which PrintForm appends to its
          // window title.
          get{ return EXTEN; }
      }

      #endregion

      #region  CommandLine
      /// <summary>
      /// コマンドライン
      /// </summary>
      public string	CommandLine 
      {
          get { return m_strCommandLine; }
          set { m_strCommandLine = value; }
      }

      #endregion

      #region  Comment
      /// <summary>
      /// コメント
      /// </summary>
      public string	Comment 
      {
          get{ return "IEによりHTMLを印刷します。"; }
      }

      #endregion

      #region バージョン
      /// <summary>
      /// バージョン
      /// </summary>
      public string  Version 
      {
          //アセンブリの一般情報
          //主バージョン＠ビルド番号番号を返します。
          get 
          { 
              System.Reflection.Assembly	asm = System.Reflection.Assembly.GetExecutingAssembly();
              Version	asmVersion = asm.GetName().Version;
              // GetExecutingAssembly is this plugin's assembly, so the string is the plugin
              // version, not the host application's.
              return asmVersion.ToString();
          }
      }

      #endregion

      #region PrintAppVersion

      /// <summary>
      /// 印刷アプリケーションバージョン
      /// </summary>
      public string  PrintAppVersion
      {
          get 
          {
              //何も返しません。
              return "";
          }
      }


      #endregion

      #region  総印刷ページ数（Get/Set）

      /// <summary>
      /// 総印刷ページと印刷ページ幅を取得
      /// </summary>
      public int	TotalPage 
      {
          get{ return m_intTotalPage; }
          set{ m_intTotalPage = value; }
      }

      #endregion

      #region アップデート日時

      /// <summary>
      /// アップデート日時（Get/Set)
      /// </summary>
      public DateTime  UpdateTime
      {
          get { return m_dtUpdateTime; }
          set { m_dtUpdateTime = value; }
      }

      #endregion

      #region PropertyOptNames

      /// <summary>
      /// 印刷オプションプロパティ名を取得します。
      /// </summary>
      public string[] PropertyOptNames
      {
          // The copy's order follows Hashtable enumeration, not the order of PROPERTY_OPT_LIST, so
          // callers should not rely on positions.
          get
          {
              //保持しているプロパティを個々で格納するよ
              string[] strList = new string[m_htOptProperty.Count];

              //オプションプロパティから取得して返却する
              m_htOptProperty.Keys.CopyTo(strList, 0);

              //情報が格納されたかんじの配列が帰るよ
              return strList;
          }
      }

      #endregion

      #region SetString

      public string SetString
      {
          get { return "";}
      }
      #endregion

      #region オプションプロパティがあるかどうか（Get）
      /// <summary>
      /// 印刷オプションプロパティがあるかどうか
      /// </summary>
      public bool IsOptionProperty
      {
          // After the constructor or init both option names are present, so this returns true
          // unless the table is replaced elsewhere.
          get
          {
              //あるかどうかで返します。
              if (m_htOptProperty.Count <= 0)
                  return false;
              else
                  return true;
          }
      }
      #endregion

      #region プリントウォッチャーオブジェクト

      #region 確認なしで次の印刷を行う場合はTrueをセットしてください。（Get/Set)

      /// <summary>
      /// 確認なしで次の印刷を行う場合はTrueをセットしてください。
      /// </summary>
      public bool  NextNotConfirm
      {
          get { return m_blnNextNotConfirm; }
          set { m_blnNextNotConfirm = value; }
      }
      #endregion

      #region 印刷前の確認プロパティ（Get/Set）

      /// <summary>
      /// 印刷前の確認プロパティ（Get/Set）
      /// </summary>
      public bool  Confirm
      {
          get{ return m_blnConfirm; }
          set{ m_blnConfirm = value; }
      }
      #endregion


      #region 印刷ページを引き継ぐかどうか
      /// <summary>
      /// 印刷ページを引き継ぐかどうか
      /// </summary>
      public bool SucceedPrintPage
      {
          get { return m_bln印刷ページを引き継ぐ; }
          set { m_bln印刷ページを引き継ぐ = value; }
      }
      #endregion

      #region プリントウォッチャーオブジェクト
      /// <summary>
      /// プリントウォッチャーオブジェクトへのアクセスメソッド
      /// </summary>
      public PrinterWatch PrtWatch
      {
          get { return m_pw; }
          set { m_pw = value;}
      }
      #endregion


      #endregion

      #endregion

      #region パブリック関数

      /// <summary>
      /// Resets per-job state for reuse; m_strCommandLine, the IE instance, the watcher and
      /// SucceedPrintPage are left unchanged, so a warm IE object survives across jobs.
      /// </summary>
      public void init()
		{
			m_Form = null;
			m_strFileName = "";
			m_blnConfirm = false;
            m_blnNextNotConfirm = false;
            m_intTotalPage = 0;
            m_dtUpdateTime = new DateTime();
            m_htOptProperty = new Hashtable();

            //初期化を行います。
            setOptProperty("印刷範囲", "");
            setOptProperty("PrinterName", "");
		}


        /// <summary>
        /// 印刷処理を実行します。
        /// </summary>
        public bool PrintOut()
        {
            //開始前に必ず印刷ウォッチャーオブジェクトを停止しておく
            m_pw.StopWatch();

            //0067414: 【印刷ツール ＩＥの印刷で、オーバーレイかけれない】
            //-->プログラムが存在しない場合、へんな例外が発生していたので、エラー判定を追加
            if (Lib.GetTypeFromProgID(C_PRGID) == null)
            {
                throw new ApplicationException("InternetExplorerインストールされていません。");
            }

            //ファイルが存在しない場合もエラーにしたほうがよさそうだね
            if( !System.IO.File.Exists(m_strFileName) )
            {
                throw new FileNotFoundException("ファイルが見つかりません。");
            }

            //印刷前に印刷ダイアログを表示して、はいを押された場合のみ印刷処理を行います。
            System.Drawing.Printing.PrintDocument printTest = new System.Drawing.Printing.PrintDocument();

            // A new PrintDocument is bound to the default printer, so this records the default
            // before any switch; it decides whether to switch below and what to restore in the
            // finally block.
            string strTestPrinterName = printTest.PrinterSettings.PrinterName;

            if( m_blnConfirm )
            {
                DialogResult	dlgRet;

                // PrintOut passes true to PrintForm, while ShowSetting passes false.
                using( PrintForm	pfm = new PrintForm(this, true) )
                {
                    dlgRet = pfm.ShowDialog(this.m_Form);
                }
                switch( dlgRet )
                {
                    case DialogResult.Cancel:
                        //印刷の時だけ中止が起きたときに環境を戻す処理が走っているよ
                        if( PrintCancel != null )
                        {
                            PrintCancel(this, new EventArgs());
                        }
                        // Cancel counts as a handled outcome and returns true, unlike the default
                        // branch, which returns false; no printer has been switched yet on either
                        // path.
                        return true;
                    case DialogResult.OK:
                        //印刷処理に移ります。
                        break;
                    default:
                        //印刷開始前でもエラーが起きたときに環境を戻す処理が走っているよ
                        if( PrintAbort != null )
                        {
                            PrintAbort(this, new EventArgs());
                        }
                        return false;
                }
            }


            //印刷処理を行います。
            System.Threading.Thread.Sleep(500);
            {
                //取得したプロパティ値を取得
                string	strPrinterSettingName = getOptProperty("PrinterName");

                //空でなく、指定のプリンタと違う場合、そのプリンタをデフォルトプリンタにしておく
                if( !strPrinterSettingName.Equals("") && strTestPrinterName != strPrinterSettingName )
                {
                    // Switches only when an option printer is set and differs from the current
                    // default, for example option "P2" with default "P1"; an empty option keeps
                    // "P1".
                    PrinterCtl.SetDefaultPrinter(strPrinterSettingName);
                }

                //現在のデフォルトプリンタを取得
                string	strPrinterName	= PrinterBase.GetDefaultPrinterName();

                //開始前に必ず印刷ウォッチャーオブジェクトを停止しておく
                m_pw.StopWatch();
                //現在のプリンタを印刷ウォッチャーに渡します
                m_pw.StartWatch(strPrinterName);

                // PrintStart fires outside the try, so an exception thrown by a handler bypasses
                // both the error box and the printer restore in finally.
                if(PrintStart != null)
                {
                    PrintStart(this, new EventArgs());
                }

                #region IE印刷制御

                //印刷関数を呼び出します。
                try
                {
                    // IE is created lazily on the first print and reused by later calls; only
                    // Dispose clears it.
                    if (m_objApp == null)
                    {
                        //オブジェクトを作成します
                        m_objApp = CreateObject(C_PRGID);
                    }
                    System.Threading.Thread.Sleep(1000);
                    //IEに関数があるみたいなので親の親のプロパティからたどってね
                    //メソッドなしでnullを渡すと「パラメータ数が一致しません」っていうみたいね
                    Lib.doBindingMethod( m_objApp,"Navigate",new object[]{ m_strFileName } );

                    // Processes pending window messages on the calling thread, so UI event
                    // handlers may run here before the Busy polling begins.
                    System.Windows.Forms.Application.DoEvents();

                    // Worst case: 20 checks that each see Busy true, with a 5000 ms sleep after
                    // each, which waits about 100 seconds; ExecWB is then called even if IE still
                    // reports Busy.
                    int		intMax = 20;	//最大20回
                    int		intSleep = 5000;

                    for( int intCnt = 0; intCnt < intMax; intCnt++ )
                    {
                        // Busy is read late-bound as an object and converted to bool; the first
                        // false ends the wait early, for example after 0 or 1 sleeps for a small
                        // local file.
                        if( ! Convert.ToBoolean(Lib.getBindingProperty(m_objApp,"Busy")) )
                        {
                            //処理中でない場合は・・・
                            break;
                        }

                        System.Threading.Thread.Sleep(intSleep);
                        System.Windows.Forms.Application.DoEvents();
                    }

                   //InvokeMethod
                    //メソッドの引数が（OLECMDID型、OLECMDEXECOPT、VAR、VAR）かんじするらしい
                   Lib.doBindingMethod(m_objApp, "ExecWB",new object[]{E_OLECMDID.OLECMDID_PRINT ,E_OLECMDEXECOPT.OLECMDEXECOPT_DONTPROMPTUSER, null, null});
                }
                catch(Exception ex)
                {
                    // Any failure from creating IE, Navigate, Busy or ExecWB shows the file name,
                    // message and stack trace and makes PrintOut return false; the finally block
                    // still runs first.
                    Msg	msg = Msg.getInstance();
                    msg.ErrMsg(this.m_Form, "【" + this.m_strFileName + "】の印刷でエラーが発生しました。\n" + ex.Message + "\n" + ex.StackTrace );
                    return false;
                }
                finally
                {
                    //0047373: 【印刷ツール】IE Html で見つかった
                    //処理自体が終わったときに戻しておかないと
                    //一定時間の経過後にプリンタが戻ってしまうので、戻し処理の位置を変更して対応
                    if (strTestPrinterName != printTest.PrinterSettings.PrinterName)
                    {
                        // Runs on success and on failure, so the default printer switched above is
                        // restored as soon as this call ends.
                        PrinterCtl.SetDefaultPrinter(strTestPrinterName);
                    }
                }
                #endregion
                // True means ExecWB returned without throwing.
                return true;
            }
        }

       /// <summary>
       /// プラグインのタイトルなどを表示する
       /// </summary>
       public void Show()
       {
           // Shows an information box owned by OwnerForm with the version string from Version.
           CALVITRA.CLib.Msg.getInstance().Infomation(this.OwnerForm, "IEによる印刷をするプラグインです。\nVersion " + this.Version );
       }


       /// <summary>
       /// プラグインの各設定を行う
       /// </summary>
       public DialogResult ShowSetting()
       {
           DialogResult dlgRet;

           // Opens PrintForm in settings mode with false; any OK handling happens inside
           // PrintForm, and the result is returned unchanged.
           using (PrintForm pfm = new PrintForm(this, false))
           {
               dlgRet = pfm.ShowDialog(this.m_Form);
           }
           return dlgRet;
       }


      /// <summary>
       /// 印刷が実行できるかを判定する（印刷Fileは特に指定しない）
       /// </summary>
       public bool isPrint()
       {
           //インストールチェックを行って、有ればtrue、なければfalseを返す。

           Type typIE = Lib.GetTypeFromProgID(C_PRGID);

           // Only checks that the ProgID resolves to a registered type; no IE instance is created,
           // so this call has no side effects.
           if (typIE == null)
          {
              //レジストリへの登録がありません。
              return false;
          }
           else
          {
              //レジストリに登録してあります。
              return true;
          }
      }

       /// <summary>
       /// 印刷が実行できるかを判定する
       /// </summary>
       /// <param name="p_strFileName">印刷対象ファイル名</param>
       public bool isPrint(string p_strFileName)
       {
           {
               //バインディング

               if (!isPrint())
               {
                   //レジストリへの登録がありません。
                   return false;
               }
          }

          {
              //ファイルの存在チェック

              if( ! File.Exists(p_strFileName) )
              {//なかった
                  // A null or empty path also ends here, because File.Exists returns false for it,
                  // so the extension code below never sees a null.
                  return false;
              }
          }

           {
               //拡張子チェック

               //拡張子を取得します。
               string strExt = Path.GetExtension(p_strFileName).TrimStart('.').ToLower();

               //正しい拡張子であればtrueを返します。
               string[] strAssemble;

               // For example "Page.HTM" gives ".HTM", then "htm" after trimming and lowercasing,
               // which matches; a file with no extension gives "" and returns false.
               strAssemble = EXTEN.Split(';');

               foreach (string str in strAssemble)
               {
                   if (str.Equals(strExt))
                   {
                       return true;
                   }
               }
               return false;
           }
       }

      /// <summary>
       /// 印刷オプションプロパティの値を取得する
       /// </summary>
       /// <param name="p_strPropertyName">プロパティ名</param>
       public string getOptProperty(string p_strPropertyName)
      {
          // Unknown names show an error box owned by OwnerForm and return "", the same value
          // returned for an allowed name that has no entry.
          if( ! this.IsProperty(p_strPropertyName) )
          {
              Msg.getInstance().ErrMsg(this.OwnerForm, "【" + p_strPropertyName + "】プロパティは使用できません。");

              return "";
          }

          if (this.m_htOptProperty.ContainsKey(p_strPropertyName))
          {
              // Values are stored as objects by setOptProperty, so the caller gets their ToString
              // form.
              return this.m_htOptProperty[p_strPropertyName].ToString();
          }
          else
          {
              return "";
          }
      }

      /// <summary>
       /// 印刷オプションプロパティの値を設定する
       /// </summary>
       /// <param name="p_strPropertyName">プロパティ名</param>
       /// <param name="p_strVal">プロパティの値</param>
       public void setOptProperty(string p_strPropertyName, object p_strVal)
       {
          // Names outside PROPERTY_OPT_LIST are rejected with an error box, so the table holds
          // only those two keys.
          if (!this.IsProperty(p_strPropertyName))
          {
              Msg.getInstance().ErrMsg(this.OwnerForm, "【" + p_strPropertyName + "】プロパティは使用できません。");

              return ;
          }

          // An existing key is overwritten rather than added again, because Hashtable.Add throws
          // on a duplicate key.
          if (this.m_htOptProperty.ContainsKey(p_strPropertyName))
          {
              //行に格納されている型に合わせて格納する

              //書き換え
              this.m_htOptProperty[p_strPropertyName] = p_strVal;
          }
         else
         {
             //行を追加
             this.m_htOptProperty.Add(p_strPropertyName, p_strVal);
         }
      }

      /// <summary>
      /// プラグイン内に保存している情報をHashtabeで返します
      /// </summary>
      public Hashtable getAllPropertys()
      {
          //返却する
          Hashtable htRetList = new Hashtable();

          //Plgainの情報は何もないので返さない

          //Hashtabeで返すよ
          return htRetList;
      }

      #endregion

      #region プライベートインスタンス

      /// <summary>
      /// Passes no server name, so the type is looked up locally through Lib.GetTypeFromProgID.
      /// </summary>
      private object CreateObject(string progId)
      {
          return CreateObject(progId, null);
      }

      /// <summary>
      /// COmオブジェクトのインスタンスを生成する
      /// </summary>
      /// <param name="progId"></param>
      /// <param name="serverName"></param>
      private object CreateObject(string progId, string serverName)
      {
          Type type;

          // Null or empty means local; any other name uses the remote lookup with throwOnError
          // true, which throws if the ProgID is unknown there.
          if (serverName == null || serverName.Length == 0)
          {
              type = Lib.GetTypeFromProgID(progId);
          }
          else
          {
              type = Type.GetTypeFromProgID(progId, serverName, true);
          }

          // Activator.CreateInstance throws if the type is null, and PrintOut checks the ProgID
          // before it gets here.
          return Activator.CreateInstance(type);
      }

      #endregion

      #region プライベート関数

      /// <summary>
       /// 有効なプロパティかを判定する
       /// </summary>
       /// <param name="strPropertyName"></param>
       private bool IsProperty(string strPropertyName)
       {
           //プロパティ名からTextプロパティを探します。
           foreach (string s in this.PROPERTY_OPT_LIST)
           {
               // The match is exact and case-sensitive, so "printername" is rejected while
               // "PrinterName" is accepted.
               if (s.Equals(strPropertyName))
               {
                   return true;
               }
           }

           return false;
       }

       #endregion
    }
}
