/*
 * Keeps per-group lists of files to print. Each group is keyed by the string form of a handle and
 * holds a Hashtable that maps a file number to a FileInformation value. GetFileInfo builds entries
 * from a file on disk, reading its size, its last-write time and the shell's type name, and seeds
 * empty print settings. AddFile and AddFileInfo number entries from a counter shared by all
 * instances, and the other methods replace, delete or read them. Because FileInformation is a
 * struct, a value read from a list is a copy, and changes to it reach the list only through
 * ReplaceFile.
 */
using System;
using System.Runtime.InteropServices;
using CALVITRA.CLib;
using System.Collections;
using System.IO;

namespace CALVITRA.AllPrint {
	public class FileInfoList {
		/// <summary>
		/// ファイルの種類を表す文字列を取得
		/// </summary>
		private const int SHGFI_TYPENAME = 0x400;
		/// <summary>
		/// Value type, so assignment copies the fields, but the print-settings Hashtable is shared
		/// by reference. A copy whose table already exists writes into the original's table, while
		/// Clear, setPropertys or a lazily created table detach it. The FileName and FileType
		/// getters turn null into "", so a default value has an empty FileName, which callers treat
		/// as no file.
		/// </summary>
		public struct FileInformation {
			#region 　内部変数
			private System.Int32				m_intFileNo;
			private System.String				m_strFileName;
			private System.String				m_strFileType;
			private System.Int64				m_lngFileSize;
			private System.DateTime				m_dtUpdateTime;
			private System.Boolean				m_bConfirm;
			private System.Int32				m_iTotalPage;
			private System.DateTime				m_dtGetInfoTime;
			private System.Collections.Hashtable m_htPrintSettings;
			#endregion

			/// <summary>
			/// 印刷枚数、プロパティ保持（印刷設定）をクリア
			/// </summary>
			public void Clear() {
				this.m_bConfirm = false;
				// Replaces the table instead of emptying it, so other copies that shared the table
				// keep their settings.
				this.m_htPrintSettings	 = new Hashtable();
			}
			public Int32 FileNo {
				get { return m_intFileNo; }
				set { m_intFileNo = value; }
			}
			public System.String FileName {
				get { if (m_strFileName == null) { return ""; } else { return m_strFileName; } }
				set { m_strFileName = value; }
			}
			public System.String FileType {
				get { if (m_strFileType == null) { return ""; } else { return m_strFileType; } }
				set { m_strFileType  = value; }
			}
			public Int64 FileSize {
				get { return m_lngFileSize; }
				set { m_lngFileSize = value; }
			}
			public System.DateTime UpdateTime {
				get { return m_dtUpdateTime; }
				set { m_dtUpdateTime = value; }
			}
			public System.Boolean Confirm {
				get { return m_bConfirm; }
				set { m_bConfirm = value; }
			}
			public Int32 TotalPage {
				get { return m_iTotalPage; }
				set { m_iTotalPage = value; }
			}
			public System.DateTime GetInfoTime {
				get { return m_dtGetInfoTime; }
				set { m_dtGetInfoTime = value; }
			}

			/// <summary>
			/// プロパティを返す
			/// </summary>
			/// <param name="p_strPropertyName">プロパティ名</param>
			/// <returns></returns>
			public String getProperty(String p_strPropertyName){
				// A missing table or key gives "", so an unset setting reads the same as an empty
				// one.
				if (this.m_htPrintSettings == null) return "";
				if (this.m_htPrintSettings.ContainsKey(p_strPropertyName)) {
					return this.m_htPrintSettings[p_strPropertyName].ToString();
				}
				return "";
			}

			/// <summary>
			/// プロパティを設定をする
			/// </summary>
			/// <param name="p_strPropertyName">プロパティ名</param>
			/// <param name="p_strVal">設定値</param>
			public void setProperty(String p_strPropertyName, String p_strVal){
				if (this.m_htPrintSettings == null) m_htPrintSettings = new Hashtable();
				if (this.m_htPrintSettings.ContainsKey(p_strPropertyName)) {
					this.m_htPrintSettings[p_strPropertyName] = p_strVal;
				} else {
					this.m_htPrintSettings.Add(p_strPropertyName, p_strVal);
				}
			} // END-PROC: ／

			/// <summary>
			/// キー（全ﾌﾟﾛﾊﾟﾃｨ名）を返す
			/// </summary>
			public ICollection getPropertyKeys() {
				if (this.m_htPrintSettings == null) m_htPrintSettings = new Hashtable();
				return this.m_htPrintSettings.Keys;
			}

