/*
 * Prints PDF files for a print-plugin host in one of two ways. If the AcroExch.AVDoc ProgID is
 * registered, it drives Acrobat through COM. Otherwise it launches the program registered for .pdf
 * with command-line switches. The constructor decides once whether printing is possible at all.
 * Callers then set FileName, OwnerForm, PrtWatch and the two options, may call ShowSetting, and
 * call PrintOut. On the launcher path, PrintOut switches the default printer, starts the
 * PrinterWatch, runs the process and polls the spooler in WaitForPrintEnd. On the Acrobat path, it
 * opens the document, reads the page count and calls PrintPages once per requested range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Printing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using CALVITRA.CLib;
using CALVITRA.Print.Plugin;
using CALVITRA.Print.JobCtl;

namespace CALVITRA.Print.Plugin.PrintAcrobat
{
	/// <summary>
	/// AcrobatReaderでPDF文書を印刷するクラスです。
	/// </summary>
	public class PrintAcrobat : IPrintPlugin, IDisposable
	{		
		#region イベントハンドラ
		public event EventHandler PrintStart;
		public event EventHandler PrintEnd;
		public event EventHandler PrintCancel;
		public event EventHandler PrintAbort;
		#endregion

		//定数
		private readonly string[] PROPERTY_OPT_LIST = new string[]{"印刷範囲","PrinterName"};
		/// <summary>
		/// Compared in isPrint with the file's extension after the dot is trimmed and the text is
		/// lower-cased.
		/// </summary>
		private const string EXTEN = "pdf";
		// jobIDを監視する時間（ミリ秒）
		private const int DEFAULT_JOB_SCAN_START_TIMEOUT = 180000;
		//プリントスプーラがジョブを送り始めるまで、及びプリントスプーラに送ったジョブがプリントされる(スプール空になる)までの監視時間（ミリ秒）
		private const int DEFAULT_JOB_SCAN_END_TIMEOUT = 1800000;
		// プリントスプーラーのポーリング時間（ミリ秒）
		private const int DEFAULT_JOB_SCAN_INTERVAL = 30;


		//フィールド
		private bool m_blnConfirm;
		private string m_strFileName;
		private string m_strCommandLine;
		private Form m_Form;
		private bool m_blnNextNotConfirm;
		/// <summary>
		/// The AcroExch.AVDoc COM object. It is created lazily by CreateAcrobat and reused by later
		/// PrintOut and ShowSetting calls until Dispose releases it.
		/// </summary>
		private object m_objDoc;
		/// <summary>
		/// Filled by GetDoc from the PDDoc. PrintOut uses it to clamp page ranges and to build the
		/// whole-document range.
		/// </summary>
		private int m_intTotalPage;
		/// <summary>
		/// Write time of the file when GetDoc last read it. ShowSetting reopens the document only
		/// when the file's current write time differs from this value.
		/// </summary>
		private DateTime m_dtUpdateTime;
		private bool m_bln印刷ページを引き継ぐ;
		private Hashtable m_htOptProperty;
		/// <summary>
		/// Must be assigned through PrtWatch before PrintOut, which calls StopWatch on it first
		/// thing. WaitForPrintEnd reads its JobId and Printing.
		/// </summary>
		private PrinterWatch m_pw;
		/// <summary>
		/// Decided in the constructor. PrintOut, ShowSetting, Show and both isPrint overloads
		/// depend on it.
		/// </summary>
		private bool m_blnPrint;
		/// <summary>
		/// Set by FindAssociatedExecutableFile. It is true only when the registered ProgID has a
		/// shell\print\command key.
		/// </summary>
		private bool m_blnPrintAction;
		/// <summary>
		/// Executable path cut out of the registry command line. PrintOut reads its file version to
		/// choose the switches.
		/// </summary>
		private string m_strAppName;
		private Process m_proAdobe;
		private Process m_proPrint;
		/// <summary>
		/// A value of 0 removes the time limit in WaitForPrintEnd, because the elapsed counter is
		/// then never increased.
		/// </summary>
		private int m_jobScanStartTimeout = DEFAULT_JOB_SCAN_START_TIMEOUT;//タイムアウト時間（ミリ秒）
		private int m_jobScanEndTimeout = DEFAULT_JOB_SCAN_END_TIMEOUT; //タイムアウト時間（ミリ秒）
		private int m_jobScanInterval = DEFAULT_JOB_SCAN_INTERVAL; //ポーリング時間（ミリ秒）

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PrintAcrobat()
		{
			m_proAdobe = null;
			m_proPrint = null;
			m_objDoc = null;
			m_strAppName = "";
			m_Form = null;
			m_intTotalPage = 0;
			m_dtUpdateTime = new DateTime();
			m_strFileName = "";
			m_strCommandLine = "";
			m_blnNextNotConfirm = false;
			m_htOptProperty = new Hashtable();
			// Seeds the two allowed option keys with empty values, so IsOptionProperty is true and
			// an empty page range means every page.
			setOptProperty("印刷範囲","");
			setOptProperty("PrinterName","");

			// Without the Acrobat COM class, the program associated with .pdf is used instead.
			if(!chkAcrobatInstall())
			{
				//Adobe Readerの場合は関連付けられたアプリケーションを探す
				try
				{
					// Set to true before the registry lookup so that any exception in the lookup
					// falls through to the catch and leaves printing disabled.
					m_blnPrint = true;
					string strAppPath = FindAssociatedExecutableFile();
					// Expects the command to begin with a quoted path. For "C:\a.exe" "%1",
					// IndexOf(".exe") is 5, so Substring(1, 8) yields C:\a.exe.
					m_strAppName = strAppPath.Substring(1, strAppPath.IndexOf(".exe") + 3);
					// When a print verb is registered, any program is accepted. When only open or
					// read was found, the path must contain "Adobe".
					if(!m_blnPrintAction)
					{
						// Throws FileNotFoundException when the extracted path does not exist,
						// which ends in the catch with printing disabled.
						FileVersionInfo.GetVersionInfo(m_strAppName);
						if(m_strAppName.IndexOf("Adobe") >= 0)
						{
							m_blnPrint = true;
						}
						else
						{
							m_blnPrint = false;
						}
					}
				}
				catch(Exception)
				{
					m_blnPrint = false;
				}
			}
			else
			{
				m_blnPrint = true;
			}
		}
		#endregion

		#region 破棄処理
		/// <summary>
		/// リソースの解放
		/// </summary>
		public void Dispose()
		{
			// Releases either the COM document or the launched processes, never both in one call.
			if(m_objDoc != null)
			{
				try
				{
					Lib.ReleaseComObject(m_objDoc);
					m_objDoc = null;
				}
				catch(Exception ex)
				{
					throw ex;
				}
			}
			else
			{
				if(m_proPrint != null)
				{
					try
					{
						try
						{
							// Kill fails if the process has already exited. That error is ignored
							// and the finally still disposes the handle.
							m_proPrint.Kill();
						}
						catch{}
					}
					finally
					{
						m_proPrint.Dispose();
						m_proPrint = null;
					}
				}
				if(m_proAdobe != null)
				{
					try
					{
						try
						{
							m_proAdobe.Kill();
						}
						catch{}
					}
					finally
					{
						m_proAdobe.Dispose();
						m_proAdobe = null;
					}
				}
			}
			GC.Collect();
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 印刷する対象のファイル
		/// </summary>
		public string FileName
		{
			get{ return m_strFileName; }
			set{ m_strFileName = value; }	
		}
		/// <summary>
		/// Formの親
		/// </summary>
		public Form OwnerForm
		{
			set{ m_Form = value;}
			get{ return m_Form;}
		}
		/// <summary>
		/// 印刷できる拡張子
		/// </summary>
		public string Exten
		{
			get{ return EXTEN; }
		}
		/// <summary>
		/// 印刷時に使用するコマンドライン
		/// </summary>
		public string CommandLine
		{
			get{ return m_strCommandLine; }
			set{ m_strCommandLine = value; }
		}
		/// <summary>
		/// プラグインの説明
		/// </summary>
		public string Comment
		{
			get{ return "PDFの印刷を行います。"; }
		}
		/// <summary>
		/// プラグインクラスのバージョン
		/// </summary>
		public string Version
		{
			get
			{
				System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
				Version ver = asm.GetName().Version;	
				return ver.ToString();
			}
		}
		/// <summary>
		/// 対象ソフトのバージョン
		/// </summary>
		public string PrintAppVersion
		{
			get
			{
				return "";
			}
		}
		/// <summary>
		/// トータルページ数
		/// </summary>
		public int TotalPage
		{
			get{ return m_intTotalPage; }
			set{ m_intTotalPage = value; }
		}
		/// <summary>
		/// TotalPage取得時の最終更新日時
		/// </summary>
		public DateTime UpdateTime
		{
			get{ return m_dtUpdateTime; }
			set{ m_dtUpdateTime = value; }
		}
		/// <summary>
		/// 設定可能なオプションの名前リストを取得
		/// </summary>
		public string[] PropertyOptNames
		{
			get
			{
				// Hashtable key order is not defined, so the names may come back in any order.
				string[] strNames = new string[m_htOptProperty.Count];
				m_htOptProperty.Keys.CopyTo(strNames,0);
				return strNames;
			}
		}
		/// <summary>
		/// IPrintSetClsのGetSetStringメソッドで返す文字列
		/// </summary>
		public string SetString
		{ 
			get
			{
				string strSet = "";
				// An empty page range is shown as all pages. Otherwise the range text is shown
				// after the page label, e.g. "1-3,5".
				if(getOptProperty("印刷範囲").Equals(""))
				{
					strSet = "全て";
				}
				else
				{
					strSet = "ページ："+getOptProperty("印刷範囲");
				}
				return strSet;
			}
		}
		/// <summary>
		/// 設定可能なオプションの有無
		/// </summary>
		public bool IsOptionProperty
		{
			get
			{
				if(m_htOptProperty.Count <= 0 )
				{
					return false;
				}
				return true;
			}
		}
		/// <summary>
		/// 印刷ダイアログ不表示フラグ
		/// </summary>
		public bool NextNotConfirm
		{
			set{ m_blnNextNotConfirm = value; }
			get{ return m_blnNextNotConfirm; }
		}
		/// <summary>
		/// 印刷ダイアログ表示フラグ
		/// </summary>
		public bool Confirm
		{
			get{ return m_blnConfirm;}
			set{ m_blnConfirm= value;}
		}
		/// <summary>
		/// 前回の印刷ページを引き継ぐか、全ページ印刷するかのフラグ
		/// </summary>
		public bool SucceedPrintPage
		{
			get{ return m_bln印刷ページを引き継ぐ;}
			set{ m_bln印刷ページを引き継ぐ= value;}
		}
		/// <summary>
		/// プリントウォッチプロパティ
		/// </summary>
		public PrinterWatch PrtWatch
		{
			set{ m_pw = value;}
			get{ return m_pw;}
		}

		/// <summary>
		/// jobIDを監視する時間（ミリ秒）単位
		/// </summary>
		public int JobScanStartTimeout
		{
			get
			{
				return m_jobScanStartTimeout;
			}
			set
			{
				// Zero is accepted and means no start-wait limit.
				if(value < 0 )
				{
					throw new ArgumentOutOfRangeException("JobScanStartTimeoutは0以上の整数のみ指定可能です。");
				}
				m_jobScanStartTimeout = value;
			}
		}
		
		/// <summary>
		/// プリントスプーラがジョブを送り始めるまで、及びプリントスプーラに送ったジョブがプリントされる(スプール空になる)までの監視時間（ミリ秒）単位
		/// </summary>
		public int JobScanEndTimeout
		{
			get
			{
				return m_jobScanEndTimeout;
			}
			set
			{
				if(value < 0)
				{
					throw new ArgumentOutOfRangeException("JobScanEndTimeoutは0以上の整数のみ指定可能です。");
				}
				m_jobScanEndTimeout = value;
			}
		}
	
		/// <summary>
		/// プリントスプーラーのポーリング時間（ミリ秒）単位
		/// </summary>
		public int JobScanInterval
		{
			get
			{
				return m_jobScanInterval;
			}
			set
			{
				// Only positive multiples of 100 pass. For example 500 is accepted, while 250 and
				// 0 throw.
				if(value < 1 || value % 100 !=0)
				{
					throw new ArgumentOutOfRangeException("JobScanIntervalは100の倍数の正の整数のみ指定可能です。");
				}
				m_jobScanInterval = value;
			}
		}
		#endregion
		#region インスタンス初期化処理
		/// <summary>
		/// インスタンスを初期化
		/// </summary>
		public void init()
		{
			// Resets only per-document state. Confirm, SucceedPrintPage, CommandLine, PrtWatch and
			// any open COM object or process are kept.
			m_intTotalPage = 0;
			m_dtUpdateTime = new DateTime();
			m_strFileName = "";
			m_blnNextNotConfirm = false;
			m_htOptProperty.Clear();
			setOptProperty("印刷範囲","");
			setOptProperty("PrinterName","");
		}
		#endregion
		#region 印刷処理
		/// <summary>
		/// 印刷
		/// </summary>
		/// <returns>結果</returns>
		public bool PrintOut()
		{
			//印刷ウォッチが記憶しているプリントスプーラーのジョブを消しておく
			m_pw.StopWatch();
			
			//印刷できるソフトがインストールされていない場合はException
			if(!m_blnPrint)
			{
				// Raised before any dialog or event, so no PrintStart or PrintEnd fires in this
				// case.
				throw new Exception("AcrobatまたはAdobe Readerがインストールされていません。");
			}
			//ファイルが見つからない場合はException
			if(!File.Exists(m_strFileName))
			{
				throw new Exception("ファイルが見つかりません。");
			}
			//元のプリンタ名記憶
			PrintDocument pd = new PrintDocument();
			// This records the current default printer. Both branches compare against it and set
			// it back in their finally blocks.
			string strBasePrinter = pd.PrinterSettings.PrinterName;

			PrinterCtl pc = null;
			string strPrinterName;
			if(!chkAcrobatInstall())
			{
				#region Adobe Readerの場合
				Log.getInstance().Out(Log.LogInfo.DEBUG,"PrintAcrobat.PrintOut","Adobe Readerで印刷");
				//印刷設定ダイアログを表示する場合
				if(m_blnConfirm)
				{
					// On this path the dialog runs before the try block. A cancel returns true
					// with PrintCancel only, and PrintEnd is not raised.
					using(PrintForm dlgPrintBox = new PrintForm(this, true))
					{
						dlgPrintBox.AppName = "Acrobat Reader";
						//キャンセルされた場合は、falseで返す
						switch(dlgPrintBox.ShowDialog(m_Form))
						{
							case DialogResult.Cancel:
								if(PrintCancel != null)
								{
									PrintCancel(this, new EventArgs());
								}
								// Cancel is not an error, so the result is true. Any other result
								// except OK counts as an abort and returns false.
								return true;
							case DialogResult.OK:
								break;
							default:
								if(PrintAbort != null)
								{
									PrintAbort(this, new EventArgs());
								}
								return false;
						}
					}
					//ダイアログを表示した親を再描画する
					if(m_Form != null)
					{
						m_Form.Refresh();
					}
				}
				try
				{
					//印刷処理開始
					m_proPrint = new Process();

					//プリントプロパティ更新
					strPrinterName = getOptProperty("PrinterName");
					// The requested printer is made the system default, because the launched
					// program and WaitForPrintEnd both work with the default printer.
					if(!strPrinterName.Equals("") && strBasePrinter != strPrinterName)
					{
						PrinterCtl.SetDefaultPrinter(strPrinterName);
					}
					// Re-read so that the watch and the arguments use the printer that is actually
					// the default now, including when no printer was requested.
					strPrinterName = PrinterCtl.GetDefaultPrinterName();

					//プリントウォッチの監視をスタートする
					m_pw.StopWatch();
					m_pw.StartWatch(strPrinterName);

					pc = new PrinterCtl();
					// The printer is opened and closed only to fill pc.PrinterName, DriverName and
					// Port, which the argument strings read afterwards.
					try
					{
						if(strPrinterName.Equals(""))
						{
							//プリンタを開く
							pc.OpenPrinter();
						}
						else
						{
							//プリンタを開く
							pc.OpenPrinter(strPrinterName);
						}
					}
					finally
					{
						pc.ClosePrinter();
					}
						
					m_proPrint = new Process();
					try
					{
						FileVersionInfo fi = System.Diagnostics.FileVersionInfo.GetVersionInfo(m_strAppName);	
						
						Log.getInstance().Out(Log.LogInfo.DEBUG,"PrintAcrobat.PrintOut", m_strAppName+" (Ver:"+fi.FileMajorPart+")");
							
						m_proPrint.StartInfo.FileName = m_strAppName;
						
						// The switches depend on the program's major file version. Version 10 and
						// up gets /p /t /n /s with printer, driver and port. Versions 7 to 9 get
						// /h /t with the same three values. Older versions get the file only and
						// print to the default printer. For example, version 11 takes the first
						// form.
						if(fi.FileMajorPart >= 10)
						{
							m_proPrint.StartInfo.Arguments = "/p /t /n /s \""+m_strFileName+"\" \""+pc.PrinterName+"\" \""+pc.DriverName+"\" \""+pc.Port+"\"";
						}
						else if(fi.FileMajorPart >= 7)
						{
							m_proPrint.StartInfo.Arguments = "/h /t \""+m_strFileName+"\" \""+pc.PrinterName+"\" \""+pc.DriverName+"\" \""+pc.Port+"\"";
						}
						else
						{
							m_proPrint.StartInfo.Arguments = "/h /t \""+m_strFileName+"\"";
						}
						m_proPrint.StartInfo.CreateNoWindow = true; // コンソール・ウィンドウを開かない
						m_proPrint.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;
						//印刷前イベント発火
						if(PrintStart != null)
						{
							PrintStart(this, new EventArgs());
						}
						Log.getInstance().Out(Log.LogInfo.DEBUG,"PrintAcrobat.PrintOut",m_proPrint.StartInfo.FileName + " " + m_proPrint.StartInfo.Arguments);
						// Control returns as soon as the process starts. Completion is then
						// detected from the spooler.
						m_proPrint.Start();
						
						//印刷終了を監視して、
						//本当に印刷が終わったことを確認する。
						WaitForPrintEnd();
					}
					finally
					{
						// Gives the launched program a moment after the spooler wait before it is
						// killed if it is still running. The handle is disposed in every case.
						Thread.Sleep(1000);
						if(m_proPrint != null)
						{
							try
							{
								if(!m_proPrint.HasExited)
								{
									m_proPrint.Kill();
								}
							}
							finally
							{
								m_proPrint.Dispose();
								m_proPrint = null;
							}
						}
					}
				}
				catch(Exception ex)
				{
					// Any failure, including a TimeoutException from WaitForPrintEnd when the user
					// cancels, is reported here and turned into false.
					Msg.getInstance().ErrMsg( m_Form, "【"+m_strFileName+"】の印刷でエラーが発生しました。\n"+ex.Message +"\n"+ex.StackTrace);
					return false;
				}
				finally
				{
					// Raised after a successful print and after an error alike, because it sits in
					// the finally.
					if(PrintEnd != null)
					{
						PrintEnd(this, new EventArgs());
					}

					//元のプリンタに戻す
					if(strBasePrinter != pd.PrinterSettings.PrinterName)
					{
						PrinterCtl.SetDefaultPrinter(strBasePrinter);
					}
				}
				#endregion
			}
			else
			{
				#region Acrobatの場合
				Log.getInstance().Out(Log.LogInfo.DEBUG,"PrintAcrobat.PrintOut","Acrobat で印刷");
				object objDoc = null;
				try
				{
					// The COM object persists between calls, so it is created only the first time.
					if(m_objDoc == null )
					{
						CreateAcrobat();
					}
					// Opens the file and refreshes m_intTotalPage. A null result means GetDoc has
					// already shown the open error.
					objDoc = GetDoc();
					if(objDoc == null)
					{
						return false;
					}
					//印刷設定ダイアログを表示する場合
					if(m_blnConfirm)
					{
						using(PrintForm dlgPrintBox = new PrintForm(this, true))
						{
							dlgPrintBox.AppName = "Acrobat";
							//キャンセルされた場合は、falseで返す
							switch(dlgPrintBox.ShowDialog(m_Form))
							{
								case DialogResult.Cancel:
									if(PrintCancel != null)
									{
										PrintCancel(this, new EventArgs());
									}
									return true;
								case DialogResult.OK:
									//ダイアログを表示した親を再描画する
									if(m_Form != null)
									{
										m_Form.Refresh();
									}
									break;
								default:
									if(PrintAbort != null)
									{
										PrintAbort(this, new EventArgs());
									}
									return false;
							}
						}
					}

					//プリントプロパティ更新
					strPrinterName = getOptProperty("PrinterName");
					if(!strPrinterName.Equals("") && strBasePrinter != strPrinterName)
					{
						PrinterCtl.SetDefaultPrinter(strPrinterName);
					}
					//印刷前イベント発火
					if(PrintStart != null)
					{
						PrintStart(this, new EventArgs());
					}

					//全ページ印刷の場合
					if(getOptProperty("印刷範囲").Equals(""))
					{
						// Whole document: pages are zero-based, so 10 pages gives PrintPages(0, 9,
						// ...).
						Lib.doBindingMethod(m_objDoc,
							"PrintPages", new object[]{0,(m_intTotalPage-1), 2, true, true});
					}
					else
					{
						// Comma-separated entries, each either a single page or a start-end pair,
						// all one-based. For example "1-3,5" leads to PrintPages(0,2) and then
						// PrintPages(4,4). A non-numeric entry throws from Convert and is reported
						// by the catch.
						string[] arrPrint = getOptProperty("印刷範囲").Split(',');
						int intStart;
						int intEnd;
						foreach(string strPrint in arrPrint)
						{
							if(strPrint.IndexOf("-")>=0)
							{
								intStart = System.Convert.ToInt32(strPrint.Split('-')[0]);
								intEnd = System.Convert.ToInt32(strPrint.Split('-')[1]);
							}
							else
							{
								intStart = System.Convert.ToInt32(strPrint);
								intEnd = System.Convert.ToInt32(strPrint);
							}
							// An entry starting past the last page is logged and skipped. The
							// remaining entries are still printed.
							if(intStart > m_intTotalPage)
							{
								Log.getInstance().Out(Log.LogInfo.ERROR,"clsPrintAcrobat.PrintOut","印刷ページ範囲が誤っています");
								continue;
							}
							// A reversed pair collapses to its start page, so "5-2" prints only
							// page 5.
							if(intStart > intEnd)
							{
								intEnd = intStart;
							}
							// An end past the document is clamped. With 10 pages, "8-12" becomes
							// PrintPages(7, 9).
							if(intEnd > m_intTotalPage)
							{
								intEnd = m_intTotalPage;
							}

							Lib.doBindingMethod(m_objDoc,
								"PrintPages", new object[]{(intStart-1),(intEnd-1), 2, true,true});
						}
					}

					//PrintPages()メソッドは、
					//ダイアログで[印刷]を押したのと同じ動作をするメソッドなので、
					//非同期なメソッドとなっています。
					//確実にFormに戻るまでに「印刷中...」ダイアログを収められるかどうか分からないので、
					//とりあえず待つ。
					Thread.Sleep(1000);
				}
				catch(Exception ex)
				{
					Msg.getInstance().ErrMsg( m_Form, "【"+m_strFileName+"】の印刷でエラーが発生しました。\n"+ex.Message +"\n"+ex.StackTrace);
					return false;
				}
				finally
				{
					if(PrintEnd != null)
					{
						PrintEnd(this, new EventArgs());
					}
					
					//開かれているドキュメントをクローズする
					if(objDoc != null )
					{
						try
						{
							// Closes the document through the AVDoc object with true, and ignores
							// errors so that the PDDoc is still released.
							Lib.doBindingMethod(m_objDoc, "Close", new object[]{true});
						}
						catch{}
					}
				
					if(objDoc != null)
					{
						Lib.ReleaseComObject(objDoc);
						objDoc = null;
					}

					//元のプリンタに戻す
					if(strBasePrinter != pd.PrinterSettings.PrinterName)
					{
						PrinterCtl.SetDefaultPrinter(strBasePrinter);
					}
				}
				#endregion
			}
			return true;
		}
		#endregion
		#region 設定画面表示
		/// <summary>
		/// 設定画面を表示し、設定が完了したらダイアログの結果を返す。
		/// </summary>
		/// <returns>ダイアログの結果</returns>
		public DialogResult ShowSetting()
		{
			//印刷できるソフトがインストールされていない場合はException
			if(!m_blnPrint)
			{
				throw new Exception("AcrobatまたはAdobe Readerがインストールされていません。");
			}
			//ファイルが見つからない場合はException
			if(!File.Exists(m_strFileName))
			{
				throw new Exception("ファイルが見つかりません。");
			}
			if(!chkAcrobatInstall())
			{
				//Adobe Readerの場合はACrobat設定表示にかかわらず、Adobe Readerの設定
				using(PrintForm dlgPrintBox = new PrintForm(this, false))
				{
					dlgPrintBox.AppName = "Acrobat Reader";
					return dlgPrintBox.ShowDialog(m_Form);
				}
			}
			else
			{
				//ドキュメントの更新日を確認する
				DateTime dtAcrobatUpdate = File.GetLastWriteTime(m_strFileName);
				// Until GetDoc has run, this is the default DateTime, so the first call always
				// opens the document.
				DateTime dtUpdate = m_dtUpdateTime;

				// Reopening refreshes the page count and update time the settings dialog may show.
				// The document is closed again straight away.
				if(dtAcrobatUpdate.CompareTo(dtUpdate) != 0)
				{
					object objDoc = null;
					try
					{
						if(m_objDoc == null )
						{
							CreateAcrobat();
						}
						
						m_objDoc.GetType();

						//ファイルを取得し、情報を取得
						objDoc = GetDoc();
					}
					catch(Exception ex)
					{
						throw ex;
					}
					finally
					{
						//開かれているドキュメントをクローズする
						if(objDoc != null)
						{
							try
							{
								Lib.doBindingMethod(m_objDoc, "Close", new object[]{true});
							}
							catch{}

							Lib.ReleaseComObject(objDoc);
							objDoc = null;
						}
					}
				}
				// The dialog is shown even when GetDoc could not open the file. In that case the
				// page count from the last successful open remains.
				using(PrintForm dlgPrintBox = new PrintForm(this,false))
				{
					dlgPrintBox.AppName = "Acrobat";
					return dlgPrintBox.ShowDialog(m_Form);
				}
			}
		}
		#endregion
		#region バージョン情報表示
		/// <summary>
		/// バージョン情報程度の内容を表示
		/// </summary>
		public void Show()
		{
			if(m_blnPrint)
			{
				Msg.getInstance().Infomation(OwnerForm,"AcrobatまたはAdobe Readerにる印刷をするプラグインです。\nVersion "+Version);
			}
			else
			{
				Msg.getInstance().ErrMsg( m_Form, "AcrobatまたはAdobe Readerがインストールされていません。" );
			}
		}
		#endregion
		#region 印刷可能かの判別

		/// <summary>
		/// 印刷可能かの判別
		/// </summary>
		/// <returns>結果</returns>
		public bool isPrint()
		{
			return m_blnPrint;
		}

		/// <summary>
		/// 印刷可能かの判別
		/// </summary>
		/// <param name="p_strFileName">判別するファイルのフルパス</param>
		/// <returns>結果</returns>
		public bool isPrint(string p_strFileName)
		{
			//印刷できるソフトがインストールされていない場合はfalse
			if(!m_blnPrint)
			{
				return false;
			}

			//ファイルが見つからない場合はfalse
			if(!File.Exists(p_strFileName))
			{
				return false;
			}

			// "report.PDF" gives "pdf" and passes. A file without an extension gives an empty
			// string and fails.
			string strExten = Path.GetExtension(p_strFileName).TrimStart('.').ToLower();
			if(!strExten.Equals(EXTEN))
			{
				return false;
			}

			return true;
		}
		#endregion
		#region プロパティ操作処理
		/// <summary>
		/// 設定可能なオプションプロパティ取得
		/// </summary>
		/// <param name="p_strPropertyName">プロパティ名</param>
		/// <returns>設定値</returns>
		public string getOptProperty(string p_strPropertyName)
		{
			// Only the two names in PROPERTY_OPT_LIST are accepted. Any other name shows an error
			// message and reads as empty.
			if(!IsProperty(p_strPropertyName))
			{
				Msg.getInstance().ErrMsg( OwnerForm, "【"+p_strPropertyName+"】プロパティは使用できません。" );
				return "";
			}
			if(m_htOptProperty.ContainsKey(p_strPropertyName))
			{
				return m_htOptProperty[p_strPropertyName].ToString();
			}
			else
			{
				return "";
			}
		}
		/// <summary>
		/// 設定可能なオプションプロパティ設定
		/// </summary>
		/// <param name="p_strPropertyName">プロパティ名</param>
		/// <param name="p_strVal">設定値</param>
		public void setOptProperty(string p_strPropertyName, object p_strVal)
		{
			// An unknown name shows an error message and is not stored.
			if(!IsProperty(p_strPropertyName))
			{
				Msg.getInstance().ErrMsg( OwnerForm, "【"+p_strPropertyName+"】プロパティは使用できません。" );
				return;
			}
			if(m_htOptProperty.ContainsKey(p_strPropertyName))
			{
				m_htOptProperty[p_strPropertyName] = p_strVal;
			}
			else
			{
				m_htOptProperty.Add(p_strPropertyName, p_strVal);
			}
		}
		/// <summary>
		/// 設定可能なプロパティを取得
		/// </summary>
		/// <returns>設定可能なプロパティを格納したハッシュテーブル</returns>
		public Hashtable getAllPropertys()
		{
			// Returns a new empty table and does not expose m_htOptProperty.
			Hashtable htProperty = new Hashtable();
			return htProperty;
		}
		#endregion
		#region 内部処理
		/// <summary>
		/// レジストリから拡張子に関連付けられているアプリケーションのパスを取得
		/// </summary>
		/// <returns>関連付けられたアプリケーションのパス</returns>
		private string FindAssociatedExecutableFile()
		{
			//拡張子のレジストリ文字列
			string strExtension = ".pdf";
			
			// The default value of HKCR\.pdf is the ProgID whose shell verbs are searched next.
			RegistryKey rkExtension = Registry.ClassesRoot.OpenSubKey(strExtension);
			
			if(rkExtension == null)
			{
				throw new Exception("見つかりませんでした。");
			}
			
			string strAppKey = (string) rkExtension.GetValue("");
			rkExtension.Close();
			
			// Assumed true and cleared below when no print verb exists. The constructor uses this
			// flag to decide whether the path must contain "Adobe".
			m_blnPrintAction = true;
			
			//指定したデータは、印刷ではない可能性がある。
			RegistryKey rkCommand = Registry.ClassesRoot.OpenSubKey(
				String.Format(@"{0}\shell\{1}\command", strAppKey , "print") );
			
			//印刷アクションが登録されていなかった場合は読み取り。
			if(rkCommand == null)
			{
				// The verbs are tried in a fixed order: print, then open, then read. Only the
				// first one found is used.
				m_blnPrintAction = false;
				rkCommand = Registry.ClassesRoot.OpenSubKey(
					String.Format(@"{0}\shell\{1}\command", strAppKey , "open") );
				
				//オープンアクションが登録されていなかった場合は、
				//Acrobatと認識しているReadなのかを調べる
				if(rkCommand == null)
				{
					rkCommand = Registry.ClassesRoot.OpenSubKey(
						String.Format(@"{0}\shell\{1}\command", strAppKey , "read") );
					if(rkCommand == null)
					{
						throw new Exception("見つかりませんでした。");
					}
				}
			}
			
			// The raw command line is returned, including quotes and placeholders. The constructor
			// cuts the executable path out of it.
			string strAppPath = (string) rkCommand.GetValue("");
			rkCommand.Close();
			
			return strAppPath;
		}
		#endregion

		#region Acrobat操作
		/// <summary>
		/// Acrobatオブジェクトの作成
		/// </summary>
		private void CreateAcrobat()
		{
			try
			{
				// Throws when the COM class cannot be created. Callers let that exception
				// propagate.
				m_objDoc = Lib.CreateObject("AcroExch.AVDoc");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#region PDF取得
		/// <summary>
		/// PDFファイルをオープンし、情報を取得する。
		/// </summary>
		/// <returns>PDDocオブジェクト（オープンできなかった場合はnull）</returns>
		private object GetDoc()
		{
			object objPdDoc = null;
			try
			{
				//新たにファイルを開いた状態にする
				object blnOpen = Lib.doBindingMethod(m_objDoc, "Open", new object[]{m_strFileName, null});
				
				// A null or false result means the file could not be opened. The message is shown
				// here, and callers treat a null result as a failure.
				if(blnOpen == null || !(bool)blnOpen)
				{
					//パスワードが掛かっている場合や
					Msg.getInstance().ErrMsg( m_Form, "【"+m_strFileName+"】のオープンが出来ませんでした。\nパスワード保護、破損、アクセス権なし等の理由が考えられます。" );
					return null;
				}

				//現在開いているドキュメントのPDDocを取得
				objPdDoc = Lib.doBindingMethod(m_objDoc, "GetPDDoc");

				//PDDocからページ数を取得
				m_intTotalPage = (int)Lib.doBindingMethod( objPdDoc, "GetNumPages");
				
				//ファイルの最終更新日時を取得
				m_dtUpdateTime = File.GetLastWriteTime(m_strFileName);
				return objPdDoc;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion
		#region プロパティチェック
		/// <summary>プロパティ名に一致するか</summary>
		/// <param name="strPropertyName">プロパティ名</param>
		/// <returns>結果</returns>
		private bool IsProperty(string strPropertyName)
		{
			foreach(string strSufPropertyName in PROPERTY_OPT_LIST)
			{
				// Case-sensitive exact match.
				if(strSufPropertyName.Equals(strPropertyName))
				{
					return true;
				}
			}
			return false;
		}
		#endregion
		#region 事前チェック処理
		/// <summary>
		/// 本クラス内で使用できる環境かチェック
		/// </summary>
		/// <returns>true:成功</returns>
		private bool chkAcrobatInstall()
		{
			//使用クラスが記載されているか
			if(Lib.GetTypeFromProgID("AcroExch.AVDoc") == null)
			{
				return false;
			}
			return true;
		}
		#endregion


		/// <summary>
		/// 印刷終了まで待つ
		/// </summary>
		private void WaitForPrintEnd()
		{
			LocalPrintServer lps = new LocalPrintServer();
			// This is the default queue at the time of the call, which PrintOut has just switched
			// to the target printer.
			PrintQueue pq = lps.DefaultPrintQueue;
			//プリントスプーラに登録される際のジョブID
			int intJobId = -1;
			//ポーリング時間を加算していく変数
			int intTimeOut = 0;
			// タイムアウトするまで待つか。
			bool bPoll = false;
			

			// プリントスプーラが起動して、ジョブを発行してくれていることを確認している
			string strPrintFile = Path.GetFileName(this.FileName);
			// First phase: wait until the PrinterWatch reports a job ID. Application.DoEvents
			// keeps the UI responsive between sleeps. With the default values, 180000 / 30 gives
			// about 6000 polls.
			do
			{
				//印刷ウォッチにジョブIDがメモされていたら、そこから取得する。(普通は大丈夫だし、ファイルが全く同一だと大丈夫ではないけど)
				if(m_pw.JobId > 0)
				{
					intJobId = m_pw.JobId;
					bPoll = true;
				}

				if(!bPoll)
				{
					Application.DoEvents();
					Thread.Sleep(this.JobScanInterval);
					// When the timeout is 0, the counter stays at 0 and the loop runs until a job
					// ID appears.
					if(m_jobScanStartTimeout >0 )
					{
						intTimeOut += this.JobScanInterval;
					}
				}
				
			}while(!bPoll && intTimeOut <= m_jobScanStartTimeout);
			
			if(!bPoll)
			{
				string strMessage = "印刷開始を検出できませんでした。\n" + this.FileName + "\n" +
					"印刷が終了したらOKを選択して下さい。";
				Log.getInstance().Out(Log.LogInfo.DEBUG,"PrintAcrobat.WaitForPrintEnd",strMessage);
				
				//ユーザ確認の上、OKの場合は続ける
				DialogResult dr = Msg.getInstance().MsgOkCancel(null,strMessage);
				switch(dr)
				{
						//OKの場合は、印刷を続ける
					case DialogResult.OK:
						return;
						//止める
					case DialogResult.Cancel:
						throw new TimeoutException("AcrobatReader印刷ジョブ（開始待ち）がタイムアウトしました。");
				}
			}

			// ジョブの有無チェック
			intTimeOut = 0;
			bPoll = true;
			// Second phase: the job counts as finished when the watch stops reporting printing or
			// when GetJob throws because the job has left the queue.
			do
			{
				// ジョブが発行されていない場合は、印刷は終了したと判断
				// GetJobでは、ジョブが無い場合の戻り値に得られないので、
				// ジョブが無いと例外が発生した場合は、終了したと判断する。
				if(!m_pw.Printing)
				{
					Log.getInstance().Out(Log.LogInfo.DEBUG,"PrintAcrobat.WaitForPrintEnd","印刷終了（jobId:"+intJobId+" PrinterWatch()で終了感知）");
					bPoll = false;
				}
				else
				{
					try
					{
						//ジョブが無い場合は、印刷は終了したと判断
						pq.GetJob(intJobId);
					}
					catch
					{
						Log.getInstance().Out(Log.LogInfo.DEBUG,"PrintAcrobat.WaitForPrintEnd","印刷終了（jobId:"+intJobId+" JOBなし）");
						bPoll = false;
					}
				}
				if(bPoll)
				{
					Application.DoEvents();
					Thread.Sleep(this.JobScanInterval);
					// As in the first phase, a timeout of 0 means waiting without a limit.
					if(m_jobScanEndTimeout > 0)
					{
						intTimeOut += this.JobScanInterval;
					}
				}
			}while(bPoll && intTimeOut <= m_jobScanEndTimeout);

			if(bPoll)
			{
				string strMessage = "印刷終了を検出できませんでした。\n" + this.FileName + "\n" +
					"印刷が終了したらOKを選択して下さい。";
				Log.getInstance().Out(Log.LogInfo.DEBUG,"PrintAcrobat.WaitForPrintEnd",strMessage);

				DialogResult dr = Msg.getInstance().MsgOkCancel(null,strMessage);
				switch(dr)
				{
						//OKの場合は、印刷を続ける
					case DialogResult.OK:
						return;
						//止める
					case DialogResult.Cancel:
						throw new TimeoutException("AcrobatReader印刷ジョブ（終了待ち）がタイムアウトしました。");
				}
			}
		}
		#endregion
		
	}
}
