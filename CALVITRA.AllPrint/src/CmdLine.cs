/*
 * Turns the startup arguments into file lists, a print list name, a printer, a page range, page
 * names, an ini file and two quiet-mode switches, which the up… properties and IsParm… methods
 * then expose. setCommandLine is the single entry point. It drops blank arguments, stores the rest
 * and runs deviseParameter, which asks getCmdParameter for the values after each option and
 * getCmdParameterOnOff for bare switches. The values are only meaningful after setCommandLine has
 * parsed a non-empty list, because that is when the one-element printer, page and list arrays are
 * created. Option names match case-insensitively.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace CALVITRA.AllPrint {
	public class CmdLine {
		/// <summary>
		/// Non-blank arguments in their original order. Each setCommandLine call appends to this
		/// list, so a second call parses the old and new arguments together.
		/// </summary>
		private System.Collections.ArrayList	m_aryCommandLine;
		private System.String[]					m_astrCmdParmFile;
		private System.String[]					m_astrCmdParmPrintList;
		private System.String[]					m_astrCmdParmPrinter;
		private System.String[]					m_astrCmdParmPage;
		private System.String[]					m_astrCmdParmPageName;
		private System.String					m_astrCmdParmIniFile;
		private System.Boolean					m_bIsParmNoMsg;
		private System.Boolean					m_bIsParmNoWindow;
		private System.Boolean					m_bIsParm;
		private System.Boolean					m_bIsParmFile;
		private System.Boolean					m_bIsParmPrintFile;
		private System.Boolean					m_bIsParmPrintList;
		private System.Boolean					m_bIsParmPrintOpenList;
		private System.Boolean					m_bIsParmPrinter;
		private System.Boolean					m_bIsParmPage;
		private System.Boolean					m_bIsParmPageName;
		private System.Boolean					m_bIsParmPageIniFile;

		public CmdLine() {
			this.m_aryCommandLine		= new ArrayList();				//起動パラメータ
			this.m_astrCmdParmFile		= new string[0];				//起動パラメータ /F
			this.m_astrCmdParmPrintList = new string[0];				//起動パラメータ /P
			this.m_astrCmdParmPrinter	= new string[0];				//起動パラメータ /PRINTER
			this.m_astrCmdParmPage		= new string[0];				//起動パラメータ /PAGE
			this.m_astrCmdParmPageName	= new string[0];				//起動パラメータ /PAGENAME
			this.m_astrCmdParmIniFile	= "";							//起動パラメータ /Ini
			this.m_bIsParmNoMsg			= false;						//起動パラメータ /NOMSG
			this.m_bIsParmNoWindow		= false;						//起動パラメータ /NOWIN
			this.m_bIsParm				= false;						//起動パラメータ有無
			this.m_bIsParmPrintFile		= false;						//起動パラメータ /P
			this.m_bIsParmPrintOpenList = false;						//起動パラメータ /LIST
			this.m_bIsParmPrintList		= false;						//起動パラメータ /P -L
			this.m_bIsParmPrinter		= false;						//起動パラメータ /PRINTER
			this.m_bIsParmPage			= false;						//起動パラメータ /PAGE
			this.m_bIsParmPageName		= false;						//起動パラメータ /PAGENAME
			this.m_bIsParmPageIniFile	= false;						//起動パラメータ /Ini
		}
		internal System.String[] upPrintList {						get { return m_astrCmdParmPrintList; } }
		internal System.String[] upFile {							get { return m_astrCmdParmFile; } }
		/// <summary>
		/// Reads element 0, so it needs the one-element array that deviseParameter creates; the
		/// constructor's empty array has no element to read. The value is null when /printer was
		/// absent or had no value.
		/// </summary>
		internal System.String   upPrinter {						get { return m_astrCmdParmPrinter[0]; } }
		/// <summary>
		/// After parsing this is either an accepted "start-end" range or "", never null.
		/// </summary>
		internal System.String   upPage {							get { return m_astrCmdParmPage[0]; } }
		internal System.String[] upPageName {						get { return m_astrCmdParmPageName; } }
		internal System.String	 upIniFile {							get { return m_astrCmdParmIniFile; } }
		public void setCommandLine(System.String[] pstrCommandLine) {
			// An empty array returns before any parsing, leaving every flag false and the
			// single-value arrays empty.
			if( pstrCommandLine.Length <= 0 ) return;
			foreach( System.String strArg in pstrCommandLine ) {
				if( strArg.Trim() != "" ) this.m_aryCommandLine.Add(strArg);
			}
			deviseParameter(this.m_aryCommandLine);
			// An ini file, /NOMSG or /NOWIN on their own do not count as a parameter here.
			if( this.m_bIsParmFile == true || this.m_bIsParmPrintFile == true || this.m_bIsParmPrintList == true || this.m_bIsParmPrintOpenList == true ||
				this.m_bIsParmPrinter == true || this.m_bIsParmPage == true || this.m_bIsParmPageName == true)
				this.m_bIsParm = true;
		}
		internal System.Boolean IsParm() { return m_bIsParm; }
		internal System.Boolean IsParmFile() { return m_bIsParmFile; }
		internal System.Boolean IsParmPrintFile() { return m_bIsParmPrintFile; }
		internal System.Boolean IsParmOpenList() { return m_bIsParmPrintOpenList; }
		internal System.Boolean IsParmPrintList() { return m_bIsParmPrintList; }
		internal System.Boolean IsParmPrinter() { return m_bIsParmPrinter; }
		internal System.Boolean IsParmPage() { return m_bIsParmPage; }
		internal System.Boolean IsParmPageName() { return m_bIsParmPageName; }
		internal System.Boolean IsParmPageIniFile() { return m_bIsParmPageIniFile; }
		internal System.Boolean IsParmNoMsg() { return m_bIsParmNoMsg; }
		internal System.Boolean IsParmNoWindow() { return m_bIsParmNoWindow; }

		#region 　パラメータ、内部メッソド
		private void deviseParameter(ArrayList pstrCommandLine) {
			ArrayList aryParam = new ArrayList();
			//パラメータ：初期化ﾌｧｲﾙ
			aryParam = getCmdParameter(pstrCommandLine, "/ini");
			if( aryParam.Count > 0 ) {
				m_astrCmdParmIniFile = Convert.ToString(aryParam[0]);
				m_bIsParmPageIniFile = true;
			}
			//パラメータ：ファイル
			if( pstrCommandLine.Count > 0 && pstrCommandLine[0].ToString().Trim().IndexOf("/") < 0 ) {
				m_astrCmdParmFile = new string[pstrCommandLine.Count];
				for( int i=0; i<=pstrCommandLine.Count-1; i++ ) {
					if( pstrCommandLine[i].ToString().Trim().IndexOf("/") >= 0 ) {
						break;
					}
					m_astrCmdParmFile[i] = Convert.ToString(pstrCommandLine[i]);
				}
				// The entries past the first option stay null; they are dropped.
				m_astrCmdParmFile = Array.FindAll(m_astrCmdParmFile, s => s != null);
				m_bIsParmFile = true;
			}
			//パラメータ：印刷ﾌｧｲﾙ
			m_astrCmdParmPrintList = new string[1];
			// Any values after /p that do not start with -L replace the file list built above
			// instead of adding to it.
			aryParam = getCmdParameter(pstrCommandLine, "/p");
			if( aryParam.Count > 0 ) {
				if( Convert.ToString(aryParam[0]).ToUpper().Equals("-L") ) {	//単一リスト
					// -L without a list name is not a list print.
					if( aryParam.Count > 1 ) {
						m_astrCmdParmPrintList[0] = Convert.ToString(aryParam[1]);
						m_bIsParmPrintList = true;
					}
				} else {														//単一ファイル
					m_astrCmdParmFile = new string[aryParam.Count];
					for( int i=0; i<=aryParam.Count-1; i++ ) {
						m_astrCmdParmFile[i] = Convert.ToString(aryParam[i]);
					}
					m_bIsParmPrintFile = true;
				}
			}
			// /list is read after /p, so when both are given, its value overwrites the list name
			// from /p -L and both flags stay set.
			aryParam = getCmdParameter(pstrCommandLine, "/list");			//アクティブリスト
			if(aryParam.Count > 0) {
				m_astrCmdParmPrintList[0] = Convert.ToString(aryParam[0]);
				m_bIsParmPrintOpenList = true;
			}
			//パラメータ：プリンター
			m_astrCmdParmPrinter = new string[1];
			aryParam = getCmdParameter(pstrCommandLine, "/printer");
			if( aryParam.Count > 0 ) {
				m_astrCmdParmPrinter[0] = Convert.ToString(aryParam[0]);
				m_bIsParmPrinter = true;
			}
			//パラメータ：印刷ページ
			m_astrCmdParmPage = new string[1];
			m_astrCmdParmPage[0] = "";
			aryParam = getCmdParameter(pstrCommandLine, "/page");
			if( aryParam.Count > 0 ) {
				System.String pstrRangePage = Convert.ToString(aryParam[0]);
				// Only "digits-digits" with a start no larger than the end is kept: "3-7" is
				// accepted, while "7-3" and "5" leave the page empty. A digit run too long for
				// Int32 makes Convert.ToInt32 throw OverflowException out of the parse.
				System.Text.RegularExpressions.Regex rejectRe = new System.Text.RegularExpressions.Regex("^[0-9]+-[0-9]+$");
				if( rejectRe.Match(pstrRangePage).Success ) {
					int intPageStart = Convert.ToInt32(pstrRangePage.Split(new Char[] {'-'})[0]);
					int intPageEnd = Convert.ToInt32(pstrRangePage.Split(new Char[] {'-'})[1]);
					if( intPageStart <= intPageEnd ) {
						m_astrCmdParmPage[0] = pstrRangePage;
						m_bIsParmPage = true;
					}
				}
			}
			//パラメータ：印刷ページ名
			m_astrCmdParmPageName = new string[1];
			aryParam = getCmdParameter(pstrCommandLine, "/pagename");
			if( aryParam.Count > 0 ) {
				m_astrCmdParmPageName = new string[aryParam.Count];
				for( int i=0; i<=aryParam.Count-1; i++ ) {
					m_astrCmdParmPageName[i] = Convert.ToString(aryParam[i]);
				}
				m_bIsParmPageName = true;
			}
			//オプション：NO MESSAGE
			m_bIsParmNoMsg = false;
			// /NOMSG counts only together with a /p file or /p -L list print, and /list alone does
			// not enable it. /NOWIN in turn needs /NOMSG.
			if( this.m_bIsParmPrintFile || this.m_bIsParmPrintList ) {
				if( getCmdParameterOnOff(pstrCommandLine, "/nomsg" ) ) {
					m_bIsParmNoMsg = true;
				}
			}
			//オプション：NO WINDOW
			m_bIsParmNoWindow = false;
			if( this.m_bIsParmNoMsg &&
				getCmdParameterOnOff(pstrCommandLine, "/nowin" ) ) {
				m_bIsParmNoWindow = true;
			}
		}
		/// <summary>
		/// Finds the first argument equal to the option after trimming and collects the arguments
		/// after it, up to the next one that starts with a slash. An absent option, or one followed
		/// directly by another option, yields an empty list, and later repeats of the option are
		/// ignored.
		/// </summary>
		private ArrayList getCmdParameter(ArrayList pstrCommandLine, string pstrOpt ) {
			ArrayList resultParam = new ArrayList();
			for( int j=0; j<=pstrCommandLine.Count-1; j++ ) {
				if( pstrCommandLine[j].ToString().Trim().ToUpper().Equals(pstrOpt.Trim().ToUpper()) ) {
					for( int i=j+1; i<=pstrCommandLine.Count-1; i++ ) {
						if( pstrCommandLine[i].ToString().Trim().IndexOf("/") == 0 ) {
							break;
						}
						resultParam.Add(pstrCommandLine[i]);
					}
					break;
				}
			}
			return resultParam;
		}
		/// <summary>
		/// True when the option appears anywhere in the list; any values that follow it are not
		/// looked at.
		/// </summary>
		private bool getCmdParameterOnOff(ArrayList pstrCommandLine, string pstrOpt ) {
			for( int i=0; i<=pstrCommandLine.Count-1; i++ ) {
				if( pstrCommandLine[i].ToString().Trim().ToUpper().Equals(pstrOpt.Trim().ToUpper()) ) {
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}