			/// <summary>
			/// ハッシュテーブルをセットする
			/// </summary>
			/// <param name="ht"></param>
			public void setPropertys(Hashtable ht) { this.m_htPrintSettings = ht; }

			/// <summary>
			/// ハッシュテーブル（プロパティ）を返す
			/// </summary>
			public Hashtable getPropertys() {
				// Builds a new table holding only the settings whose value is not blank after
				// trimming.
				Hashtable htResult = new Hashtable();
				if(m_htPrintSettings == null) return htResult;
				foreach(System.String key in this.m_htPrintSettings.Keys) {
					if (!this.m_htPrintSettings[key].ToString().Trim().Equals("")) {
						htResult.Add(key,this.m_htPrintSettings[key]);
					}
				}
				return htResult;
			} // END-PROC: ／

			/// <summary>
			/// 表示用ハッシュテーブル（プロパティ）を返す
			/// </summary>
			public Hashtable getShowPropertys() {
				// The page range is shown only while PrintActive is not exactly "TRUE", because
				// the check reads PrintActive straight from the table. When it is "TRUE", the
				// active-sheet label is shown instead, whichever key the enumeration reaches
				// first.
				Hashtable htResult = new Hashtable();
				if(m_htPrintSettings == null) return htResult;
				foreach(System.String key in this.m_htPrintSettings.Keys) {
					if(key.Equals("印刷範囲") && !this.m_htPrintSettings[key].ToString().Trim().Equals("") && !getProperty("PrintActive").Trim().Equals("TRUE")) {
						htResult.Add(key,"[ﾍﾟｰｼﾞ]"+this.m_htPrintSettings[key]);
					}
					if(key.Equals("PrinterName") && !this.m_htPrintSettings[key].ToString().Trim().Equals("")) {
						htResult.Add(key,"[ﾌﾟﾘﾝﾀ]"+this.m_htPrintSettings[key]);
					}
					if (key.Equals("PrintActive") && this.m_htPrintSettings[key].ToString().Trim().Equals("TRUE")) {
						if (htResult.Contains("印刷範囲")) htResult.Remove("印刷範囲");
						htResult.Add(key,"[ﾍﾟｰｼﾞ]Activeｼｰﾄ");
					}
				}

				return htResult;
			} // END-PROC: ／
		}
		public FileInfoList() {
			m_slstGroup	 = new SortedList();
		}

		/// <summary>
		/// Maps a group key (the handle as a string) to a Hashtable of file number to boxed
		/// FileInformation.
		/// </summary>
		private System.Collections.SortedList	m_slstGroup;
		/// <summary>
		/// Static, so file numbers are unique across every instance in the process. It starts at 0,
		/// so the first number is 1, it only grows, and numbers removed by DelFile are not reused.
		/// </summary>
		private static System.Int32				m_intFileNoMax;
	
