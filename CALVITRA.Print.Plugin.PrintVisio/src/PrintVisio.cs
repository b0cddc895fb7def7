/*
 * Prints Visio drawings by driving an invisible Visio instance through late-bound COM calls.
 * CreateVisio starts Visio once per instance, stores its version and original events setting in
 * static state, turns events off and finds the process ID. GetDoc opens the file and records its
 * page count and write time. ShowSetting and PrintOut both open the document through GetDoc and
 * close it in their finally blocks. Dispose restores the events setting, quits Visio and kills the
 * process if it is still running. Options such as the page range and the printer name live in a
 * hashtable that accepts only a fixed list of names.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Diagnostics;
using CALVITRA.CLib;

namespace CALVITRA.Print.Plugin.PrintVisio
{
	public class PrintVisio : IPrintPlugin,IDisposable 
	{
		#region private変数
		/// <summary>
		/// ProgID used both to check that Visio is registered and to create the invisible instance.
		/// </summary>
		private const string C_PRGID="Visio.InvisibleApp";
		private const string EXTEN="vsd";
		private const string EXTEN_2002="vdx"; // Visio2002形式の場合
		private bool m_blnConfirm;
		private string m_strFileName;
		private string m_strCommandLine;
		private Form m_Form;
		private bool m_blnNextNotConfirm=false;
		/// <summary>
		/// Late-bound Visio application; it stays null until CreateVisio runs, is reused for every
		/// later document, and is cleared by Dispose.
		/// </summary>
		private object m_objApp;
		/// <summary>
		/// Page count of the document last opened by GetDoc.
		/// </summary>
		private int m_intTotalPage;
		/// <summary>
		/// Write time of the file at the last GetDoc; ShowSetting compares it with the file's
		/// current time so an unchanged file is not reopened.
		/// </summary>
		private DateTime m_dtUpdateTime;
		private bool m_bln印刷ページを引き継ぐ = false;
		/// <summary>
		/// Option values keyed by name; setOptProperty accepts only names in PROPERTY_OPT_LIST.
		/// </summary>
		private Hashtable m_htOptProperty;
		private JobCtl.PrinterWatch m_pw = null;
		private Type m_tVisio = null;

        // VisioのVersion、イベントハンドラの使用可否
		private static VisioInfo m_visioInfo;
		// プロセス情報を取得し、終了時のKillに使用する
		private Process m_myProcess;
		
		/// <summary>
		/// An empty 印刷範囲 means the whole document is printed, and an empty PrinterName means the
		/// default printer is used.
		/// </summary>
		private readonly string[] PROPERTY_OPT_LIST={"印刷範囲","PrinterName"};
		[DllImport("User32.dll", SetLastError=true, CharSet=CharSet.Auto)]
		static extern int FindWindow(string lpClassName,
			string lpWindowName);
		/// <summary>
		/// Maps Visio's window handle to the ID of the owning process, so Dispose can kill that
		/// exact process.
		/// </summary>
		[DllImport("User32.dll", SetLastError=true)]
		static extern int GetWindowThreadProcessId(int hWnd, out int lpdwProcessId); 
		#endregion


		#region event

		/// <summary>
		/// PrintOut raises PrintStart after the optional dialog. It raises PrintCancel or
		/// PrintAbort when the result is not OK, and PrintEnd from its finally block.
		/// </summary>
		public event EventHandler PrintStart;
		public event EventHandler PrintEnd;
		public event EventHandler PrintCancel;
		public event EventHandler PrintAbort;

		#endregion

		#region ENUM (VisioPrintOutRange)

		/// <summary>
		/// Values for the PrintRange argument of Document.PrintOut; PrintOut uses only
		/// visPrintFromTo.
		/// </summary>
		internal enum VisPrintOutRange
		{
			visPrintAll = 0,
			visPrintFromTo = 1,
			visPrintCurrentPage = 2,
			visPrintSelection = 3,
			visPrintCurrentView = 4
		}
		#endregion

		#region コンストラクタ
		/// <summary>
		/// Throws at once when Visio is not registered; Visio itself is started later, on first
		/// need.
		/// </summary>
		public PrintVisio()
		{
			if(Lib.GetTypeFromProgID(C_PRGID)==null)
			{
				throw new ApplicationException("VISIOがインストールされていません。");
			}
			// 初期化
			m_objApp					= null;
			m_tVisio	= null;
			m_Form						= null;
			m_strFileName				= "";
			m_strCommandLine			= "";
			m_intTotalPage				= 0;
			m_blnNextNotConfirm			= false;
            m_myProcess                 = null;
			m_dtUpdateTime				= new DateTime();
			m_htOptProperty				= new Hashtable();
			// Both option keys are seeded with empty strings, so every option reads as "" until it
			// is set.
			setOptProperty("印刷範囲","");
			setOptProperty("PrinterName","");
		}
		#endregion

		#region IDisposable メンバ

		/// <summary>
		/// Does nothing unless Visio was created. It restores the events setting read at creation,
		/// asks Visio to quit, then releases the COM object and clears the fields whether or not
		/// Quit succeeded.
		/// </summary>
		public void Dispose()
		{
            // 印刷後のVisio文書を閉じる
            if (m_objApp != null)
            {
                try
                {
                    Lib.setBindingProperty(m_objApp, "EventsEnabled", new object[] { m_visioInfo.EventsEnabled });
                    Lib.doBindingMethod(m_objApp, "Quit");
                }
                catch (System.Exception e)
                {
                    throw e;
                }
                finally
                {
                    // オブジェクト解放
                    Lib.ReleaseComObject(m_objApp);
                    m_objApp = null;
                    m_tVisio = null;
                }
                // The process found at creation is killed only if it is still running after Quit,
                // so a Visio that did not exit does not linger.
                if (m_myProcess != null)
                {
                    if (!m_myProcess.HasExited)
                    {
                        m_myProcess.Kill();
                    }
                    m_myProcess.Dispose();
                    m_myProcess = null;
                }
            }
		}

		#endregion

  
		#region PrintPlugin メンバ

		// 印刷対象のファイル名
		public string FileName
		{
			get
			{
				return m_strFileName;
			}
			set
			{
				m_strFileName=value;
			}
		}
		// 親フォーム
		public Form OwnerForm
		{
			get
			{
				return m_Form;
			}
			set
			{   
				m_Form=value;
			}
		}
		//  対象拡張子
		public string Exten
		{
			get
			{
				// Returns "vsd;vdx" whatever Visio version is installed, while isPrint(string)
				// accepts vdx only from version 10.
				return  EXTEN + ";" + EXTEN_2002;
			}
		}
		//  コマンドライン引数
		public string CommandLine
		{
			get
			{
				return m_strCommandLine;
			}
			set
			{
				m_strCommandLine=value;
			}
		}
		//  説明
		public string Comment
		{
			get
			{
				return "VISIO文書の印刷を行います。";
			}
		}
		//  Versionの取得・設定
		public string Version
		{
			get
			{
				System.Reflection.Assembly asm=System.Reflection.Assembly.GetExecutingAssembly();
				Version ver=asm.GetName().Version;
				return ver.ToString();
			}
		}
		// 印刷Appバージョン
		public string PrintAppVersion
		{
			get
			{
				// Reads the static version filled in by CreateVisio; it is 0 until some instance
				// has started Visio.
				return m_visioInfo.Version.ToString();
			}
		}
		//  印刷対象の文書が何ページあるか設定
		public int TotalPage
		{
			get
			{
				return m_intTotalPage;
			}
			set
			{
				m_intTotalPage=value;
			}
		}
		//ファイルの更新日時情報をGET/SET
		public DateTime UpdateTime
		{
			get
			{
				return m_dtUpdateTime;
			}
			set
			{
				m_dtUpdateTime=value;
			}
		}
		public string[] PropertyOptNames
		{
			get
			{
				string[] strPropertyNames;
				// Keys are copied in hashtable order, which need not match PROPERTY_OPT_LIST.
				strPropertyNames=new string[m_htOptProperty.Count];
				m_htOptProperty.Keys.CopyTo(strPropertyNames,0);
				return strPropertyNames;
			}
		}
		/// <summary>
		///  印刷とデフォルトの設定を渡す
		/// </summary>
		public string SetString
		{
			get
			{
				// Summary for display: a range of "1-3,5" gives "ページ：1-3,5", and no range gives
				// "全て".
				string strHenkoText="";
				//  印刷範囲があればテキスト生成
				if(!getOptProperty("印刷範囲").Equals(""))
				{
					strHenkoText="ページ："+getOptProperty("印刷範囲");
				}
				else
				{
					strHenkoText="全て";
				}
				return strHenkoText;
			}
		}

		public bool IsOptionProperty
		{
			get
			{
				// The constructor and init both seed two keys, and nothing removes a single key,
				// so this is true after either one.
				if(m_htOptProperty.Count>0)
				{
					return true;
				}
				return false;
			}
		}
		
		//confirmフォームを次回以降表示しない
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
		// confirmフォームを表示して印刷するか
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
		//印刷ページを無条件に印刷ページに引き継ぐか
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
		public JobCtl.PrinterWatch PrtWatch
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
		/// パラメータクリア
		/// </summary>
		public void init()
		{
			// Resets per-file state before a new file; Confirm, SucceedPrintPage, the printer
			// watch and the running Visio are kept.
			m_strFileName="";
			m_intTotalPage=0;
			m_dtUpdateTime=new DateTime();
			m_htOptProperty.Clear();
			setOptProperty("印刷範囲","");
			setOptProperty("PrinterName","");
			m_blnNextNotConfirm=false;
		}
		/// <summary>
		/// Opens the document, optionally shows the settings dialog, then prints the whole document
		/// or each part of 印刷範囲, and closes the document in every case. It returns false when the
		/// document cannot be opened or any step throws, and true otherwise, including after a
		/// cancel.
		/// </summary>
		public bool PrintOut()
		{
			//印刷中はプリンタチェックをしない
			m_pw.StopWatch();

			// These checks sit outside the try, so a missing Visio or a missing file reaches the
			// caller as an exception, not as an error message and false.
			if(Lib.GetTypeFromProgID(C_PRGID)==null)
			{
				throw new Exception("Visioがインストールされていません。");
			}
			if(!File.Exists(m_strFileName))
			{
				throw new Exception("ファイルが見つかりません。");
			}
			object objDoc=null;
			
            try
            {
                // Stays OK when Confirm is false, so printing goes ahead without a dialog.
                DialogResult dlg = DialogResult.OK;
                // GetDoc returns false only when the document could not be opened and counted,
                // which skips printing and returns false.
                bool blnOpen = GetDoc(out objDoc);
                if (blnOpen == false)
                {
                    return false;
                }

				if(Confirm)
				{
					//フォームで印刷設定
					using(PrintForm frm=new PrintForm(this,true))
					{
						dlg=frm.ShowDialog(m_Form);
						//一回非表示にしてた親を再表示
						if(m_Form!=null) m_Form.Refresh();
					}
				}
				//ここで印刷開始イベント
				if(PrintStart!=null)PrintStart(this,new EventArgs());
				if(dlg==DialogResult.OK)
				{
					//印刷プリンタの設定
					if (m_visioInfo.Version >= 10)
					{
				    //  印刷対象プリンタの設定
					    PrintDocument doc=new PrintDocument();
					    // When no printer was chosen, the default printer from a new PrintDocument
					    // is used, so ActivePrinter is always set explicitly.
					    string strPrinter=getOptProperty("PrinterName");
					    if(strPrinter.Equals(""))
					    {
						    strPrinter=doc.PrinterSettings.PrinterName;
					    }
						// This setting runs only for Visio version 10 or later; on older versions
						// the printer is left as it is.
						Lib.setBindingProperty(m_objApp,"ActivePrinter",new object[]{strPrinter});
					}
					
					// 範囲の指定があるか
					if(getOptProperty("印刷範囲").Equals(""))
					{
						// With no range, Document.Print prints the whole drawing.
						Lib.doBindingMethod(objDoc,"Print");
					}
					else 
					{
						// The range is comma-separated single pages or from-to pairs: "1-3,5"
						// prints pages 1 to 3, then page 5 as from 5 to 5. A part that is not a
						// number makes Convert.ToInt32 throw, and the catch below turns that into
						// an error message and false.
						string[] strPagelist=getOptProperty("印刷範囲").Split(new char[]{','});
						foreach(string strPage in strPagelist)
						{
							//一連のページ番号
							int nFrom = 0;
							int nTo = 0;
							if(strPage.IndexOf("-") >= 0) 
							{
								// For "2-4", the two halves of the split give nFrom 2 and nTo 4.
								nFrom = Convert.ToInt32(strPage.Split(new char[]{'-'})[0]);
								nTo = Convert.ToInt32(strPage.Split(new char[]{'-'})[1]);
							} 
							else 
							//単独ページ
							{
								nFrom = Convert.ToInt32(strPage); nTo = Convert.ToInt32(strPage);
							}
                            // Version 11 and later print each range in one PrintOut call with
                            // named arguments. Earlier versions fetch each page from Pages by
                            // number and print it alone, so "2-4" becomes three Page.Print calls.
                            if (m_visioInfo.Version >= 11)
                            {
                                Lib.doBindingMethod(objDoc, "PrintOut",
                                    new object[] { VisPrintOutRange.visPrintFromTo, nFrom, nTo, },
                                    new string[] { "PrintRange", "FromPage", "ToPage", });
                            }
                            else 
                            {
                                object pages = Lib.getBindingProperty(objDoc, "Pages");
                                for (int pagenum = nFrom; pagenum <= nTo; pagenum++) 
                                {
                                    object page = Lib.getBindingProperty(pages, "Item", new object[] { pagenum });
                                    Lib.doBindingMethod(page, "Print");
                                }
                            }
						}
					}
				}
				else if (dlg==DialogResult.Cancel)
				{
					//ここでキャンセル終了イベント
					if(PrintCancel!=null)PrintCancel(this,new EventArgs());
				}
				else
				{
					// abort
					if(PrintAbort!=null)PrintAbort(this,new EventArgs());
				}
			}
			catch(Exception e)
			{
				// Shows the file name, the message and the stack trace, then returns false; the
				// finally block still raises PrintEnd and closes the document.
				Msg.getInstance().ErrMsg(m_Form,"【"+m_strFileName+"】の印刷でエラーが発生しました。\n"+e.Message+"\n"+e.StackTrace);
				return false;
			}
			finally
			{
				// PrintEnd fires on every path through the try, including the early return when
				// GetDoc fails and the error path.
				if (PrintEnd != null) PrintEnd(this, new EventArgs());
				//Visio文書を閉じ印刷終了
				if(objDoc!=null)
				{
					try
					{
						// Marking the document as saved lets Close run without a save prompt. A
						// Close error is swallowed so that the COM reference below is still
						// released.
						Lib.setBindingProperty(objDoc,"Saved",new object[]{true});
						Lib.doBindingMethod(objDoc,"Close");	
					}
					catch
					{
						//Closeでエラーは無視
					}
					Lib.ReleaseComObject(objDoc);
					objDoc=null;
				}
			}
			return true;
		}
		/// <summary>
		/// 設定ダイアログを表示
		/// </summary>
		/// <returns></returns>
		public DialogResult ShowSetting()
		{
			//現在のファイルで置き換えページ数を取得する
			//オープンはこのユーザー画面の中では1回だけ
			if(Lib.GetTypeFromProgID(C_PRGID)==null)
			{
				throw new ApplicationException("VISIOがインストールされていません。");
			}
			if(!File.Exists(m_strFileName))
			{
				throw new Exception("ファイルが見つかりません。");
			}
			// ファイルの更新日時・ページ数を取得
			DateTime dtFileUpdateTime = File.GetLastWriteTime(m_strFileName);
			DateTime dtDocUpdateTime = m_dtUpdateTime;
			// Opens the file only when its write time differs from the time GetDoc last recorded,
			// or when Visio has not been started yet (version 0). Repeated calls on an unchanged
			// file therefore reuse TotalPage.
			if (dtFileUpdateTime.CompareTo(dtDocUpdateTime) != 0 || m_visioInfo.Version == 0)
			{
				//VisioをCreateObjectして文書を開く
				object objDoc = null;
				try
				{
					// The result is not checked. If the open fails, GetDoc has already shown the
					// error, and the dialog still opens with the previous page count.
					GetDoc(out objDoc);
				}
				catch (Exception e)
				{
					throw e;
				}
				finally
				{
					// 文書をクローズ
					if (objDoc != null)
					{
						try
						{
							Lib.setBindingProperty(objDoc, "Saved", new object[] { true });
							Lib.doBindingMethod(objDoc, "Close");
						}
						catch
						{
							//Closeでエラーは無視
						}
						Lib.ReleaseComObject(objDoc);
						objDoc = null;
					}
				}
			}
			
			// Passes false where PrintOut passes true, and returns the dialog result to the
			// caller.
			using(PrintForm frm=new PrintForm(this,false))
			{
				return frm.ShowDialog(m_Form);
			}

		}

		public void Show()
		{
			Msg.getInstance().Infomation(OwnerForm,"Visio文書を印刷するプラグインです。\nVersion "+Version);
		}

		// Visioがインストールされているか確認する
		public bool isPrint()
		{
			if(Lib.GetTypeFromProgID(C_PRGID)==null)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		//　引数の拡張子が印刷対象かどうか
		public bool isPrint(string p_strFileName)
		{
			if(Lib.GetTypeFromProgID(C_PRGID)==null)
			{
				// Visioがインストールされていない
				return false;
			}
			if(!File.Exists(p_strFileName))
			{
				return false;
			}

			// A file with no extension gives an empty string here, which matches no extension.
			string strExt=Path.GetExtension(p_strFileName).TrimStart('.').ToLower();

			// Starts Visio just to learn its version, so checking a file type can launch the Visio
			// process.
			if (m_objApp == null)
            {
                // bind時にVersionを特定するため
                CreateVisio();
            }
            string strExtens;
            // vdx is accepted only from version 10 on. For "a.VDX", the lowercased "vdx" matches
            // when the version is 10 or later, and nothing matches below that.
            if (m_visioInfo.Version >= 10)
            {
                strExtens = EXTEN + ";" + EXTEN_2002;
            }
            else
            {
                strExtens = EXTEN;
            }
			foreach(string strExten in strExtens.Split(new char[]{';'}))
			{
				if(strExten.Equals(strExt))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		///  オプションのプロパティを取得する
		/// </summary>
		/// <param name="p_strPropertyName"></param>
		/// <returns></returns>
		public string getOptProperty(string p_strPropertyName)
		{
			// An unknown name shows an error to the user and reads as "", the same as an unset
			// option.
			if(!IsProperty(p_strPropertyName))
			{
				Msg.getInstance().ErrMsg(OwnerForm,"【"+p_strPropertyName+"】プロパティは使用できません。");
				return "";
			}
			if(m_htOptProperty.ContainsKey(p_strPropertyName))
			{
				return m_htOptProperty[p_strPropertyName].ToString();
			}
			return "";
		}
		/// <summary>
		///  オプションのプロパティをセットする
		/// </summary>
		/// <param name="p_strPropertyName"></param>
		/// <param name="p_strVal"></param>
		public void setOptProperty(string p_strPropertyName,object p_strVal)
		{
			if(!IsProperty(p_strPropertyName))
			{
				Msg.getInstance().ErrMsg(OwnerForm,"【"+p_strPropertyName+"】プロパティは使用できません。");
				return;
			}
			// An existing key is overwritten rather than added again, because Hashtable.Add throws
			// on a duplicate key.
			if(m_htOptProperty.ContainsKey(p_strPropertyName))
			{
				m_htOptProperty[p_strPropertyName]=p_strVal;
			}
			else
			{
				m_htOptProperty.Add(p_strPropertyName,p_strVal);
			}
		}
		/// <summary>
		/// オプションのプロパティをすべて返す
		/// </summary>
		/// <returns></returns>
		public Hashtable getAllPropertys()
		{
			Hashtable htRet=new Hashtable();
			return htRet;
		}
		#endregion

		#region Function

		// Visioオブジェクトの生成
		private void CreateVisio()
		{
            // Returns early once an instance exists, so repeated GetDoc and isPrint calls share
            // one Visio process.
            if (m_objApp != null)
            {
                return;
            }

			try 
			{
                //create object and get this application
                // A non-null m_objApp marks the instance as already created.
                m_objApp = Lib.CreateObject(C_PRGID);
                m_tVisio = m_objApp.GetType();
                //Version 
                m_visioInfo.Version = Convert.ToDouble(m_tVisio.InvokeMember(
                    "Version", BindingFlags.GetProperty, null, m_objApp, null));
                // イベントハンドラ
                m_visioInfo.EventsEnabled = Convert.ToBoolean(m_tVisio.InvokeMember(
                    "EventsEnabled", BindingFlags.GetProperty, null, m_objApp, null));
                m_tVisio.InvokeMember("EventsEnabled", BindingFlags.SetProperty, null, m_objApp, 
                    new object[] { false});
                // プロセスID（Kill用）
                int visioWindowHandle =
                    Convert.ToInt32(m_tVisio.InvokeMember(
                        "WindowHandle32", BindingFlags.GetProperty, null, m_objApp, null));
                int visioProcessID;
                GetWindowThreadProcessId(visioWindowHandle, out visioProcessID);
                m_myProcess = Process.GetProcessById(visioProcessID);
            }
			catch(Exception e)
			{
				throw e;
			}
			
		}

		/// <summary>
		/// Starts Visio if needed, opens m_strFileName, and records TotalPage and UpdateTime. On
		/// failure it shows an error and returns false, possibly with oDoc already set, so the
		/// caller must close and release oDoc in either case.
		/// </summary>
		private bool GetDoc(out object oDoc)
		{
			oDoc = null;
			object docs = null, pages = null;
			try 
			{
                CreateVisio();

				//VISIO文書の開く（読み取り専用・最近使ったファイルに追加しない）
                docs = Lib.getBindingProperty(m_objApp, "Documents");
                oDoc = Lib.doBindingMethod(docs, "OpenEx", 
                    new object[] { m_strFileName, 10 });
				if(oDoc==null)
                {
                    Msg.getInstance().ErrMsg(m_Form,"【"+m_strFileName
                        +"】のオープンが出来ませんでした。\n破損、アクセス権なし等の理由が考えられます。");
                    return false;
                }
				
				//ページ数を取得
                pages = Lib.getBindingProperty(oDoc, "Pages");
                
				// The stored total is overwritten, so a second call on the same file counts anew.
				this.m_intTotalPage=Convert.ToInt32(Lib.getBindingProperty(pages, "Count"));
				// チェックの為、更新日時を記録
				m_dtUpdateTime=File.GetLastWriteTime(m_strFileName);
				// Opened and counted, whether or not the count changed.
				return true;

			}
			catch(Exception e)
			{
				Msg.getInstance().ErrMsg(OwnerForm,e.ToString());
                if (oDoc != null)
                {
                    Lib.ReleaseComObject(docs);
                    docs = null;
                }
				return false;
			}
			finally
			{
				// The collections are released here, but the document goes back to the caller, who
				// closes and releases it.
				if(docs!=null)
				{
					Lib.ReleaseComObject(docs);
					docs=null;
				}
				if(pages!=null)
				{
					Lib.ReleaseComObject(pages);
					pages=null;
				}
			}
		}
		
		/// <summary>
		/// Exact, case-sensitive match against PROPERTY_OPT_LIST.
		/// </summary>
		private bool IsProperty(string strPropertyName)
		{
			foreach(string strProperty in PROPERTY_OPT_LIST)
			{
				if(strProperty.Equals(strPropertyName))
				{
					return true;
				}
			}
			return false;
		}
		#endregion

        #region Struct(VisioInfo)
        /// <summary>
        /// Values read once when Visio is created; because the field of this type is static,
        /// Version stays 0 until some instance has called CreateVisio.
        /// </summary>
        private struct VisioInfo
        {
            public double Version;
            public bool EventsEnabled;
        }
        #endregion
	}
}
