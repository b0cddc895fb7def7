/*
 * Prints Word documents by late-bound COM automation on one Word instance that is started lazily
 * and shared across calls. isPrint(file), ShowSetting and PrintOut reach CreateWord through GetDoc
 * or directly. CreateWord saves Word's alert, feature-install and macro-security settings into the
 * static m_wordInfo, overrides them, and records Word's process. GetDoc opens the file and counts
 * its pages into TotalPage and UpdateTime. PrintOut may show PrintForm, raises the four events,
 * selects the printer and prints all pages or a page range. Dispose restores the saved settings,
 * quits Word and kills a leftover process.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Reflection;
using CALVITRA.Print.JobCtl;
using CALVITRA.CLib;

namespace CALVITRA.Print.Plugin.PrintWord
{
	/// <summary>
	/// Word文書用印刷プラグインクラスです。
	/// </summary>
	public class PrintWord : CALVITRA.Print.Plugin.IPrintPlugin, IDisposable
	{
		/// <summary>Word用OLE Automation名</summary>
		private const string	C_PRGID = "Word.Application";
		/// <summary>データ拡張子</summary>
		private const string	EXTEN = "doc";
		/// <summary>データ拡張子</summary>
		private const string	EXTEN_2007 = "docx;docm";

		#region メンバ変数
		/// <summary>印刷確認を行うか</summary>
		private bool	m_blnConfirm;
		/// <summary>印刷対象ファイル名</summary>
		private string	m_strFileName;
		/// <summary>コマンドライン</summary>
		private string	m_strCommandLine;
		/// <summary>印刷フォーム</summary>
		private Form	m_Form;
		/// <summary>次回から確認を行わない</summary>
		private bool	m_blnNextNotConfirm;

		/// <summary>Wordアプリケーション</summary>
		private object	m_objApp;
		/// <summary>印刷ページ数</summary>
		private int		m_intTotalPage;
		/// <summary>更新時刻</summary>
		private DateTime m_dtUpdateTime;
		/// <summary>印刷ページを引き継ぐか</summary>
		private bool	m_bln印刷ページを引き継ぐ;

		/// <summary>印刷条件一時保存用</summary>
		private Hashtable	m_htOptProperty;
		/// <summary>印刷オプション名リスト</summary>
		private readonly string[]	PROPERTY_OPT_LIST = { "印刷範囲","PrinterName" };
		/// <summary>プリンタ監視クラス</summary>
		PrinterWatch		m_pw;
		/// <summary>Wordバージョン等情報</summary>
		static WordInfo	m_wordInfo;
		/// <summary>プロセス取得用</summary>
		Process	m_myProcess;

		#endregion メンバ変数

		#region Windows API
		/// <summary>
		/// 指定したウィンドウクラス名とウィンドウ名を指定して、ウィンドウのハンドル値を取得します。
		/// </summary>
		/// <param name="lpClassName">クラス名文字列</param>
		/// <param name="lpWindowName">ウィンドウ名文字列</param>
		/// <returns>ウィンドウのハンドル値は返します。</returns>
		[DllImport("user32", SetLastError = true,
			 CharSet = CharSet.Auto)]
		private static extern int FindWindow(string lpClassName,
			string lpWindowName);

		/// <summary>
		/// ウィンドウハンドルから、そのウィンドウを作成したプロセスのIDを返します。
		/// </summary>
		/// <param name="hWnd">ウィンドウのハンドル値</param>
		/// <param name="lpDwProcessId">プロセスのIDの値</param>
		/// <returns>プロセスIDは返します。</returns>
		[DllImport("user32", SetLastError = true)]
		private static extern int GetWindowThreadProcessId(
			int hWnd,
			out int lpDwProcessId);
		#endregion Windows API

		#region スレッド制御用ハンドル
		/// <summary>印刷開始直前デリゲート</summary>
		private EventHandler	m_ehPrintStart;
		/// <summary>印刷終了後デリゲート</summary>
		private EventHandler	m_ehPrintEnd;
		/// <summary>キャンセル時デリゲート</summary>
		private EventHandler	m_ehPrintCancel;
		/// <summary>異常終了時デリゲート</summary>
		private EventHandler	m_ehPrintAbort;
		#endregion

		#region イベントハンドル
		/// <summary>印刷開始直前イベント</summary>
		public event		EventHandler PrintStart{
			// Subscribers go into private delegate fields so PrintOut can null-check and invoke
			// each one directly.
			add {m_ehPrintStart += value; }
			remove {m_ehPrintStart -= value; }
		}
		/// <summary>印刷終了後イベント</summary>
		public event		EventHandler PrintEnd{
			add {m_ehPrintEnd += value; }
			remove {m_ehPrintEnd -= value; }
		}
		/// <summary>キャンセルした場合</summary>
		public event		EventHandler PrintCancel{
			add {m_ehPrintCancel += value; }
			remove {m_ehPrintCancel -= value; }
		}
		/// <summary>異常終了時イベント</summary>
		public event		EventHandler PrintAbort{
			add {m_ehPrintAbort += value; }
			remove {m_ehPrintAbort -= value; }
		}
		#endregion

		#region コンストラクタ・デストラクタ
		/// <summary>
		/// PrintWordクラスのデフォルトコンストラクタです。
		/// </summary>
		public PrintWord()
		{
			m_objApp = null;
			// Only checks that the ProgID is registered; Word itself is not started until a
			// document or extension check needs it.
			if(Lib.GetTypeFromProgID(C_PRGID) == null){
				throw(new ApplicationException("Wordがインストールされていません。"));
			}
			m_strFileName = "";
			m_strCommandLine = "";
			// TotalPage 0 and a default DateTime mean no document has been counted. Because
			// ShowSetting compares the file's write time with UpdateTime, the first ShowSetting
			// always opens and counts the file.
			TotalPage = 0;
			UpdateTime = new DateTime();
			m_htOptProperty = new Hashtable();
			// Going through setOptProperty creates both allowed keys with empty values. An empty
			// range prints the whole document, and an empty printer name falls back to the default
			// printer.
			this.setOptProperty("印刷範囲","");
			this.setOptProperty("PrinterName","");

			m_Form = null;
			m_blnNextNotConfirm = false;
			m_myProcess = null;
		}

		/// <summary>
		/// Wordの設定を元に戻し、Wordを終了します。
		/// </summary>
		public void Dispose()
		{
			// When Word was never started there is nothing to restore. m_myProcess is set only in
			// CreateWord after m_objApp, so it is handled inside this branch too.
			if(m_objApp != null)
			{
				try
				{
					try
					{
						// Writes back the values CreateWord saved, using the same version
						// thresholds, so only properties that were read get restored.
						Lib.setBindingProperty(m_objApp, "DisplayAlerts", m_wordInfo.DisplayAlerts);
						if(m_wordInfo.Version >= 9)
						{
							Lib.setBindingProperty(m_objApp, "FeatureInstall", m_wordInfo.FeatureInstall);
						}
						if(m_wordInfo.Version >= 10)
						{
							Lib.setBindingProperty(m_objApp, "AutomationSecurity", m_wordInfo.AutomationSecurity);
						}
						// The named SaveChanges=false makes Quit discard unsaved changes instead
						// of prompting.
						Lib.doBindingMethod(m_objApp, "Quit",
							new Object[] { false },
							new String[] { "SaveChanges" });
					}
					catch(Exception ex)
					{
						throw(ex);
					}
				}
				finally
				{
					// The COM reference is released and the field cleared even when restoring or
					// Quit throws; the exception then still leaves Dispose.
					Lib.ReleaseComObject(m_objApp);
					m_objApp = null;
				}

				// Wordプロセスが残っていれば終了させる
				if(m_myProcess != null)
				{
					// Reached only when restore and Quit did not throw. If the recorded Word
					// process has not exited yet, it is killed, then the handle is disposed.
					if(!m_myProcess.HasExited)
					{
						m_myProcess.Kill();
					}
					m_myProcess.Dispose();
					m_myProcess = null;
				}
			}
		}
		#endregion

		#region プロパティ
		/// <summary>印刷ファイル名を取得、設定します。</summary>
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
		/// <summary>印刷プラグインを使用するフォームを設定します</summary>
		public Form  OwnerForm
		{
			get{return m_Form;}
			set{m_Form = value;}
		}
		/// <summary>サポートするファイル拡張子を取得します。（複数ある場合は「;」でsplitする）</summary>
		public string Exten
		{
			get
			{
				// Always gives "doc;docx;docm" whatever the Word version. isPrint(string) narrows
				// this to "doc" for older Word without the compatibility pack.
				return EXTEN + ";" + EXTEN_2007;
			}
		}
		/// <summary>
		/// 印刷ジョブ用のコマンドライン
		/// （JobControl.exeで使用）
		/// </summary>
		public string CommandLine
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

		/// <summary>プラグインの説明を取得します。</summary>
		public string Comment
		{
			get
			{
				return "WORD文書の印刷を行います。";
			}
		}

		/// <summary>バージョンを取得します。</summary>
		public string Version
		{
			get
			{
				// This is the plugin assembly's own version, not Word's; Show displays it.
				Assembly myAssembly = Assembly.GetExecutingAssembly();
				System.Version myVersion = myAssembly.GetName().Version;
				return myVersion.ToString();
			}
		}

		/// <summary>使用プリンタアプリのバージョンを取得します。</summary>
		public string PrintAppVersion
		{
			get
			{
				// Reads the static m_wordInfo, so it gives "0" until CreateWord has run in this
				// process.
				return m_wordInfo.Version.ToString();
			}
		}

		/// <summary>印刷ページ数を取得、設定します。</summary>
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

		/// <summary>プリンタ設定変更時刻を取得、設定します。</summary>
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

		/// <summary>オプションプロパティ名を取得するプロパティ</summary>
		public string[] PropertyOptNames
		{
			get
			{
				// Copies the keys into a new array so callers cannot change the table. The order
				// follows Hashtable enumeration, not insertion.
				string[] strProps = new String[m_htOptProperty.Count];
				m_htOptProperty.Keys.CopyTo(strProps,0);
				return strProps;
			}
		}

		/// <summary>印刷設定状況を取得するプロパティ</summary>
		public string SetString
		{
			get
			{
				string strVal = "";
				// An empty range gives "全て"; a range such as "1-3" gives "ページ：1-3".
				if(getOptProperty("印刷範囲").Equals("")){
					strVal = "全て";
				}
				else{
					strVal = "ページ：" + getOptProperty("印刷範囲");
				}
				return strVal;
			}
		}


		/// <summary>プロパティが存在するかを示すプロパティ</summary>
		public bool IsOptionProperty
		{
			get
			{
				// The constructor always adds both option keys, so this is true for any
				// constructed instance.
				if(m_htOptProperty.Count > 0){
					return true;
				}
				else{
					return false;
				}
			}
		}

		/// <summary>「次回から表示しない」チェックボックス値を取得、設定するプロパティ</summary>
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
		/// <summary>印刷確認を行うか</summary>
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
		/// <summary>印刷ページを引き継ぐか</summary>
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

		/// <summary>Wordのバージョン等情報を取得します</summary>
		internal static WordInfo Word
		{
			get{return m_wordInfo;}
		}

		public PrinterWatch PrtWatch
		{
			get{return m_pw;}
			set{m_pw=value;}
		}

		#endregion プロパティ

		#region public メソッド
		/// <summary>
		/// オブジェクトを初期化します。
		/// </summary>
		public void init()
		{
			// Resets per-file state only. Word stays running, and Confirm, SucceedPrintPage,
			// OwnerForm, CommandLine and the printer watcher are kept.
			m_strFileName = "";
			m_intTotalPage = 0;
			UpdateTime = new DateTime();
			this.setOptProperty("印刷範囲","");
			this.setOptProperty("PrinterName","");
			m_blnNextNotConfirm = false;
		}

		/// <summary>
		/// 印刷を実行します。
		/// </summary>
		public bool PrintOut()
		{
			// プリンタ設定の変更を無効にする
			m_pw.StopWatch();

			// Printer watching has already been stopped before these checks, so PrtWatch must be
			// assigned before PrintOut is called. A missing Word or file throws instead of
			// returning false.
			if(Lib.GetTypeFromProgID(C_PRGID) == null){
				throw(new ApplicationException("Wordがインストールされていません。"));
			}
			if(File.Exists(this.m_strFileName) == false){
				throw(new ApplicationException("ファイルがありません。"));
			}

			// Locals start null so the finally block closes and releases only what was actually
			// obtained.
			object oDoc = null;
			object objOptions = null;
			object oPro = null;
			DialogResult	dlgRet = DialogResult.OK;

			try
			{
				// ドキュメントオブジェクトを取得
				if(GetDoc(out oDoc) == false)
				{
					// GetDoc has already shown its own message. Returning here still runs the
					// finally block, so PrintEnd is raised and an opened document is closed.
					return false;
				}

				// オプションオブジェクトを取得
				objOptions = Lib.getBindingProperty(m_objApp,"Options");

				#region 確認後印刷の場合
				// Cancel raises PrintCancel and returns true. Any other non-OK result raises
				// PrintAbort and returns false. Both paths still pass through the outer finally,
				// so PrintEnd also fires.
				if(Confirm == true){
					PrintForm frmOpt = new PrintForm(this,true);
					try
					{
						dlgRet = frmOpt.ShowDialog(m_Form);
						if(dlgRet != DialogResult.OK){
							if(dlgRet == DialogResult.Cancel)
							{
								// キャンセルの場合はイベント キャンセルを発生（TRUE）
								if(m_ehPrintCancel != null){
									m_ehPrintCancel(this, new EventArgs());
								}
								return true;
							}
							else
							{
								// キャンセル以外の場合はイベント アボートを発生（FALSE）
								if(m_ehPrintAbort != null){
									m_ehPrintAbort(this, new EventArgs());
								}
								return false;
							}
						}
						else
						{
							if(m_Form != null){
								// Repaints the owner form after the dialog closes and before
								// printing starts.
								m_Form.Refresh();
							}
						}
					}
					finally
					{
						if( frmOpt != null )
							frmOpt.Dispose();
					}
				}
				#endregion 確認後印刷の場合

				#region ここで印刷開始させる前イベントを発生
				if(m_ehPrintStart != null)
					m_ehPrintStart(this,new EventArgs());
				#endregion

				// The PrintDocument is used only to read the default printer's name when no
				// PrinterName option is set.
				PrintDocument pd = new PrintDocument();
				string strPrinterName = getOptProperty("PrinterName");
				if(strPrinterName.Equals("")){
					strPrinterName = pd.PrinterSettings.PrinterName;
				}
				PrinterCtl pc = new PrinterCtl();
				pc.OpenPrinter(strPrinterName);

				// Builds the ActivePrinter string from the opened printer. For example, device
				// "P1" on port "LPT1" gives "P1 on LPT1:". The printer is closed before Word is
				// told to use it.
				string strPName = pc.DeviceName + " on " + pc.Port + ":";
				pc.ClosePrinter();
				Lib.setBindingProperty(m_objApp,"ActivePrinter",new object[] { strPName });

				// 印刷実行
				if(getOptProperty("印刷範囲").Equals(""))
				{
					// Background=false makes Word print in the foreground, so the call returns
					// before the finally block closes the document.
					Lib.doBindingMethod(oDoc, "PrintOut",
						new Object[] { false },
						new String[] { "Background" });
				}
				else
				{
					// A non-empty range prints by page: Range is wdPrintRangeOfPages (4) and the
					// option text is passed unchanged as Pages, e.g. "1-3,5".
					Lib.doBindingMethod(oDoc, "PrintOut",
						new Object[]{ WdPrintOutRange.wdPrintRangeOfPages, getOptProperty("印刷範囲"), false },
						new String[] { "Range", "Pages", "Background" });
				}

			}
			catch(Exception ex)
			{
				// Any failure, including event handlers and printer selection, is shown with its
				// stack trace and gives false. Cleanup still runs in finally.
				CALVITRA.CLib.Msg.getInstance().ErrMsg(m_Form, "【" + m_strFileName + "】の印刷でエラーが発生しました。\n" + ex.Message + "\n" + ex.StackTrace );
				return false;
			}
			finally
			{
				try
				{
					// 後印刷処理
					#region 印刷終了後イベントを発生
					if(m_ehPrintEnd != null)
						m_ehPrintEnd(this, new EventArgs());
					#endregion 印刷終了後イベントを発生

					// Word文書を閉じる。（印刷完了を待って後開放させる）
					if(oDoc != null)
					{
						// Setting Saved to true before Close stops Word from asking to save
						// changes; this runs on every path once a document was opened.
						Lib.setBindingProperty(oDoc, "Saved",true);
						Lib.doBindingMethod(oDoc, "Close");
						Lib.ReleaseComObject(oDoc);
					}

					if(oPro!=null)
					{
						Lib.ReleaseComObject(oPro);
					}

					if(objOptions!=null)
					{
						Lib.ReleaseComObject(objOptions);
					}
				}
				finally
				{
					// Locals are cleared even if raising PrintEnd, closing or releasing throws.
					oDoc = null;
					oPro = null;
					objOptions = null;
				}
			}
			return true;
		}

		/// <summary>
		/// 印刷設定画面を表示します。
		/// </summary>
		public DialogResult ShowSetting()
		{
			if(Lib.GetTypeFromProgID(C_PRGID) == null){
				throw(new ApplicationException("Wordがインストールされていません。"));
			}
			if(File.Exists(this.m_strFileName) == false){
				throw(new ApplicationException("ファイルがありません。"));
			}

			// The file is reopened and recounted only when its write time differs from the
			// UpdateTime stored by the last GetDoc.
			DateTime dtUpdate = File.GetLastWriteTime(m_strFileName);
			DateTime dtUpdated = UpdateTime;
			if(dtUpdate.CompareTo(dtUpdated) != 0){
				object oDoc = null;
				try
				{
					// The return value is ignored. Only the side effects matter here: TotalPage
					// and UpdateTime are refreshed on success, and the document is closed below.
					GetDoc(out oDoc);
				}
				catch(Exception ex)
				{
					throw(ex);
				}
				finally
				{
					if(oDoc != null)
					{
						try
						{
							// Errors while closing are swallowed so the COM reference is still
							// released.
							Lib.setBindingProperty(oDoc, "Saved", new object[] { true });
							Lib.doBindingMethod(oDoc, "Close");
						}
						catch
						{
						}
						Lib.ReleaseComObject(oDoc);
						oDoc = null;
					}
				}
			}

			// Opened with false, where PrintOut passes true. The dialog result is returned to the
			// caller as is.
			PrintForm frmOpt = new PrintForm(this,false);
			DialogResult res = DialogResult.Cancel;
			try
			{
				res = frmOpt.ShowDialog(m_Form);
			}
			finally
			{
				if( frmOpt != null )
					frmOpt.Dispose();
			}
			return res;
		}

		/// <summary>
		/// プラグインの情報を表示します。
		/// </summary>
		public void Show()
		{
			Msg.getInstance().Infomation(OwnerForm, "Word文書を印刷するプラグインです。" + "\n" + "Version " + this.Version);
		}

		/// <summary>
		/// 印刷用プラグインが有効かどうかを調べます。
		/// </summary>
		/// <returns>Wordがインストールされていれば「True」を返します。</returns>
		public bool isPrint()
		{
			// Checks only that the ProgID is registered and does not start Word, unlike the
			// overload that takes a file name.
			return Lib.GetTypeFromProgID(C_PRGID) != null;
		}

		/// <summary>
		/// 指定した印刷対象ファイルを印刷できるかどうかを判定します。
		/// </summary>
		/// <param name="p_strFileName">印刷対象ファイル名</param>
		/// <returns>印刷対象ファイルが印刷できればTrue</returns>
		public bool isPrint(string p_strFileName)
		{
			// 初期化
			if(Lib.GetTypeFromProgID(C_PRGID) == null)
				return false;
			if(File.Exists(p_strFileName) == false)
				return false;

			// The extension includes its dot and is lower-cased, so "a.DOCX" becomes "docx". A
			// length under 2 rejects names with no extension or a bare trailing dot.
			string strExtenPart = Path.GetExtension(p_strFileName);
			if(strExtenPart.Length < 2)
				return false;
			string strExten = strExtenPart.Substring(1).ToLower();	// ファイル拡張子のみ

			// Word文書ハンドル取得
			if(m_objApp == null)
				CreateWord();

			// Word is started first if needed, because the version and pack flag are known only
			// after CreateWord. Version 12 or later, or the pack, accepts doc, docx and docm;
			// otherwise only doc. For example, version 11 without the pack rejects "x.docx".
			string[] exten;
			if((m_wordInfo.Version >= 12) || m_wordInfo.InstallOffice2007Compatible)
				exten = (EXTEN + ";" + EXTEN_2007).Split(';');
			else
				exten = EXTEN.Split(';');

			foreach(string tmp in exten)
			{
				if(tmp.Equals(strExten))
					return true;
			}

			return false;
		}

		#region プロパティアクセサメソッド（オプション用）

		/// <summary>
		/// オプション用プロパティの値を取得するメソッドです。
		/// </summary>
		/// <param name="p_strPropertyName">対象プロパティ名</param>
		/// <returns>プロパティの値</returns>
		public string getOptProperty(string p_strPropertyName)
		{
			// An unknown name shows an error and returns "", which callers cannot tell apart from
			// an empty value; for the range, empty means all pages.
			if(!IsProperty(p_strPropertyName)){
				Msg.getInstance().ErrMsg(this.OwnerForm, "【" + p_strPropertyName + "】プロパティは使用できません。");
				return "";
			}

			if(m_htOptProperty.ContainsKey(p_strPropertyName)){
				return m_htOptProperty[p_strPropertyName].ToString();
			}
			else{
				return "";
			}
		}

		/// <summary>
		/// オプション用プロパティの値を設定するメソッドです。
		/// </summary>
		/// <param name="p_strPropertyName">対象プロパティ名</param>
		/// <param name="p_strVal">設定値</param>
		public void setOptProperty(string p_strPropertyName, object p_strVal)
		{
			// An unknown name shows an error and stores nothing. A known name overwrites its value
			// or is added.
			if(!IsProperty(p_strPropertyName)){
				Msg.getInstance().ErrMsg(this.OwnerForm, "【" + p_strPropertyName + "】プロパティは使用できません。");
				return;
			}

			if(m_htOptProperty.ContainsKey(p_strPropertyName)){
				m_htOptProperty[p_strPropertyName] = p_strVal;
			}
			else{
				m_htOptProperty.Add(p_strPropertyName,p_strVal);
			}
		}
		#endregion プロパティアクセサメソッド

		/// <summary>
		/// 印刷条件情報が格納されています。
		/// </summary>
		/// <returns>印刷条件情報本体</returns>
		public Hashtable getAllPropertys()
		{
			// Returns the live table, not a copy, so changes the caller makes are seen by
			// getOptProperty.
			return m_htOptProperty;
		}
		#endregion public メソッド

		#region private メソッド
		/// <summary>
		/// Wordを起動し、バージョン等の情報を取得する。
		/// </summary>
		private void CreateWord()
		{
			try
			{
				// The caption includes the current time so FindWindow below can find this
				// instance's main window by class and title.
				string strTitle = "AllPrint[" + DateTime.Now.ToString() + "]";
				m_objApp = Lib.CreateObject(C_PRGID);
				Lib.setBindingProperty(m_objApp, "Caption", strTitle);

				// 製品情報取得
				m_wordInfo = new WordInfo();
				// The version is parsed as a double, e.g. "11.0" gives 11. The thresholds 9, 10
				// and 12 decide which settings are saved and which extensions are accepted.
				m_wordInfo.Version = double.Parse(Lib.getBindingProperty(m_objApp, "Version").ToString());

				// 警告表示設定を退避し、無効にする
				m_wordInfo.DisplayAlerts = int.Parse(Lib.getBindingProperty(m_objApp, "DisplayAlerts").ToString());
				// The original value is saved before it is overridden so Dispose can restore it.
				Lib.setBindingProperty(m_objApp, "DisplayAlerts", false);

				if(m_wordInfo.Version >= 9)
				{
					m_wordInfo.FeatureInstall = int.Parse(Lib.getBindingProperty(m_objApp, "FeatureInstall").ToString());
					Lib.setBindingProperty(m_objApp, "FeatureInstall", 0);
				}
				if(m_wordInfo.Version >= 10)
				{
					m_wordInfo.AutomationSecurity = int.Parse(Lib.getBindingProperty(m_objApp, "AutomationSecurity").ToString());
					Lib.setBindingProperty(m_objApp, "AutomationSecurity", 3);	// msoAutomationSecurityForceDisable
				}

				// Maps the window found by class and caption to its process ID. The process is
				// kept so Dispose can kill Word if it outlives Quit.
				int intHandle = FindWindow("OpusApp", strTitle);
				int PID;
				GetWindowThreadProcessId(intHandle, out PID);		// ひとまず、プロセスIDを取得する・・
				m_myProcess = Process.GetProcessById(PID);

				// 2007 Compatible Pack を検出する
				m_wordInfo.InstallOffice2007Compatible = false;
				// Detection runs only below version 12. It scans the uninstall subkeys under HKLM
				// for a DisplayName equal to one of two fixed names. The inner break ends the
				// value scan, and the flag check then stops the subkey scan.
				if(m_wordInfo.Version < 12)
				{
					string strKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
					Microsoft.Win32.RegistryKey rkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strKey, false);

					foreach (string subKeyName in rkey.GetSubKeyNames())
					{
						Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strKey + @"\" + subKeyName, false);

						foreach (string value in subKey.GetValueNames())
						{
							if(value == "DisplayName")
							{
								string strValue = subKey.GetValue(value).ToString();
								if(strValue.Equals("Compatibility Pack for the 2007 Office system")
									|| strValue.Equals("2007 Office system 互換機能パック"))
								{
									m_wordInfo.InstallOffice2007Compatible = true;
									break;
								}
							}
						}

						subKey.Close();
						if(m_wordInfo.InstallOffice2007Compatible == true)
						{
							break;
						}
					}
					rkey.Close();
				}
			}
			catch(Exception ex)
			{
				// Any failure propagates to the caller, leaving m_objApp as far as it was set.
				throw(ex);
			}
		}
		#region Acc用メソッド
		/// <summary>
		/// Word文書オブジェクトを取得します。
		/// </summary>
		/// <param name="oDoc">オブジェクトが返されます。</param>
		/// <returns>True:総ページ数が変わった</returns>
		private bool GetDoc(out object oDoc)
		{
			if(Lib.GetTypeFromProgID(C_PRGID) == null){
				throw(new ApplicationException("Wordがインストールされていません。"));
			}

			if(m_objApp == null){
				// ドキュメントハンドラを初期化
				CreateWord();
			}

			object objDocs = null;
			object objSecs = null;

			int intTotalPage = 0;	// 総ページ数

			try
			{
				// ドキュメントオブジェクトを取得
				objDocs = Lib.getBindingProperty(m_objApp, "Documents");
				// Positional arguments to Documents.Open: the file name, ConfirmConversions false
				// and ReadOnly true.
				oDoc = Lib.doBindingMethod(objDocs, "Open",
						   new Object[] { m_strFileName, false, true });

				// ドキュメントの読み込み失敗
				if(oDoc == null)
				{
					Msg.getInstance().ErrMsg(m_Form,
						"【" + m_strFileName + "】のオープンが出来ませんでした。" + "\n" +
						"パスワード保護、破損、アクセス権なし等の理由が考えられます。");
					// oDoc is null here, and the finally block still releases the Documents
					// collection.
					return false;
				}

				// レポートページネーション
				Lib.doBindingMethod(oDoc, "Repaginate", null);
				// 総セクション数取得
				objSecs = Lib.getBindingProperty(oDoc, "Sections");
				// Each section's end page is read. For sections ending on pages 2, 5 and 7, the
				// loop adds 1, 3 and 3 (the last section's end gets its 1 back), giving 7, the
				// last end page.
				int intSecCount = (int) Lib.getBindingProperty(objSecs, "Count");
				int intStartPage = 1;
				int intEndPage = 0;

				for(int i=1; i<= intSecCount; i++)
				{
					#region ページの取得
					object objSec = null;
					object objRange = null;

					try
					{
						// セクションの取得
						objSec = Lib.doBindingMethod( objSecs, "Item", new object[] {i} );
						objRange = Lib.getBindingProperty(objSec, "Range");

						// ページの取得（開始、終了）
						// wdActiveEndPageNumber
						int intPage = (int) Lib.getBindingProperty(objRange, "Information", new object[] {3});

						intEndPage = intPage - 1;
						if(i == intSecCount){
							intEndPage += 1;
						}

						// 合計
						intTotalPage += (intEndPage - intStartPage + 1);

						intStartPage = intEndPage+1;
					}
					catch(Exception ex)
					{
						// A failure in any section shows the exception and returns false. oDoc is
						// still open and goes back to the caller, whose finally block closes it.
						Msg.getInstance().ErrMsg(OwnerForm, ex.ToString());
						return false;
					}
					finally
					{
						if(objSec != null)
						{
							Lib.ReleaseComObject(objSec);
							objSec = null;
						}
						if(objRange != null)
						{
							Lib.ReleaseComObject(objRange);
							objRange = null;
						}
					}
					#endregion ページの取得
				}
				// True once the document is open and counted, whether or not the count changed
				// from the previous call; false is returned for a failed open or count.
				TotalPage = intTotalPage;
				// The file's write time is stored so ShowSetting can skip opening an unchanged
				// file.
				UpdateTime = File.GetLastWriteTime(m_strFileName);
				return true;
			}
			finally
			{
				if(objDocs != null)
				{
					Lib.ReleaseComObject(objDocs);
					objDocs = null;
				}
				if(objSecs != null)
				{
					Lib.ReleaseComObject(objSecs);
					objSecs = null;
				}
			}
		}
		#endregion Acc用メソッド
		/// <summary>
		/// 指定したプロパティがあるかどうかを調べます。
		/// </summary>
		/// <param name="strPropertyName">対象プロパティ名</param>
		/// <returns>プロパティが存在していれば「True」、していなければ「False」</returns>
		private bool IsProperty(string strPropertyName)
		{
			// Requires an exact, case-sensitive match with one of the names in PROPERTY_OPT_LIST.
			foreach(string item in PROPERTY_OPT_LIST)
			{
				if(item.Equals(strPropertyName)){
					return true;
				}
			}
			return false;
		}
		#endregion private メソッド

		#region 定数
		/// <summary>
		/// WdPrintOutRange（印刷範囲の種類）
		/// </summary>
		internal enum WdPrintOutRange
		{
			/// <summary>全て印刷</summary>
			wdPrintAllDocument	= 0,
			/// <summary>選択範囲を印刷</summary>
			wdPrintSelection	= 1,
			/// <summary>現在のページを印刷</summary>
			wdPrintCurrentPage	= 2,
			/// <summary>次の範囲を印刷</summary>
			wdPrintFromTo		= 3,
			/// <summary>ページで指定した範囲を印刷</summary>
			wdPrintRangeOfPages	= 4
		}
		#endregion 定数

		/// <summary>
		/// Wordのバージョン等情報
		/// </summary>
		internal struct WordInfo
		{
			/// <summary>アプリケーションバージョン情報</summary>
			public double	Version;
			/// <summary>元の警告表示設定;印刷中に警告が表示されるとハングするため、非表示にする</summary>
			public int		DisplayAlerts;
			/// <summary>元の機能インストール設定;起動時の表示でハングするのを防ぐため、無効にする</summary>
			public int		FeatureInstall;
			/// <summary>元のマクロのセキュリティ設定</summary>
			public int		AutomationSecurity;
			/// <summary>Office 2007 Compatibility Pack インストールされているか</summary>
			public bool		InstallOffice2007Compatible;
		}
	}
}
