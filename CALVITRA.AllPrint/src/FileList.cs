/*
 * Loads a project or list file into tab lists, each a FILE_LIST holding a tab name and
 * FileInformation values, and remembers which tab to select. getList first reads the file as XML
 * element by element, building the current tab and current file as it goes and recursing into
 * referenced list files. If the XML reader throws XmlException, it rereads the file as plain text
 * with one path per line. The progress dialog passed in is updated and checked for cancel along
 * the way.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;
using CALVITRA.CLib;

namespace CALVITRA.AllPrint {
	public class FileList {
		private System.Collections.ArrayList m_FileList = new System.Collections.ArrayList();	//ファイルリスト
		private int m_tab = 1;																	//アクティブにするタブ番号

		public FileList()
		{
		}
		// ここからプロパティ
		public  ArrayList getData(){
			return m_FileList;
		} // END-PROC: ／	
		public  int getSelectTabNo(){
			return m_tab;
		} // END-PROC: ／	

		/// <summary>
		/// files holds boxed values, so getFile returns a copy. The parameterless constructor
		/// leaves files null.
		/// </summary>
		public struct FILE_LIST{
			public string tabName;
			public string listFileName;
			public System.Collections.ArrayList files;
			public FILE_LIST(string tab){
				this.tabName = tab;
				this.listFileName = "";
				this.files = new ArrayList();
			} // END-CONSTRUCTOR: ／
			public FileInfoList.FileInformation getFile(int index){
				return (FileInfoList.FileInformation)this.files[index];
			} // END-PROC: ／
		}
		/// <summary>
		/// Openメソッドが呼び出され次第の処理
		///  指定ファイル（xmlフォーマットのプロジェクトファイル）を解析して、指定ファイル内に記載の印刷対象複数ファイルを取得、印刷設定を適用する。
		///  １レコードに１つの印刷対象ファイル、印刷設定を持つ。
		///  XML形式でない場合は、１行１ファイルのリストファイルとして読み込む。
		/// </summary>
		/// <param name="strFileName"></param>
		/// <param name="pd"></param>
		/// <returns></returns>
		public Boolean getList(string strFileName, clsProgressDlg pd){
			// XMLファイルを解析する
			#region エラーハンドル：解析
			XmlTextReader reader = null;
			try{
				pd.Value = 0;
				pd.Title = "リストファイル読み込み中";
				pd.Minimum = 0;
				pd.Maximum = 10;
				if (!pd.IsShow()) pd.Show();
				pd.Message = "リストファイル【" + strFileName + "】を読み込み中";

				// 最大件数を計算
				using(StreamReader sr = new StreamReader(strFileName,Encoding.GetEncoding("Shift_JIS"))) {
					string strBuf = sr.ReadToEnd();
					// Estimates the maximum as one more than the number of "<File>" occurrences,
					// so two give 3. This count is case-sensitive, while the element match below
					// accepts FILE in any case.
					pd.Maximum = strBuf.Replace("<File>","|").Split(new Char[]{'|'}).Length;
				}

				FileInfoList.FileInformation	fileInfo;
				fileInfo = new FileInfoList.FileInformation();
				FILE_LIST fl	= new FILE_LIST("無題");
				fl.listFileName	= strFileName;
				bool	blnListFile = false;

				#region XMLファイル解析

				reader = new XmlTextReader(strFileName);
				reader.XmlResolver = null;
				while(reader.Read()) {
					// The maximum grows by 10 whenever the next step would pass it, since the
					// first count is only an estimate.
					if (pd.Value+1 > pd.Maximum) pd.Maximum += 10;
					if (pd.Canceled) {
						return false;
					}
					switch(reader.NodeType) {
							// Element型の場合
						case XmlNodeType.Element:
						{
							switch( reader.LocalName.ToUpper() ) {
								case "プロジェクト":
								{
									blnListFile	= false;
								}
									break;
								case "選択タブ":
								{ // タブ番号
									m_tab = Convert.ToInt32(reader.ReadString());
								}
									break;
								case "リストファイル名":
								{
									string strListFileName = reader.ReadString();
									// A referenced list file is loaded first by a recursive call,
									// so its tabs come before the current one; a name equal to
									// this file is skipped, and the call's result is not checked.
									if( !strFileName.Equals(strListFileName) && File.Exists(strListFileName) ) {
										getList(strListFileName, pd);
									}
									blnListFile	= true;
								}
									break;
								case "タブ名":
								{
									// A new tab starts with an empty listFileName; only the
									// initial 無題 list carries this file's path.
									fl = new FILE_LIST(reader.ReadString());
								}
									break;
								case "FILE":
								{
									fileInfo = new FileInfoList.FileInformation();
								}
									break;
								case "ファイル名":
								{
									string strFileFullPath = reader.ReadString();
									pd.Message = "【" + strFileFullPath + "】を読み込み中";
									// Replaces fileInfo as a whole, so 確認, TOTALPAGE, GETINFOTIME
									// and 印刷設定 must follow ファイル名 inside a FILE element, or their
									// values are lost.
									fileInfo = FileInfoList.GetFileInfo(strFileFullPath);
									if( "".Equals(fileInfo.FileName) ) {
										// 「続行しますか？」ダイアログを表示するか？（exeのアプリケーション設定情報による。DOC編：ユーザ確認メッセージ）
										if (SettingsCtl.getInstance().Document.WarringMsg == true) {
											string msg = "このファイルは扱えません。継続しますか？\n" + strFileFullPath;
											if( Msg.getInstance().MsgYesNo(null, msg) == System.Windows.Forms.DialogResult.No ) {
												return false;
											}
										}
									}
								}
									break;
								case "確認":
								{
									fileInfo.Confirm = Convert.ToBoolean(reader.ReadString());
								}
									break;
								case "TOTALPAGE":
								{
									fileInfo.TotalPage = Convert.ToInt32(reader.ReadString());
								}
									break;
								case "GETINFOTIME":
								{
									fileInfo.GetInfoTime = Convert.ToDateTime(reader.ReadString());
								}
									break;
								case "印刷設定":
								{
									if( !reader.IsEmptyElement ) {
										while(reader.Read()) {
											//印刷設定取得呪文
											if(reader.NodeType == XmlNodeType.EndElement) {
												if (reader.LocalName.Equals("印刷設定")) {
													break;
												}
											} else if(reader.NodeType == XmlNodeType.Element) {
												string val = reader.ReadString();
												fileInfo.setProperty(reader.Name, val);

											}
										}
									}
								}
									break;
								default:
									break;
							}
						}
					break;
					case XmlNodeType.EndElement:
					{
						if (reader.Name.ToUpper().Equals("FILE")) {
							if (pd.Value+1 > pd.Maximum) pd.Maximum += 10;
							pd.Value += 1;
							fl.files.Add(fileInfo);
						}
						else if( reader.Name.Equals("プロジェクト") ) {
							// A project that only references a list file and has no files of its
							// own adds no tab.
							if( fl.files.Count > 0 || !blnListFile ) {
								this.m_FileList.Add(fl);		
							}
						}
						else if( reader.Name.Equals("リストファイル名") ) {
							//処理しない。
						}
					}
						break;
					}
				}
				#endregion
			} catch ( System.Xml.XmlException ) {
				// Tabs already added before the XML error stay in m_FileList, and this text pass
				// appends one more.
				pd.Value = 0;
				pd.Title = "リストファイル読み込み中";
				pd.Minimum = 0;
				pd.Maximum = 5;
				StreamReader sr = null;
				try {
					if (pd.Value+1 > pd.Maximum) pd.Maximum += 10;
					if (pd.Canceled) {
						return false;
					}

					FILE_LIST fl = new FILE_LIST();

					sr = new StreamReader(strFileName, Encoding.GetEncoding("Shift_JIS"));
					fl = new FILE_LIST("無題");

					while(sr.Peek() > -1) {
						String strFileName2 = sr.ReadLine().Trim().Replace("\"", "");
						// Quotes are stripped, and blank lines and lines starting with an
						// apostrophe are skipped.
						if ((strFileName2 != "") && (strFileName2.Substring(0,1) != "'")) {
							if (pd.Value+1 > pd.Maximum) pd.Maximum += 10;
							pd.Value += 1;
							pd.Message = "【" + strFileName2 + "】を読み込み中";
							FileInfoList.FileInformation	fileInfo;
							fileInfo = new FileInfoList.FileInformation();
							fileInfo = FileInfoList.GetFileInfo(strFileName2);
							// ファイル存在チェック
							if( "".Equals(fileInfo.FileName) ) {
								// 「続行しますか？」ダイアログを表示するか？（exeのアプリケーション設定情報による。DOC編：ユーザ確認メッセージ）
								if (SettingsCtl.getInstance().Document.WarringMsg == true) {
									string msg = "このファイルは存在しないか、扱えないファイル形式です。\n継続しますか？\n" + strFileName2;
									if( Msg.getInstance().MsgYesNo(null, msg) == System.Windows.Forms.DialogResult.No ) {
										return false;
									}
								}
								continue;
							}
							fl.files.Add(fileInfo);
						}
					}
					// 親リストは1番目（逐次印刷性能向上のため、)
					m_FileList.Add(fl);
				} catch ( Exception ex1 ) {
					// This leaves getList entirely, because the sibling Exception handler covers
					// only the XML attempt and not this handler.
					throw ex1;
				} finally {
					if(sr != null) sr.Close();
				}
			} catch ( Exception ex ) {
				string msg = "リストファイルの読み込みに失敗しました。" + strFileName + "\r\n" + ex.Message + "\r\n" + ex.StackTrace;
				Msg.getInstance().ErrMsg(null, msg);
				Log.getInstance().Out(Log.LogInfo.ERROR,"s_LoadList()",msg);
				return false;
			} finally {
				//後処理
				if(reader != null) reader.Close();
			}
			#endregion

			return true;
		} // END-FUNC: ／
	}
}