		/// <summary>
		/// ファイル情報取得アンマネージ
		/// </summary>
		/// <param name="filePath">ファイル名</param>
		/// <param name="fileAttributes">属性値等</param>
		/// <param name="fileInfo">ファイル情報構造体</param>
		/// <param name="countBytesFileInfo">バイト数</param>
		/// <param name="flags">属性</param>
		/// <returns></returns>
		[DllImport("Shell32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern
			int SHGetFileInfo(string filePath, int fileAttributes, out SHFILEINFO fileInfo, int countBytesFileInfo, int flags);
		/// <summary>
		/// ファイル情報取得用構造体
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
			struct SHFILEINFO
		{
			/// <summary>
			/// Mirrors the Win32 SHFILEINFO layout, with fixed buffers of 260 and 80 characters.
			/// </summary>
			public IntPtr hIcon;
			public int iIcon;
			public int dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
			public string szTypeName;
		};
		#region　publicメソッド
	
		/// <summary>
		/// 指定したファイルが存在するのかチェックする
		/// </summary>
		/// <param name="p_hGrp">グループハンドル</param>
		/// <param name="p_strFileName">ファイル名</param>
		/// <returns></returns>
		public bool IsExistFile(IntPtr p_hGrp, string p_strFileName){
			Hashtable htFiles = new Hashtable();
			FileInformation fi;
			try {
				if(this.m_slstGroup.ContainsKey(p_hGrp.ToString())){
					htFiles = (Hashtable)this.m_slstGroup[p_hGrp.ToString()];
					foreach(Object obj in htFiles.Values) {
						fi = (FileInformation)obj;
						// Exact, case-sensitive comparison with the stored path; any exception
						// during the scan yields false.
						if(fi.FileName.Equals(p_strFileName)){
							return true;
						}
					}
				}
			} catch (Exception){
				return false;
			}
			return false;
		}
	
		/// <summary>
		/// ファイル情報取得
		/// 　戻り値：ファイル番号
		/// </summary>
		/// <param name="p_hGrp"></param>
		/// <param name="p_strFileName"></param>
		/// <returns></returns>
		public int AddFile(IntPtr p_hGrp, string p_strFileName){
			Hashtable htFiles = new Hashtable();
			if(this.m_slstGroup.ContainsKey(p_hGrp.ToString())){
				htFiles	= (Hashtable) m_slstGroup[p_hGrp.ToString()];
			} 
			//Hashtableに追加する
			FileInformation fi = new FileInformation();
			// A missing file still gets an entry and a number, with an empty FileName.
			fi = FileInfoList.GetFileInfo(p_strFileName);
			m_intFileNoMax++;
			fi.FileNo = m_intFileNoMax;
			htFiles[m_intFileNoMax] = fi;
			// Needed only for a new group; an existing group's table was already changed in place.
			this.m_slstGroup[p_hGrp.ToString()] = htFiles;
			return m_intFileNoMax;
		}
		/// <summary>
		/// ファイル情報を登録
		/// 　戻り値：ファイル番号
		/// </summary>
		/// <param name="p_hGrp"></param>
		/// <param name="p_fi"></param>
		/// <returns></returns>
		public int AddFileInfo(IntPtr p_hGrp, FileInformation p_fi){
			try {
				// Returns -1 for an empty name or for any failure, such as FileInfo.Length
				// throwing for a missing file. The counter is incremented only after those steps,
				// so a failure uses up no number.
				if(p_fi.FileName == "") return -1;
				Hashtable htFiles = new Hashtable();
				System.IO.FileInfo fFile;
				if(this.m_slstGroup.ContainsKey(p_hGrp.ToString())){
					htFiles	= (Hashtable) m_slstGroup[p_hGrp.ToString()];
				} 
				fFile = new System.IO.FileInfo(p_fi.FileName);
				// Whole kilobytes, rounded up: 1500 bytes is 1.46 KB and becomes 2, so any
				// non-empty file counts as at least 1.
				p_fi.FileSize	= (long)FileInfoList.ToRoundUp(fFile.Length/1024d, 0);
				p_fi.FileType	= FileInfoList.GetFileType(p_fi.FileName);
				DateTime dtmFile	= System.IO.File.GetLastWriteTime(p_fi.FileName);
				if( !dtmFile.ToString().Equals(p_fi.UpdateTime) ) {
					p_fi.UpdateTime	= dtmFile;
				}
				m_intFileNoMax++;
				p_fi.FileNo = m_intFileNoMax;
				htFiles[m_intFileNoMax] = p_fi;
				this.m_slstGroup[p_hGrp.ToString()] = htFiles;
			} catch (Exception){
				return -1;
			}
			return m_intFileNoMax;
		}
		/// <summary>
		/// ファイル情報を置き換える
		/// </summary>
		/// <param name="p_hGrp">グループ</param>
		/// <param name="p_iFileNo">ファイル番号</param>
		/// <param name="p_fi">ファイル情報</param>
		/// <returns></returns>
		public Boolean ReplaceFile(IntPtr p_hGrp, int p_iFileNo, FileInformation p_fi){
			Hashtable htFiles = new Hashtable();
			if(this.m_slstGroup.ContainsKey(p_hGrp.ToString())){
				htFiles	= (Hashtable) m_slstGroup[p_hGrp.ToString()];
			} 
			// An unknown group gives an empty table that is never stored, so the method returns
			// false without creating the group.
			if (htFiles.ContainsKey(p_iFileNo)){
				htFiles[p_iFileNo] = p_fi;
				this.m_slstGroup[p_hGrp.ToString()] = htFiles;
				return true;
			} 
			return false;
		}
		/// <summary>
		/// ファイル情報を削除
		/// </summary>
		/// <param name="p_hGrp"></param>
		/// <param name="p_iFileNo"></param>
		public void DelFile(IntPtr p_hGrp, int p_iFileNo){
			Hashtable htFiles = new Hashtable();
			if(this.m_slstGroup.ContainsKey(p_hGrp.ToString())){
				htFiles	= (Hashtable) m_slstGroup[p_hGrp.ToString()];
				if (htFiles.ContainsKey(p_iFileNo)){
					htFiles.Remove(p_iFileNo);
					this.m_slstGroup[p_hGrp.ToString()] = htFiles;
				} 
			}
		}
		/// <summary>
		/// ファイルリストを削除
		/// </summary>
		/// <param name="p_hGrp"></param>
		public void DelList(IntPtr p_hGrp){
			if(this.m_slstGroup.ContainsKey(p_hGrp.ToString())){
				this.m_slstGroup.Remove(p_hGrp.ToString());
			} 
		}
		/// <summary>
		/// 指定したグループのファイル一覧をハッシュテーブルで取得する
		/// </summary>
		/// <param name="p_hGrp"></param>
		/// <returns></returns>
		public Hashtable GetFileList(IntPtr p_hGrp){
			// Returns the stored table itself, so a caller's changes alter the group. For an
			// unknown group, a new empty table is returned and not stored.
			Hashtable htResult = new Hashtable();
			if(this.m_slstGroup.ContainsKey(p_hGrp.ToString())){
				htResult	= (Hashtable) m_slstGroup[p_hGrp.ToString()];
			} 
			return htResult;
		}
		/// <summary>
		/// 指定したグループ/ファイル番号ののファイル情報を取得する
		/// </summary>
		/// <param name="p_hGrp"></param>
		/// <param name="p_intFileNo"></param>
		/// <returns></returns>
		public FileInformation GetFileFromList(IntPtr p_hGrp, int p_intFileNo){
			FileInformation	resultFileInfo;
			resultFileInfo	= new FileInformation();
			Hashtable htFiles = new Hashtable();
			try {
				if(this.m_slstGroup.ContainsKey(p_hGrp.ToString())){
					htFiles	= (Hashtable) m_slstGroup[p_hGrp.ToString()];
					if (htFiles.ContainsKey(p_intFileNo)){
						resultFileInfo = (FileInformation)htFiles[p_intFileNo];
					} 
				}
			} catch (Exception){
			}
			// A missing group or number, or any exception, leaves the default value with an empty
			// FileName.
			return resultFileInfo;
		}
		/// <summary>
		/// 指定したファイルのファイル情報を取得する
		/// </summary>
		/// <param name="p_strFileName"></param>
		/// <returns></returns>
		public static FileInformation GetFileInfo(string p_strFileName){
			FileInformation resultFileInfo;
			resultFileInfo = new FileInformation();
			// A missing path returns the default value, whose FileName is ""; callers use that to
			// detect unusable files.
			if(!File.Exists(p_strFileName)) return resultFileInfo;
			resultFileInfo.FileName		= p_strFileName;
			resultFileInfo.FileType		= FileInfoList.GetFileType(p_strFileName);
			System.IO.FileInfo fFile	= new System.IO.FileInfo(p_strFileName);
			resultFileInfo.FileSize		= (long)FileInfoList.ToRoundUp(fFile.Length/1024d, 0);
			resultFileInfo.Confirm		= SettingsCtl.getInstance().Document.PrintConfirmDlg;
			resultFileInfo.UpdateTime	= System.IO.File.GetLastWriteTime(p_strFileName);
			resultFileInfo.TotalPage	= 0;
			// GetInfoTime starts at DateTime.MinValue. The two empty settings create the property
			// table, so later copies of this value share it.
			resultFileInfo.GetInfoTime	= new DateTime();
			resultFileInfo.setProperty("印刷範囲","");
			resultFileInfo.setProperty("PrinterName","");
			return resultFileInfo;
		}
		/// <summary>
		/// ファイルの種類を文字列で返す
		/// </summary>
		/// <param name="file_name"></param>
		/// <returns></returns>
		private static string GetFileType(String file_name) {
			SHFILEINFO sfi = new SHFILEINFO();
			FileInfoList.SHGetFileInfo(file_name, 0, out sfi, Marshal.SizeOf(typeof(SHFILEINFO)), SHGFI_TYPENAME);

			return sfi.szTypeName;
		}
		#endregion
	
		/// <summary>
		/// 小数点以下を切り上げる
		/// 　intDigits　切り上げた後に、小数点から何桁目まで出力するか？
		/// </summary>
		/// <param name="dValue"></param>
		/// <param name="iDigits"></param>
		/// <returns></returns>
		public static double ToRoundUp(double dValue, int iDigits) {
			// Rounds away from zero at iDigits decimals, using Ceiling for positive values and
			// Floor otherwise. For example, 2.01 with 0 digits gives 3, -2.3 gives -3, and 1.23
			// with 1 digit gives 1.3.
			double	dCoef = System.Math.Pow(10, iDigits);
			return dValue > 0 ? System.Math.Ceiling(dValue * dCoef) / dCoef : System.Math.Floor(dValue * dCoef) / dCoef;
		}
	}
}
