using System;
using System.Collections;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using CALVITRA.Print.Plugin;

namespace CALVITRA.AllPrint {
	/// <summary>
	/// 全Formで共通に使用するデータを保持する
	/// </summary>
	public class ComObj {
		public ComObj() {
		}
		#region 　定数
		internal const System.String C_APP_TITLE		= "AllPrint for .NET3";
		internal const System.String C_COPY_RIGHT		= "Copyright(c) 2003-2012 calrono";
		internal const System.String C_EXTEN_LIST		= "lst";								//リストフォーマット時のファイルの拡張子
		internal const System.String C_UEXTEN_LIST		= "lst";								//リストフォーマット時のファイルの拡張子
		internal const System.String C_EXTEN_LZH		= "lzh";								//圧縮ファイルの拡張子
		#endregion
		#region 　内部変数
		private static	ComObj						m_ComObj;													//唯一のインスタンス
		internal	System.String					m_AppFileName;												//アプリケーション名
		internal	System.String					m_AppVer;													//アプリケーションのバージョン
		internal	System.String					m_AppTitle;													//ｱﾌﾟﾘｹｰｼｮﾝﾀｲﾄﾙ
		internal	System.String					m_AppCopyright;												//著作権
		internal	System.String					m_XmlFile;													//プロジェクトファイル名
		internal	System.String					m_ListFile;													//ドキュメントリストファイル名
		internal	System.String					m_LogFile;													//ログファイル
		internal	System.String					m_TempFolder;												//一時フォルダ
		internal	System.Collections.SortedList	m_Plugins;													//プラグイン
		internal	CALVITRA.AllPrint.CmdLine			m_CmdLine;													//起動パラメータ
		internal	System.Collections.Hashtable	m_CompressDll;												//圧縮プラグイン
		internal	System.Collections.Hashtable	m_ExtractDll;												//解凍プラグイン
		internal	System.Boolean					m_DocListOpen;												//リストファイル展開中（コンテキストからの終了時にサムネイルを出さない為に使用）
		#endregion
		/// <summary>
		/// このクラスにおいて使用される唯一のアプリケーションデータインスタンス取得
		/// </summary>
		/// <returns></returns>
		public static ComObj getInstance() {
			// The instance is assigned before its fields are filled, so the getInstance calls
			// below return this same object instead of creating another one.
			if( m_ComObj == null ) {
				m_ComObj = new ComObj();
				Assembly	myAssembly	= Assembly.GetExecutingAssembly();
				FileVersionInfo fv		= FileVersionInfo.GetVersionInfo(myAssembly.Location);
				m_ComObj.m_AppTitle				= ComObj.C_APP_TITLE;
				// FileVersionInfo.FileName is the full path of the executing assembly, so the
				// project, list and log files sit beside the executable with an extra extension;
				// for example, app.exe gives app.exe.xml.
				m_ComObj.m_AppFileName			= fv.FileName;
				m_ComObj.m_AppVer				= fv.FileVersion;
				m_ComObj.m_AppCopyright			= ComObj.C_COPY_RIGHT;
				m_ComObj.m_XmlFile				= ComObj.getInstance().m_AppFileName + ".xml";
				m_ComObj.m_ListFile				= ComObj.getInstance().m_AppFileName + ".lst";
				m_ComObj.m_LogFile				= ComObj.getInstance().m_AppFileName + ".log";
				// Path.GetTempPath already ends with a separator, so the folder name is appended
				// directly.
				m_ComObj.m_TempFolder			= System.IO.Path.GetTempPath() + "AllPrint3\\";	//一時展開先フォルダ名
			}
			return m_ComObj;
		}
	}
}
