/*
 * Prints workbook files through a late-bound Excel instance that the class starts itself and
 * shares across calls. The instance is created on first need, and its alert, event,
 * feature-install and macro-security settings are saved and then switched off. Dispose restores
 * those settings, quits Excel and kills the process if it is still running. PrintOut and
 * ShowSetting each open the file read-only and sum the page counts of the visible sheets. PrintOut
 * may then show a confirmation dialog before printing the whole book, listed page ranges or only
 * the active sheet, and it closes the book without saving.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections;
using Microsoft.Win32;

using System.Drawing.Printing;

using CALVITRA.Print.Plugin;
using CALVITRA.CLib;
using CALVITRA.Print.JobCtl;

namespace CALVITRA.Print.Plugin.PrintExcel
{
    /// <summary>
    /// Holds the Excel COM object and its process, the target file, and an option table limited to
    /// the names in PROPERTY_OPT_LIST. Call Dispose when finished so that Excel's settings are
    /// restored and the process ends.
    /// </summary>
    public class PrintExcel : IPrintPlugin, IDisposable
    {
        #region 定数の定義

        //PrgID
        private const string C_PRGID = "Excel.Application";

        //Excel文書の拡張子
        private const string EXTEN = "xls";

        //Excel2007以降の文書の拡張子
        private const string EXTEN_2007 = "xlsx;xlsm;xlsb";

        #endregion // 定数の定義

        #region private メンバ変数

        //印刷ﾀﾞｲｱﾛｸﾞを表示するかどうか
        private bool m_blnConfirm;

        //複数印刷されたときに次以降は表示しないかどうか
        private bool m_blnNextNotConfirm;

        //親フォーム
        private Form m_Form;

        //印刷対象ファイル
        private string m_strFileName;

        //コマンドライン用
        private string m_strCommandLine;

        //Excelアプリケーション
        private object m_objApp;

        //ページ数
        private int m_intTotalPage;

        //対象ファイルの更新日時
        private DateTime m_dtUpdateTime;

        /// <summary>
        /// Exposed as SucceedPrintPage; it is stored here and passed on, and nothing in this class
        /// reads it.
        /// </summary>
        private bool m_bln印刷ページを引き継ぐ;
		
        #endregion // private メンバ変数

        #region オプション印刷用変数

        //オプション印刷用タグ名定義
        private readonly string[] PROPERTY_OPT_LIST = new string[] { "印刷範囲" , "PrinterName" , "PrintActive" };

        //オプションプロパティ用のHash
        private Hashtable m_htOptProperty;

        #endregion

        //内部エクセル管理構造体
        internal struct ExcelInfo
        {
            /// <summary>
            /// Read from the application's Version property when Excel starts. It stays 0 until
            /// CreateExcel runs, and ShowSetting uses that 0 to know it must open the book.
            /// </summary>
            public double Version;
            /// <summary>
            /// Value Excel had before CreateExcel turned it off; Dispose puts it back.
            /// </summary>
            public bool DisplayAlerts;
            /// <summary>
            /// Saved and restored only when Version is 9 or higher, the same condition used both
            /// when reading and when writing it.
            /// </summary>
            public int FeatureInstall;
            /// <summary>
            /// Excel's prior EnableEvents value, turned off while this class opens books and
            /// restored by Dispose.
            /// </summary>
            public bool EnableEvents;
            /// <summary>
            /// Saved and restored only when Version is 10 or higher.
            /// </summary>
            public int AutomationSecurity;

            /// <summary>
            /// Set only when Version is below 12. When true, isPrint also accepts the newer
            /// extensions listed in EXTEN_2007.
            /// </summary>
            public bool InstallOffice2007Compatible;    //PCに互換機能パックがインストールされているかどうか
        }

        //ページの印刷順序
        internal enum XlOrder : int
        {
            xlDownThenOver = 1,
            xlOverThenDown = 2,
        }

        //印刷の向き
        internal enum XlPageOrientation : int
        {
            xlPortrait = 1,
            xlLandscape = 2,
        }

        //セルのエラーの印刷方法
        internal enum XlPrintErrors : int
        {
            xlPrintErrorsDisplayed = 0,
            xlPrintErrorsBlank = 1,
            xlPrintErrorsDash = 2,
            xlPrintErrorsNA = 3,
        }

        //内部エクセル管理構造体
        static private ExcelInfo m_ExcelInfo;

        //エクセルプロセス
        private Process m_proExcel;

        /// <summary>
        /// Refuses to build an instance unless the Excel ProgID is registered. Excel itself is not
        /// started here; CreateExcel runs later, on first use.
        /// </summary>
        public PrintExcel()
        {
            m_objApp = null;
            if ( Lib.GetTypeFromProgID( C_PRGID , false ) == null )
            {
                throw new ApplicationException( "Excelがインストールされていません。" );
            }

            m_strFileName = "";
            m_strCommandLine = "";

            m_intTotalPage = 0;
            m_dtUpdateTime = new DateTime();
            m_Form = null;
            m_proExcel = null;
            m_blnNextNotConfirm = false;

            #region プロパティ

            //オプションプロパティ用Hash
            m_htOptProperty = new Hashtable();

            // Seeds the three allowed options so that getOptProperty and the cast in SetString
            // find a value before any caller sets one.
            setOptProperty( "印刷範囲" , "" );
            setOptProperty( "PrinterName" , "" );
            setOptProperty( "PrintActive" , false );

            #endregion
        }

        /// <summary>
        /// リソースのクリーンアップを実行します。
        /// </summary>
        public void Dispose()
        {
            // Only an instance that actually started Excel has settings to restore and a process
            // to end.
            if ( m_objApp != null )
            {
                try
                {
                    #region 解放処理

                    //本体側のアプリケーションを戻す
                    Lib.setBindingProperty( m_objApp , "DisplayAlerts" , new object[] { m_ExcelInfo.DisplayAlerts } );
                    // Restores the settings in the order they were saved, and before Quit, because
                    // the properties belong to the application object that Quit ends.
                    Lib.setBindingProperty( m_objApp , "EnableEvents" , new object[] { m_ExcelInfo.EnableEvents } );
                    // Uses the same version checks as CreateExcel, so a property is written back
                    // only when it was read.
                    if ( m_ExcelInfo.Version >= 9 )
                    {
                        //Officeバージョン9以上
                        Lib.setBindingProperty( m_objApp , "FeatureInstall" , new object[] { m_ExcelInfo.FeatureInstall } );
                    }
                    if ( m_ExcelInfo.Version >= 10 )
                    {
                        Lib.setBindingProperty( m_objApp , "AutomationSecurity" , new object[] { m_ExcelInfo.AutomationSecurity } );
                    }

                    // Quit is called before the COM reference is released so that Excel receives
                    // the request while the object is still usable.
                    Lib.doBindingMethod( m_objApp , "Quit" );

                    #endregion
                }
                catch ( Exception e )
                {
                    // Any failure while restoring or quitting propagates after the finally block
                    // has released the COM object.
                    throw e;
                }
                finally
                {
                    // Runs even when restoring fails, so m_objApp is null afterwards and a second
                    // Dispose does nothing.
                    Lib.ReleaseComObject( m_objApp );
                    m_objApp = null;
                }

                // The process found by window title in CreateExcel is killed if Quit did not end
                // it, which removes an Excel that stays running in the background.
                if ( m_proExcel != null )
                {
                    if ( !m_proExcel.HasExited )
                    {
                        m_proExcel.Kill();
                    }
                    m_proExcel.Dispose();
                    m_proExcel = null;
                }
            }
        }

        #region メソッド

        //プリント開始
        public event EventHandler PrintStart;
        //プリント終了
        public event EventHandler PrintEnd;
        //プリントキャンセル
        public event EventHandler PrintCancel;
        //プリント中止
        public event EventHandler PrintAbort;

        #endregion

        #region プロパティ

        //印刷するファイル名
        public string FileName
        {
            // The path is only stored here; PrintOut, ShowSetting and GetBook check that it exists
            // when they run.
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }
        //親フォーム
        public System.Windows.Forms.Form OwnerForm
        {
            get { return m_Form; }
            set { m_Form = value; }
        }
        //印刷する文書の拡張子

        public string Exten
        {
            get
            {
                // Returns "xls;xlsx;xlsm;xlsb", which isPrint splits on ';' to compare against a
                // file's extension.
                return EXTEN + ";" + EXTEN_2007;
            }
        }

        //印刷をコマンドラインで起動するときの引数
        public string CommandLine
        {
            get { return m_strCommandLine; }
            set { m_strCommandLine = value; }
        }
        //説明
        public string Comment
        {
            get
            {
                return "Excel文書の印刷を行います。";
            }
        }

        //バージョン情報
        public string Version
        {
            get
            {
                // Reports this plugin assembly's version; the Excel version is in PrintAppVersion.
                Assembly oAssm = Assembly.GetExecutingAssembly();
                System.Version oVersion = oAssm.GetName().Version;
                return oVersion.ToString();
            }
        }

        //印刷するアプリケーション（今回Excel）のバージョン情報
        public string PrintAppVersion
        {
            get
            {
                // Reads the static ExcelInfo, so it shows "0" until some instance has started
                // Excel.
                return m_ExcelInfo.Version.ToString();
            }
        }

        //総ページ数
        public int TotalPage
        {
            get { return m_intTotalPage; }
            set { m_intTotalPage = value; }
        }
        //対象文書の更新日時
        public DateTime UpdateTime
        {
            get { return m_dtUpdateTime; }
            set { m_dtUpdateTime = value; }
        }

        //オプションのプロパティ名
        public string[] PropertyOptNames
        {
            get
            {
                // Copies the option names into an array. Hashtable key order is not defined, so
                // callers should not rely on the order.
                string[] strOptNames = new string[ m_htOptProperty.Count ];
                m_htOptProperty.Keys.CopyTo( strOptNames , 0 );
                return strOptNames;
            }
        }

        //1行表示用
        public string SetString
        {
            get
            {
                // Builds the one-line summary. For example, PrintActive true with a range of "1-3"
                // gives "印刷対象:アクティブシート 印刷範囲:1-3", and PrintActive false with an empty range and no
                // PrintSheets entry gives "全て".
                string strDetail = "";

                // Casts straight to bool, so PrintActive must hold a real bool here. PrintOut, by
                // contrast, compares the value as text.
                if ( (bool)m_htOptProperty[ "PrintActive" ] )
                {
                    strDetail = "印刷対象:アクティブシート";
                }
                else if ( m_htOptProperty[ "PrintSheets" ] != null && !m_htOptProperty[ "PrintSheets" ].Equals( "" ) )
                {
                    strDetail = "印刷対象:" + m_htOptProperty[ "PrintSheets" ].ToString();
                }
                else
                {
                    // "全て" is shown only when no sheet filter and no page range apply. When a
                    // range is set, the text below supplies the whole detail and starts with a
                    // space.
                    if ( getOptProperty( "印刷範囲" ).Equals( "" ) )
                    {
                        strDetail = "全て";
                    }
                }

                // The range is appended after any sheet detail, so the active-sheet mode and a
                // range can appear together.
                if ( !getOptProperty( "印刷範囲" ).Equals( "" ) )
                {
                    strDetail += " 印刷範囲:" + getOptProperty( "印刷範囲" ).ToString();
                }

                return strDetail;
            }
        }

        //オプションプロパティの設定があるかどうか
        public bool IsOptionProperty
        {
            get
            {
                // True as soon as the table holds any entry. The constructor and init both add
                // three entries.
                if ( m_htOptProperty.Count > 0 )
                {
                    return true;
                }
                return false;
            }
        }

        //印刷ダイアログを非表示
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

        #endregion;

        //印刷状況ﾎﾞｯｸｽ表示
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

        public bool SucceedPrintPage
        {
            get
            {
                // Exposed as SucceedPrintPage.
                return m_bln印刷ページを引き継ぐ;
            }
            set
            {
                m_bln印刷ページを引き継ぐ = value;
            }
        }

        /// <summary>
        /// プリンタ監視オブジェクト
        /// </summary>
        public CALVITRA.Print.JobCtl.PrinterWatch PrtWatch
        {
            // Must be assigned before PrintOut, which calls StopWatch on it first.
            get;
            set;
        }

        #region 初期化

        /// <summary>
        /// Clears the file, page count, timestamp and options for reuse. The Excel instance, the
        /// parent form and the confirmation flags are kept.
        /// </summary>
        public void init()
        {
            m_strFileName = "";

            m_intTotalPage = 0;
            m_dtUpdateTime = new DateTime();

            #region プロパティ

            //オプションプロパティ用Hash
            m_htOptProperty.Clear();

            setOptProperty( "印刷範囲" , "" );
            setOptProperty( "PrinterName" , "" );
            setOptProperty( "PrintActive" , false );

            #endregion
        }

        #endregion

        /// <summary>
        /// 印刷します
        /// </summary>
        /// <returns>false [印刷中止], true [印刷終了]</returns>
        public bool PrintOut()
        {
            // Monitoring on the printer watcher is stopped before the print starts.
            PrtWatch.StopWatch();

            // Excel がインストールされているかどうかをチェック
            if ( Lib.GetTypeFromProgID( C_PRGID , false ) == null )
            {
                throw new ApplicationException( "Excelがインストールされていません。" );
            }

            //印刷ファイルがあるかどうか
            if ( !File.Exists( this.m_strFileName ) )
            {
                throw new Exception( "ファイルが見つかりません。" );
            }

            // All COM references taken here are released in the outer finally block, whichever
            // return path is taken.
            object oPrintRet = null;
            object oBook = null;		//Document
            object oActiveSheet = null;
            object oWorksheets = null;

            // Both timestamps are captured before GetExcelInfo runs. upd2 is therefore the time
            // recorded by an earlier ShowSetting or PrintOut, not by this call.
            DateTime upd = File.GetLastWriteTime( this.m_strFileName ); //印刷対象ファイルの更新日時
            DateTime upd2 = this.m_dtUpdateTime;                        //情報表示時に取得できている印刷対象ファイルの更新日時
            // Every exit from this try, including the early return true results, passes through
            // the finally block. That block raises PrintEnd and closes the book without saving.
            try
            {
                // GetBook has already shown a message when it returns null, so this path only logs
                // and reports the print as aborted.
                oBook = GetBook();
                if ( oBook == null )
                {
                    Log.getInstance().Out( Log.LogInfo.DEBUG , "PrintExcel-PrintOut()" , "this.GetBook()エラー" );
                    return false;
                }

                // Refreshes m_intTotalPage and m_dtUpdateTime from the open book on every print.
                GetExcelInfo( oBook );

                #region ページ存在チェック


                // A book whose visible sheets give a total of 0 pages is warned about and treated
                // as finished (true), not as a failure.
                if ( this.m_intTotalPage == 0 )
                {
                    //印刷可能なシートがない
                    Msg.getInstance().Warning( m_Form , "【" + m_strFileName + "】印刷可能なシートがありません" );
                    return true;
                }

                #endregion

                // Taken before any printing so that the PrintActive mode has the sheet that
                // GetExcelInfo re-selected.
                oActiveSheet = Lib.getBindingProperty( oBook , "ActiveSheet" );
                // The dialog is shown only when Confirm is set. Otherwise PrintStart fires and
                // printing starts straight away.
                if ( this.m_blnConfirm )
                {
                    #region 確認画面表示
                    // Compares the timestamps as formatted strings, so a difference smaller than
                    // one second does not force another page count.
                    if ( this.m_intTotalPage <= 0 || !upd.ToString().Equals( upd2.ToString() ) )
                    {
                        GetExcelInfo( oBook );
                    }

                    // The second argument true opens PrintForm in print mode; ShowSetting passes
                    // false.
                    using ( PrintForm ppDlg = new PrintForm( this , true ) )
                    {
                        // OK continues to print. Cancel counts as finished (true) and raises
                        // PrintCancel. Any other result, such as Abort, raises PrintAbort and
                        // returns false.
                        switch ( ppDlg.ShowDialog( m_Form ) )
                        {
                            // Only logs; after the switch, the parent form is refreshed and
                            // printing follows.
                            case DialogResult.OK:
                                {
                                    Log.getInstance().Out( Log.LogInfo.DEBUG , "PrintExcel-PrintOut()" , "Dialog OK" );
                                    break;
                                }
                            // Returning true means the caller is not told the job failed.
                            case DialogResult.Cancel:
                                {
                                    if ( this.PrintCancel != null )
                                    {
                                        this.PrintCancel( this , new System.EventArgs() );
                                    }
                                    Log.getInstance().Out( Log.LogInfo.DEBUG , "PrintExcel-PrintOut()" , "Dialog ｷｬﾝｾﾙ" );
                                    return true;
                                }
                            // Covers every DialogResult other than OK and Cancel.
                            default:
                                {
                                    if ( this.PrintAbort != null )
                                    {
                                        this.PrintAbort( this , new System.EventArgs() );
                                    }
                                    Log.getInstance().Out( Log.LogInfo.DEBUG , "PrintExcel-PrintOut()" , "Dialog 中止" );
                                    return false;
                                }
                        }
                    }

                    // Repaints the parent form after the modal dialog closes, before Excel starts
                    // printing.
                    if ( m_Form != null )
                    {
                        m_Form.Refresh();
                    }

                    #endregion
                }
                // PrintStart fires only once the print will go ahead, either after OK or when no
                // dialog is shown.
                if ( this.PrintStart != null )
                {
                    this.PrintStart( this , new System.EventArgs() );
                }

                // The PrintDocument is used only to read the default printer's name.
                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                string strPrinterName = getOptProperty( "PrinterName" );

                // プリンタ名クリア時は標準プリンタをセットします
                if ( strPrinterName.Equals( "" ) )
                {
                    // An empty PrinterName option means the default printer.
                    strPrinterName = pd.PrinterSettings.PrinterName;
                }

                // Resolves the chosen name into the device name that is handed to Excel as
                // ActivePrinter. The printer is closed and the control disposed straight after
                // reading it.
                PrinterCtl pctl = new PrinterCtl();
                pctl.OpenPrinter( strPrinterName );
                string strDeviceName = pctl.DeviceName;             //ビジー所対策プリンタ-ドライバを含む名前
                pctl.ClosePrinter();
                pctl.Dispose();
                pctl = null;

                // Compares the option as upper-cased text, so both a bool true ("True") and the
                // string "true" select the active-sheet branch, while false or any other text
                // prints the book.
                if ( !m_htOptProperty[ "PrintActive" ].ToString().ToUpper().Equals( "TRUE" ) )
                {
                    // With no page range, the whole workbook is printed in a single PrintOut call.
                    if ( getOptProperty( "印刷範囲" ).Equals( "" ) )
                    {
                        // PrintOut is given only the named ActivePrinter argument, so every
                        // visible sheet is printed to that device.
                        oPrintRet = Lib.doBindingMethod( oBook , "PrintOut" , new object[] { strDeviceName } , new string[] { "ActivePrinter" } );
                        // A null result or one that is not true is reported and treated as a
                        // failed print.
                        if ( oPrintRet == null || !(bool)oPrintRet )
                        {
                            Msg.getInstance().ErrMsg( this.m_Form , "PrintOutで失敗しました。\n" + m_strFileName + "\n" + strDeviceName + "\n全シート" );
                            return false;
                        }
                    }
                    else
                    {
                        // The range is a comma list of single pages or "from-to" pairs, for
                        // example "1-3,5". That list makes two PrintOut calls: pages 1 to 3, then
                        // page 5 to 5.
                        string[] strPrintPage = getOptProperty( "印刷範囲" ).Split( ',' );
                        // Each part is printed with its own PrintOut call, in the order given. A
                        // later failure does not undo parts that were already printed.
                        foreach ( string strPage in strPrintPage )
                        {

                            // A part that is not a number makes Convert throw. The catch below
                            // reports it and stops the remaining parts with false.
                            try
                            {
                                int intFromPage;
                                int intToPage;

                                // Only the first two pieces of a split on '-' are read, so "2-4-9"
                                // is printed as 2 to 4.
                                if ( strPage.IndexOf( "-" ) >= 0 )
                                {
                                    //ページ範囲が指定してある場合  ページ番号-ページ番号
                                    intFromPage = System.Convert.ToInt32( strPage.Split( '-' )[ 0 ] );
                                    // A part such as "3-" leaves an empty second piece, and
                                    // Convert.ToInt32 throws on it.
                                    intToPage = System.Convert.ToInt32( strPage.Split( '-' )[ 1 ] );
                                }
                                else
                                {
                                    //ページ範囲が指定してない場合  ページ番号
                                    intFromPage = System.Convert.ToInt32( strPage );
                                    // A single page is printed as a range that starts and ends on
                                    // the same page.
                                    intToPage = System.Convert.ToInt32( strPage );
                                }
                                // Worked example with 10 pages: "12" starts past the end, so an
                                // error is shown and true is returned, and the other parts are not
                                // printed.
                                if ( intFromPage > this.m_intTotalPage )
                                {
                                    //指定範囲外 開始ページが範囲外(同じ場合は印刷できないのでエラー)
                                    Msg.getInstance().ErrMsg( m_Form , "PrintOutで失敗しました。\n開始ページが範囲外です。（ページ数：" + this.m_intTotalPage + "）\nページ指定：" + intFromPage + "-" + intToPage );
                                    // The range error is shown to the user, but the result is
                                    // true, as for a finished print.
                                    return true;
                                }

                                // An end past the last page is clamped. With 10 pages, "8-20"
                                // becomes 8 to 10.
                                if ( intToPage > this.m_intTotalPage )
                                {
                                    //最大数以上は切り取る
                                    intToPage = this.m_intTotalPage;
                                }

                                // A reversed pair is turned into one page. "7-3" prints page 7
                                // only.
                                if ( intFromPage > intToPage )
                                {
                                    intToPage = intFromPage;
                                }

                                // The From and To page numbers apply across the whole workbook,
                                // counted the same way as m_intTotalPage.
                                oPrintRet = Lib.doBindingMethod( oBook , "PrintOut" , new object[] { intFromPage , intToPage , strDeviceName } , new string[] { "From" , "To" , "ActivePrinter" } );
                                if ( oPrintRet == null || !(bool)oPrintRet )
                                {
                                    Msg.getInstance().ErrMsg( this.m_Form , "PrintOutで失敗しました。\n" + m_strFileName + "\n" + strDeviceName + "\nページ指定：" + intFromPage + "-" + intToPage );
                                    return false;
                                }
                            }
                            catch ( Exception e1 )
                            {
                                // Reports the exception text and stack for this part, then stops
                                // the whole job with false.
                                Msg.getInstance().ErrMsg( m_Form , "PrintOutで失敗しました。\n" + m_strFileName + "\n" + e1.Message + "\n" + e1.StackTrace );
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // Prints only the sheet that was active when the book opened, which
                    // GetExcelInfo selects again after counting pages.
                    oPrintRet = Lib.doBindingMethod( oActiveSheet , "PrintOut" , new object[] { strDeviceName } , new string[] { "ActivePrinter" } );
                    if ( oPrintRet == null || !(bool)oPrintRet )
                    {
                        Msg.getInstance().ErrMsg( this.m_Form , "PrintOutで失敗しました。\n" + m_strFileName + "\n" + strDeviceName + "\nアクティブシートのみ" );
                        return false;
                    }
                }
            }
            catch ( Exception e )
            {
                // Any other exception is shown to the user. The book is still closed in the
                // finally block.
                Msg.getInstance().ErrMsg( this.m_Form , "【" + m_strFileName + "】の印刷でエラーが発生しました。\n" + e.Message + "\n" + e.StackTrace );
                return false;
            }
            finally
            {
                // PrintEnd is raised on every path that reaches this point, including Cancel and
                // the zero-page case.
                if ( this.PrintEnd != null )
                {
                    this.PrintEnd( this , new EventArgs() );
                }

                // Sheet references are released before the book itself is closed.
                if ( oActiveSheet != null )
                {
                    Lib.ReleaseComObject( oActiveSheet );
                    oActiveSheet = null;
                }
                if ( oWorksheets != null )
                {
                    Lib.ReleaseComObject( oWorksheets );
                    oWorksheets = null;
                }
                // The book is closed without saving. Setting Saved to true first keeps Excel from
                // treating the book as changed when it closes.
                if ( oBook != null )
                {
                    try
                    {
                        // DisplayAlerts was turned off in CreateExcel, so no save prompt appears
                        // here.
                        Lib.setBindingProperty( oBook , "Saved" , new object[] { true } );
                        // A failure while closing is logged rather than shown.
                        oPrintRet = Lib.doBindingMethod( oBook , "Close" , new object[] { false } , new string[] { "SaveChanges" } );
                    }
                    catch ( Exception e )
                    {
                        Log.getInstance().Out( Log.LogInfo.ERROR , "PrintOut" , e.Message + "\r\n" + e.StackTrace );
                        // If the book cannot be closed, the whole Excel instance is restored and
                        // quit through Dispose. The next call then starts a fresh instance.
                        this.Dispose();
                    }
                    finally
                    {
                        // Runs even when closing or Dispose fails, so this method always releases
                        // its reference to the book.
                        Lib.ReleaseComObject( oBook );
                        oBook = null;
                    }
                }
            }
            // Reached after a successful print of the whole book, every listed range or the active
            // sheet.
            return true;
        }

        //ユーザー別設定
        public DialogResult ShowSetting()
        {

            // Excel がインストールされているかどうかをチェック
            if ( Lib.GetTypeFromProgID( C_PRGID , false ) == null )
            {
                throw new ApplicationException( "Excelがインストールされていません。" );
            }

            //印刷ファイルがあるかどうか
            if ( !File.Exists( this.m_strFileName ) )
            {
                // The same checks as PrintOut: Excel is registered and the file exists, and
                // otherwise an exception is thrown instead of a dialog being shown.
                throw new Exception( "ファイルが見つかりません。" );
            }

            //ファイル更新日時
            DateTime upd = File.GetLastWriteTime( this.m_strFileName ); //印刷対象ファイルの更新日時
            // m_dtUpdateTime holds the timestamp recorded the last time the pages were counted.
            DateTime upd2 = this.m_dtUpdateTime;                        //情報表示時に取得できている印刷対象ファイルの更新日時

            // The book is opened only when the page count is missing, the file changed since it
            // was last counted, or Excel has not been started yet (Version 0). Otherwise the
            // cached values are used.
            if ( this.m_intTotalPage <= 0 || upd.CompareTo( upd2 ) != 0 || m_ExcelInfo.Version == 0 )
            {
                object oBook = null;
                try
                {
                    // Opens the book read-only, and starts Excel first if needed.
                    oBook = GetBook();
                    // GetBook has already shown why the file could not be opened.
                    if ( oBook == null )
                    {
                        // Abort tells the caller that the settings dialog was not shown.
                        return DialogResult.Abort;
                    }
                    GetExcelInfo( oBook );
                }
                catch ( Exception e )
                {
                    throw e;
                }
                finally
                {
                    // The close result is ignored. The book is released and the shared Excel
                    // instance is left running for later calls.
                    if ( oBook != null )
                    {
                        try
                        {
                            // Marked as saved before closing so that no changes are written to the
                            // file.
                            Lib.setBindingProperty( oBook , "Saved" , new object[] { true } );
                            Lib.doBindingMethod( oBook , "Close" , new object[] { false } , new string[] { "SaveChanges" } );
                        }
                        catch
                        {
                            //エラーは関知しない
                        }

                        // Releases the book's COM reference whether or not closing succeeded.
                        Lib.ReleaseComObject( oBook );
                        oBook = null;
                    }
                }
            }

            // The second argument false opens PrintForm in settings mode, and its result is
            // returned unchanged.
            using ( PrintForm ppDlg = new PrintForm( this , false ) )
            {
                return ppDlg.ShowDialog( m_Form );
            }
        }

        //このプラグインの情報を表示する
        public void Show()
        {
            // Shows the plugin version through the shared message helper, using OwnerForm as the
            // parent form.
            Msg.getInstance().Infomation( this.OwnerForm , "Excel文書を印刷するプラグインです。\nVersion " + this.Version );
        }

        /// <summary>
        /// Reports only whether the Excel ProgID is registered; no file and no Excel process are
        /// involved.
        /// </summary>
        public bool isPrint()
        {
            return Lib.GetTypeFromProgID( C_PRGID ,false ) != null;
        }

        /// <summary>
        /// Decides whether a given file can be printed: Excel must be registered, the file must
        /// exist, and its extension must be one that this Excel accepts.
        /// </summary>
        public bool isPrint( string p_strFileName )
        {
            if ( Lib.GetTypeFromProgID( C_PRGID , false ) == null )
            {
                return false;
            }
            if ( !File.Exists( p_strFileName ) )
            {
                return false;
            }

            //ファイルの拡張子を取り出し、エクセル文書かどうかチェック
            string strFileExten = Path.GetExtension( p_strFileName ).TrimStart( '.' ).ToLower();
            // Excel is started here when needed, only to learn its version and compatibility pack.
            // The instance then stays open for later printing.
            if ( m_objApp == null )
            {
                // CreateExcel fills the static ExcelInfo that the extension check below reads.
                CreateExcel();
            }
            // Excel 12 or later, or an older Excel with the compatibility pack, accepts
            // "xls;xlsx;xlsm;xlsb"; otherwise only "xls" is accepted.
            string[] strExten = ( m_ExcelInfo.Version >= 12.0 || m_ExcelInfo.InstallOffice2007Compatible ) ? this.Exten.Split( ';' ) : EXTEN.Split( ';' );

            // The extension was lower-cased with its dot removed, so "Book.XLSX" is matched as
            // "xlsx".
            foreach ( string strEx in strExten )
            {
                if ( strEx.Equals( strFileExten ) )
                {
                    //印刷対象
                    return true;
                }
            }
            // Any other extension, including a file with no extension, is refused.
            return false;
        }

        #region オプションプロパティの使用用メソッド

        /// <summary>
        /// A name outside PROPERTY_OPT_LIST shows an error and returns "" instead of throwing.
        /// </summary>
        public string getOptProperty( string p_strPropertyName )
        {
            // The allow-list check runs first, so an unknown name always shows the error message.
            if ( !IsProperty( p_strPropertyName ) )
            {
                //プロパティ名が存在しない場合
                Msg.getInstance().ErrMsg( this.OwnerForm , "【" + p_strPropertyName + "】プロパティは使用できません。" );
                return "";
            }

            // Values are stored as objects and returned as text, so PrintActive false comes back
            // as "False".
            if ( m_htOptProperty.ContainsKey( p_strPropertyName ) )
            {
                return m_htOptProperty[ p_strPropertyName ].ToString();
            }

            return "";
        }

        /// <summary>
        /// Adds or replaces a value for an allowed name. Any object type is accepted and stored as
        /// it is.
        /// </summary>
        public void setOptProperty( string p_strPropertyName , object p_strVal )
        {
            if ( !IsProperty( p_strPropertyName ) )
            {
                //プロパティ名が存在しない場合
                Msg.getInstance().ErrMsg( this.OwnerForm , "【" + p_strPropertyName + "】プロパティは使用できません。" );
                return;
            }

            // Replaces the value in place if the key exists, and otherwise adds it, so the same
            // name never appears twice.
            if ( m_htOptProperty.ContainsKey( p_strPropertyName ) )
            {
                m_htOptProperty[ p_strPropertyName ] = p_strVal;
            }
            else
            {
                m_htOptProperty.Add( p_strPropertyName , p_strVal );
            }
        }

        /// <summary>
        /// Returns the table itself, not a copy, so changes made by the caller change this plugin's
        /// options.
        /// </summary>
        public Hashtable getAllPropertys()
        {
            return m_htOptProperty;
        }

        #endregion;

        /// <summary>
        /// Used by CreateExcel to find the Excel main window by class and by the unique caption it
        /// sets.
        /// </summary>
        [ DllImport( "user32" , CharSet = CharSet.Auto , SetLastError = true ) ]
        private static extern int FindWindow( string lpClassName ,
        string lpWindowName ) ;

        //　ウィンドウの背後にあるスレッドのプロセスＩＤを取得する。
        [ DllImport( "user32" ,
        SetLastError=true) ]
        private static extern int
        GetWindowThreadProcessId(
        int hWnd , // ウィンドウのハンドル
        out int lpdwProcessId ) ;
        // プロセス ID

        #region プライベートメソッド

        /// <summary>
        /// Excelを起動し、閉じれないExcelが起動したことがわかるようにしておく
        /// </summary>
        private void CreateExcel()
        {
            // Any failure is passed on to the caller, and m_objApp may already be set at that
            // point.
            try
            {
                // Starts a new Excel application through the ProgID and keeps it in m_objApp until
                // Dispose.
                m_objApp = Lib.CreateObject( C_PRGID );
                // Gives this instance a caption made unique by the current time, so that the
                // window search below finds this process and not another Excel window.
                string strTitle = "AllPrint[" + System.DateTime.Now.ToString() + "]";
                Lib.setBindingProperty( m_objApp , "Caption" , new object[] { strTitle } );

                // Version is read first because the later blocks only touch properties that this
                // version supports.
                m_ExcelInfo.Version = System.Convert.ToDouble( Lib.getBindingProperty( m_objApp , "Version" ) );
                m_ExcelInfo.DisplayAlerts = System.Convert.ToBoolean( Lib.getBindingProperty( m_objApp , "DisplayAlerts" ) );
                // Each setting is saved before being changed, so Dispose can put back the user's
                // own values.
                Lib.setBindingProperty( m_objApp , "DisplayAlerts" , new object[] { false } );

                // Events are turned off so that workbook event code does not run while books are
                // opened, selected and printed.
                m_ExcelInfo.EnableEvents = System.Convert.ToBoolean( Lib.getBindingProperty( m_objApp , "EnableEvents" ) );
                Lib.setBindingProperty( m_objApp , "EnableEvents" , new object[] { false } );

                // FeatureInstall is set to 0 only for Version 9.0 or later, matching the check in
                // Dispose.
                if ( m_ExcelInfo.Version >= 9.0 )
                {
                    // The current value is stored so that Dispose can write it back.
                    m_ExcelInfo.FeatureInstall = System.Convert.ToInt32( Lib.getBindingProperty( m_objApp , "FeatureInstall" ) );
                    Lib.setBindingProperty( m_objApp , "FeatureInstall" , new object[] { 0 } );    //msoFeatureInstallNone
                }
                // AutomationSecurity is read and set only for Version 10.0 or later, matching the
                // check in Dispose.
                if ( m_ExcelInfo.Version >= 10.0 )
                {
                    m_ExcelInfo.AutomationSecurity = System.Convert.ToInt32( Lib.getBindingProperty( m_objApp , "AutomationSecurity" ) );
                    // The value 3 is the force-disable setting named in the trailing comment,
                    // applied to books this instance opens.
                    Lib.setBindingProperty( m_objApp , "AutomationSecurity" , new object[] { 3 } );    //msoAutomationSecurityForceDisable
                }

                //プロセスIDを取得する
                int hWnd = FindWindow( "XLMAIN" , strTitle );
                // The window handle from the caption search gives the owning process id, which is
                // kept in m_proExcel so that Dispose can kill it.
                int Pid;
                GetWindowThreadProcessId( hWnd , out Pid );

                //プロセスIDから、プロセス情報を取得し
                m_proExcel = Process.GetProcessById( Pid );

                //Office2007の互換機能パックが存在するか確認する
                m_ExcelInfo.InstallOffice2007Compatible = false;
                // The Uninstall registry key is searched only for Excel versions before 12.
                if ( m_ExcelInfo.Version < 12.0 )
                {
                    // Opened read-only under HKEY_LOCAL_MACHINE.
                    using ( RegistryKey regUninstall = Registry.LocalMachine.OpenSubKey( @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall" , false ) )
                    {
                        // Each subkey is an installed product, and only its DisplayName value is
                        // compared.
                        foreach ( string strKey in regUninstall.GetSubKeyNames() )
                        {
                            //Office2007の互換機能パックはUninstallキーの配下に存在する
                            using ( RegistryKey regKey = Registry.LocalMachine.OpenSubKey( @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + strKey , false ) )
                            {
                                // Looks only for the DisplayName value in each key.
                                foreach ( string strName in regKey.GetValueNames() )
                                {
                                    if ( strName == "DisplayName" )
                                    {
                                        // Exact, case-sensitive comparison against the two display
                                        // names in the condition below.
                                        string strValue = regKey.GetValue( strName ).ToString();
                                        // Either display name counts as the compatibility pack
                                        // being installed.
                                        if ( strValue.Equals( @"Compatibility Pack for the 2007 Office system" ) || strValue.Equals( @"2007 Office system 互換機能パック" ) )
                                        {
                                            m_ExcelInfo.InstallOffice2007Compatible = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            // Stops scanning further keys once a match is found.
                            if ( m_ExcelInfo.InstallOffice2007Compatible )
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch ( Exception e )
            {
                throw e;
            }
        }

        /// <summary>
        /// Opens m_strFileName read-only and returns the workbook, or null after showing a message.
        /// The caller owns the book and must close and release it.
        /// </summary>
        private object GetBook()
        {
            // Excel がインストールされているかどうかをチェック
            if ( Lib.GetTypeFromProgID( C_PRGID , false ) == null )
            {
                throw new ApplicationException( "Excelがインストールされていません。" );
            }

            //印刷ファイルがあるかどうか
            if ( !File.Exists( this.m_strFileName ) )
            {
                throw new Exception( "ファイルが見つかりません。" );
            }

            // The shared Excel instance is started on first use and reused for later books.
            if ( m_objApp == null )
            {
                try
                {
                    CreateExcel();
                }
                catch ( Exception e )
                {
                    throw e;
                }
            }

            // Only the Workbooks collection is released here; the opened book is handed back to
            // the caller.
            object oBook = null;
            object oWorkbooks = null;

            // Open errors are shown and turned into null, so callers do not need their own catch
            // for them.
            try
            {
                // The Workbooks collection is fetched only so that Open can be called on it.
                oWorkbooks = Lib.getBindingProperty( m_objApp , "Workbooks" );
                // Positional arguments for Workbooks.Open: the file name, UpdateLinks 0 so links
                // are not refreshed, and ReadOnly true.
                oBook = Lib.doBindingMethod( oWorkbooks , "Open" , new object[] { this.m_strFileName , 0 , true } );

                //nullの場合は、オープンが出来なかったので、エラーメッセージを返す
                if ( oBook == null )
                {
                    // The message lists likely causes such as a password, damage or missing access
                    // rights.
                    Msg.getInstance().ErrMsg( m_Form , "【" + m_strFileName + "】のオープンが出来ませんでした。\nパスワード保護、破損、アクセス権なし等の理由が考えられます。" );
                    return null;
                }

                // The finally block still releases the Workbooks collection before the book is
                // returned.
                return oBook;
            }
            catch ( Exception e )
            {
                Msg.getInstance().ErrMsg( OwnerForm , e.ToString() );
                return null;
            }
            finally
            {
                // Released on every path, including a successful open.
                if ( oWorkbooks != null )
                {
                    Lib.ReleaseComObject( oWorkbooks );
                    oWorkbooks = null;
                }
            }
        }

        /// <summary>
        /// Sums the page counts of the visible sheets into m_intTotalPage and records the file
        /// time. The active sheet ends up the same as before the count.
        /// </summary>
        private void GetExcelInfo( object oBook )
        {
            object oWorksheets = null;
            object oActiveSheet = null;
            object oMacro = null;
            // Errors propagate to the caller after the sheet and collection references are
            // released.
            try
            {
                // The original active sheet is kept so that it can be selected again after the
                // loop.
                oActiveSheet = Lib.getBindingProperty( oBook , "ActiveSheet" );
                oWorksheets = Lib.getBindingProperty( oBook , "Worksheets" );
                // Sheets are numbered from 1 to Count, which matches the loop bounds below.
                int intWorksheetsCount = System.Convert.ToInt32( Lib.getBindingProperty( oWorksheets , "Count" ) );
                StringBuilder sbPrintSheets = new StringBuilder();

                // Counted locally so that m_intTotalPage changes only if every sheet was read
                // without error.
                int intTotalPage = 0;
                // Worked example: three sheets where sheet 2 is hidden and sheets 1 and 3 report 2
                // and 3 pages gives a total of 5.
                for ( int i = 1 ; i <= intWorksheetsCount ; i++ )
                {
                    object oWorksheet = null;
                    try
                    {

                        // Each sheet is fetched by its 1-based index and released in the finally
                        // block.
                        oWorksheet = Lib.getBindingProperty( oWorksheets , "Item" , new object[] { i } );

                        // Visible is an XlSheetVisibility: -1 visible, 0 hidden, 2 very hidden.
                        bool blnVisible = System.Convert.ToInt32( Lib.getBindingProperty( oWorksheet , "Visible" ) ) == -1;
                        // Hidden and very hidden sheets are skipped, so they add neither pages nor
                        // names.
                        if ( blnVisible )
                        {
                            //ページ計算はシートが可視状態の時だけ行う

                            if ( sbPrintSheets.Length > 0 )
                            {
                                // Visible sheet names are joined with ':' between them.
                                sbPrintSheets.Append( ":" );
                            }
                            // Names are taken in sheet order.
                            sbPrintSheets.Append( Lib.getBindingProperty( oWorksheet , "Name" ).ToString() );

                            // The sheet must be active before the macro call, because the Excel 4
                            // macro reads the active sheet.
                            Lib.doBindingMethod( oWorksheet , "Select" );
                            // The macro's result is converted to an int and added to the total as
                            // this sheet's page count.
                            intTotalPage += System.Convert.ToInt32( Lib.getBindingProperty( m_objApp , "ExecuteExcel4Macro" , new object[] { "GET.DOCUMENT(50)" } ) );

                        }
                    }
                    catch ( Exception e )
                    {
                        throw e;
                    }
                    finally
                    {
                        if ( oWorksheet != null )
                        {
                            Lib.ReleaseComObject( oWorksheet );
                            oWorksheet = null;
                        }
                    }
                }

                // Selecting each sheet above made the last one active, so the sheet that was active
                // before is selected again; printing the active sheet prints that one.
                Lib.doBindingMethod( oActiveSheet , "Select" );

                // The stored timestamp is what PrintOut and ShowSetting compare with the file
                // later to see whether it changed.
                this.m_dtUpdateTime = File.GetLastWriteTime( this.m_strFileName );
                // Written only after every sheet was read, so an error partway through keeps the
                // previous count.
                if ( this.m_intTotalPage != intTotalPage )
                {
                    this.m_intTotalPage = intTotalPage;
                }
            }
            catch ( Exception e )
            {
                throw e;
            }
            finally
            {
                // The worksheets collection and the active sheet reference are released whether or
                // not the count succeeded.
                if ( oWorksheets != null )
                {
                    Lib.ReleaseComObject( oWorksheets );
                    oWorksheets = null;
                }
                if ( oActiveSheet != null )
                {
                    Lib.ReleaseComObject( oActiveSheet );
                    oActiveSheet = null;
                }
                if ( oMacro != null )
                {
                    Lib.ReleaseComObject( oMacro );
                    oMacro = null;
                }
            }
        }

        /// <summary>
        /// オプションプロパティの名称かどうか
        /// </summary>
        /// <param name="strPropertyName">プロパティ名称</param>
        /// <returns>true [オプションプロパティ名] , false [オプションプロパティ名ではない]</returns>
        private bool IsProperty( string strPropertyName )
        {
            // The option names are matched exactly and with case sensitivity.
            foreach ( string strP in this.PROPERTY_OPT_LIST )
            {
                if ( strP.Equals( strPropertyName ) )
                {
                    return true;
                }
            }
            // Any name that is not in the list, including an empty one, is rejected.
            return false;
        }
        #endregion
    }
}
