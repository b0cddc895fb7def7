/*
 * Prints a file by starting it as a process with the stored command line, so whatever program
 * handles that file does the printing, with an optional confirmation dialog first. Options live in
 * a table limited to two names, a print range and a printer name. PrintOut stops the printer
 * watcher, records the current default printer, switches to the configured printer if one is set,
 * watches that printer while the process starts, and restores the original default on exit.
 * PrtWatch must be set before PrintOut, since its first step calls the watcher.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms.Design;

using CALVITRA.CLib;
using CALVITRA.Print.Plugin;
using CALVITRA.Print.JobCtl;

namespace CALVITRA.Print.Plugin.PrintCommand
{
	/// <summary>
	/// PrintCommand の概要の説明です。
	/// </summary>
	public class PrintCommand : IPrintPlugin, IDisposable
	{
		/// <summary>
		/// Fixed label returned by Exten; PrintForm appends it to its dialog title.
		/// </summary>
		private const string EXTEN = "関連付けコマンド";

		/// <summary>
		/// Not set by the constructor or init, so it starts false and keeps whatever value was last
		/// assigned.
		/// </summary>
		private bool				m_blnConfirm;
		private string				m_strFileName;
		private string				m_strCommandLine;
		private Form				m_Form;
		private bool				m_blnNextNotConfirm;
		private int					m_intTotalPage;
		private DateTime			m_dtUpdateTime;
		private bool				m_bln印刷ページを引き継ぐ;
		/// <summary>
		/// Option values keyed by name; only names in PROPERTY_OPT_LIST get in, and values are read
		/// back through ToString.
		/// </summary>
		private Hashtable			m_htOptProperty;
		private PrinterWatch		m_pw;

		public	event EventHandler	PrintStart;
		public	event EventHandler	PrintEnd;
		public	event EventHandler	PrintCancel;
		public	event EventHandler	PrintAbort;

		/// <summary>
		/// Whitelist checked by IsProperty; get/setOptProperty reject any other name with an error
		/// message.
		/// </summary>
		private readonly string[]	PROPERTY_OPT_LIST = new string[] {"印刷範囲", "PrinterName"};
		
		public PrintCommand()
		{
			m_strFileName					= "";
			m_strCommandLine				= "";
			m_Form							= null;
			m_blnNextNotConfirm				= false;
			m_intTotalPage					= 0;
			m_dtUpdateTime					= new DateTime();	
			
			// The field initializer for PROPERTY_OPT_LIST has already run, so seeding both names
			// here passes the IsProperty check.
			m_htOptProperty					= new Hashtable();
			setOptProperty("印刷範囲",					"");
			setOptProperty("PrinterName",				"");
		}

		#region IDisposable メンバ

		public void Dispose()
		{
		}

		#endregion

		#region IPrintPlugin メンバ

		/// <summary>
		/// ファイル名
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
		/// オーナーフォーム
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
		/// プラグインを作成した拡張子
		/// </summary>
		public string Exten
		{
			get
			{
				return EXTEN;
			}
		}

		/// <summary>
		/// コマンドライン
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

		/// <summary>
		/// コメント
		/// </summary>
		public string Comment
		{
			get{return "関連付けされたコマンドで印刷します。";}
		}

		/// <summary>
		/// バージョン
		/// </summary>
		public string Version
		{
			get
			{
				Assembly	asm	= Assembly.GetExecutingAssembly();
				Version		ver	= asm.GetName().Version;
				return ver.ToString();
			}
		}

		/// <summary>
		/// このプラグインで使用したアプリのバージョン
		/// </summary>
		public string PrintAppVersion
		{
			get{return "";}
		}

		/// <summary>
		///合計ページ数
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
		/// 更新時間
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
		/// オプションプロパティのリスト
		/// </summary>
		public string[] PropertyOptNames
		{
			get
			{
				// Hashtable key order is unspecified, so the names may not follow
				// PROPERTY_OPT_LIST order.
				string[] lst = new string[m_htOptProperty.Count];
				m_htOptProperty.Keys.CopyTo(lst,0);
				return lst;
			}
		}

		public string SetString
		{
			get{return "";}
		}

		/// <summary>
		/// オプションプロパティの有無
		/// </summary>
		public bool IsOptionProperty
		{
			get
			{
				// After the constructor or init both names are present, so this returns true
				// unless entries are removed elsewhere.
				if (m_htOptProperty.Count > 0) return true;
				return false;
			}
		}

		/// <summary>
		/// 印刷開始後、処理が終了したら確認なしで「閉じる」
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
		/// 印刷を確認してから印刷をする
		/// </summary>
		public bool Confirm
		{
			get{return m_blnConfirm;}
			set{m_blnConfirm = value;}
		}

		/// <summary>
		/// 印刷ページを引き継ぐ
		/// </summary>
		public bool SucceedPrintPage
		{
			get{return m_bln印刷ページを引き継ぐ;}
			set{m_bln印刷ページを引き継ぐ = value;}
		}

		/// <summary>
		/// プリントウオッチクラス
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
		/// 初期化
		/// </summary>
		public void init()
		{
			// Resets per-file state and reseeds the options; CommandLine, Confirm,
			// SucceedPrintPage, OwnerForm and PrtWatch keep their values.
			m_strFileName					= "";
			m_blnNextNotConfirm				= false;
			m_intTotalPage					= 0;
			m_dtUpdateTime					= new DateTime();
			m_htOptProperty.Clear();
			setOptProperty("印刷範囲",				"");
			setOptProperty("PrinterName",			"");
		}
		
		/// <summary>
		/// 印刷する
		/// </summary>
		/// <returns>trueで閉じる、falseで閉じない</returns>
		public bool PrintOut()
		{
			//プリンタの監視を止める
			m_pw.StopWatch();

			// Thrown before either try block, so it reaches the caller directly rather than the
			// error dialog, with the watcher already stopped.
			if (File.Exists(m_strFileName) == false) throw new Exception("ファイルが見つかりません。");

			//開始時のプリンタ名を記録しておく
			PrintDocument	current = new PrintDocument();
			// A fresh PrintDocument reports the default printer; this name is restored in the
			// outer finally.
			string strPrinterName	= current.PrinterSettings.PrinterName;

			try
			{
				try
				{
					if (m_blnConfirm)
					{
						using(PrintForm frm = new PrintForm(this, true))
						{
							// OK continues; Cancel raises PrintCancel and returns true (close);
							// any other result raises PrintAbort and returns false. These returns
							// still pass through the outer finally.
							switch( frm.ShowDialog(m_Form) )
							{
								case DialogResult.OK:
									break;
								case DialogResult.Cancel:
									if (PrintCancel != null) PrintCancel(this, new EventArgs());
									return true;
								default:
									if (PrintAbort != null) PrintAbort(this, new EventArgs());
									return false;
							}
						}
						if (m_Form != null) m_Form.Refresh();
					}

					using(Process prc = new Process())
					{
						string strPNames;
						strPNames	= getOptProperty("PrinterName");
						// Switches only when a name is set and differs. Example: default "A",
						// option "B" sets the default to B, and the finally later restores A.
						if (!strPNames.Equals("")	&& strPrinterName != strPNames) PrinterCtl.SetDefaultPrinter(strPNames);

						// Re-reads the default so the watcher follows the printer actually in use,
						// whether or not it was switched.
						strPNames	= PrinterBase.GetDefaultPrinterName();
						m_pw.StopWatch();
						m_pw.StartWatch(strPNames);
						if (PrintStart != null) PrintStart(this, new EventArgs());
						try
						{
							// The document itself is the process file, and CommandLine is passed
							// as its arguments.
							prc.StartInfo.FileName				= m_strFileName;
							prc.StartInfo.Arguments				= m_strCommandLine;
							prc.StartInfo.CreateNoWindow		= true;
							prc.StartInfo.WindowStyle			= ProcessWindowStyle.Minimized;
							Log.getInstance().Out(Log.LogInfo.DEBUG, "PrintCommand.PrintOut" , m_strFileName + " " + m_strCommandLine);
							// This waits only until the launched program is idle, not until
							// printing ends. PrintEnd fires then, even if Start throws. When the
							// shell hands the file to a program already running, no process is
							// started and there is nothing to wait for.
							if (prc.Start()) prc.WaitForInputIdle();
						}
						finally
						{
							if (PrintEnd != null) PrintEnd(this, new EventArgs());
						}
					}
				}
				catch(Exception err)
				{
					// Catches errors from the dialog, the printer switch, the event handlers and
					// the process start, and shows the message with its stack trace; false means
					// do not close.
					Msg.getInstance().ErrMsg(
						m_Form,
						"【" + m_strFileName + "】の印刷でエラーが発生しました。\n" + 
						err.Message + "\n" + err.StackTrace);
					return false;
				}
			}
			finally
			{
				// Compares the recorded name with what the same PrintDocument reports now, and
				// resets the default if they differ.
				if (strPrinterName != current.PrinterSettings.PrinterName)  PrinterCtl.SetDefaultPrinter(strPrinterName);
			}
			// Reached only after a confirmed or unconfirmed run without error; true tells the
			// caller to close.
			return true;
		}

		/// <summary>
		/// 印刷アプリケーションの説明画面を表示する
		/// </summary>
		public void Show()
		{
			Msg.getInstance().Infomation(
				OwnerForm, 
				"関連付けコマンドによる印刷をするプラグインです。\n" + "Version " + this.Version);
		}

		/// <summary>
		/// 印刷の設定画面を表示する
		/// </summary>
		public DialogResult ShowSetting()
		{
			using(PrintForm form = new PrintForm(this, false))
			{
				// Opens PrintForm in settings mode (false); PrintOut opens it with true for
				// confirmation.
				return form.ShowDialog(m_Form);
			}
		}

		/// <summary>
		/// 印刷ができるかどうか？
		/// </summary>
		public bool isPrint()
		{
			return true;
		}

		/// <summary>
		/// 印刷ができるかどうか？
		/// </summary>
		/// <param name="p_strFileName">印刷しようとするファイル名</param>
		public bool isPrint(string p_strFileName)
		{
			// Checks only that the file exists, not its type or whether it can be started.
			if (File.Exists(p_strFileName) == false) return false;
			return true;
		}

		/// <summary>
		/// プロパティの値を取得
		/// </summary>
		public string getOptProperty(string p_strPropertyName)
		{
			// An unknown name shows an error and yields an empty string, the same value as a known
			// name with no entry.
			if (IsProperty(p_strPropertyName) == false)
			{
				Msg.getInstance().ErrMsg(OwnerForm, "【" + p_strPropertyName + "】プロパティは使用できません。");
				return "";
			}
			if (m_htOptProperty.ContainsKey(p_strPropertyName) == true)
			{
				return m_htOptProperty[p_strPropertyName].ToString();
			}
			return "";
		}

		/// <summary>
		/// プロパティの値をセット
		/// </summary>
		/// <param name="p_strPropertyName"></param>
		/// <param name="p_strVal"></param>
		public void setOptProperty(string p_strPropertyName, object p_strVal)
		{
			// Known names are overwritten or added; any object is accepted and later turned into
			// text by getOptProperty.
			if (IsProperty(p_strPropertyName) == false)
			{
				Msg.getInstance().ErrMsg(OwnerForm, "【" + p_strPropertyName + "】プロパティは使用できません。");
				return;
			}
			if (m_htOptProperty.ContainsKey(p_strPropertyName) == true)
			{
				m_htOptProperty[p_strPropertyName] = p_strVal;
				return;
			}
			m_htOptProperty.Add(p_strPropertyName, p_strVal);
		}

		/// <summary>
		/// 全プロパティの取得
		/// </summary>
		/// <returns>Key名：プロパティ名;種類毎（ユーザーなど）　Value：プロパティの値</returns>
		public Hashtable getAllPropertys()
		{
			// Returns a new empty table on each call; the option table is not included.
			Hashtable list = new Hashtable();
			return list;
		}

		/// <summary>
		/// プロパティか判定する
		/// </summary>
		/// <param name="strPropertyName"></param>
		/// <returns></returns>
		private bool IsProperty(string strPropertyName)
		{
			// Uses string.Equals, so the match is exact and case-sensitive.
			foreach(string key in PROPERTY_OPT_LIST)
			{
				if (key.Equals(strPropertyName)) return true;
			}
			return false;
		}

		#endregion
	}
}
