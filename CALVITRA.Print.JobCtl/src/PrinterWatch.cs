/*
 * Watches one printer's job queue on a background thread and turns spooler changes into AddJob,
 * SetJob, DeleteJob, FailedConnection and TimeOut events about a single tracked job. StartWatch
 * opens the printer. On NT it registers a job-change notification whose options request every job
 * field, then runs ThreadWatch, which waits in one-second slices, decodes each notification
 * through PrinterNotifyInfo into m_udtJobInfos and routes it to SetAddJob, SetSetJob or SetDelJob.
 * On other platforms ThreadWatch98 compares successive job lists from JobCtl instead. The first
 * job matched is kept in m_iJobId, and m_bPrinting stays true until its end is seen; when
 * notifications carry no job entries, the code reads the queue through System.Printing instead.
 * StopWatch and Dispose clear the watch flag, end the thread and close the handle and printer;
 * every event is raised on the watch thread.
 */
using System;
using System.Printing;
using System.Collections;
using System.Threading;
using System.Runtime.InteropServices;

using CALVITRA.CLib;

namespace CALVITRA.Print.JobCtl {

		/// <summary>
		/// プリンタの監視クラスです。
		/// </summary>
    public class PrinterWatch : CALVITRA.CLib.PrinterBase {
  
				/// <summary>待機対象オブジェクトがシグナル状態になった場合</summary>
				private const int WAIT_OBJECT_0			= 0;
				/// <summary>返されるオブジェクトがミューテックスで、中止したスレッドからこれを保持している場合</summary>
				private const int WAIT_ABANDONED		= 128;
				/// <summary>タイムアウト</summary>
				private const int WAIT_TIMEOUT			= 258;
				/// <summary>Wait Failed</summary>
				private const uint WAIT_FAILED      = 0xFFFFFFFF;
				/// <summary>無効なハンドル</summary>
				private const int INVALID_HANDLE_VALUE = -1;

				/// <summary>オブジェクトがほかの通知によって消された場合に渡される値</summary>
				private const int PRINTER_NOTIFY_INFO_DISCARDED = 0x1;

				/// <summary>情報の再送を要求するための値</summary>
				private const int PRINTER_NOTIFY_OPTIONS_REFRESH = 0x01;

				/// <summary>すべての変更点をプリンタから受信する</summary>
				private const int	PRINTER_CHANGE_ALL 							= 0x7777FFFF;
				
				/// <summary>フォーム追加</summary>
				private const int	PRINTER_CHANGE_ADD_FORM                		= 0x00010000;
				/// <summary>フォーム変更</summary>
				private const int	PRINTER_CHANGE_SET_FORM                  	= 0x00020000;
				/// <summary>フォーム削除</summary>
				private const int	PRINTER_CHANGE_DELETE_FORM             		= 0x00040000;
				/// <summary>ジョブ追加</summary>
				private const int	PRINTER_CHANGE_ADD_JOB									= 0x00000100;
				/// <summary>ジョブ変更</summary>
				private const int	PRINTER_CHANGE_SET_JOB						= 0x00000200;
				/// <summary>ジョブ削除</summary>
				private const int	PRINTER_CHANGE_DELETE_JOB									= 0x00000400;
				/// <summary>ジョブデータ書込み</summary>
				private const int	PRINTER_CHANGE_WRITE_JOB									= 0x00000800;
				/// <summary>ジョブに関するすべての変更</summary>
				private const int	PRINTER_CHANGE_JOB                   	= 0x0000FF00;
				/// <summary>ポート追加</summary>
				private const int	PRINTER_CHANGE_ADD_PORT                 = 0x00100000;
				/// <summary>ポートが構成変更される事に通知を受け取る</summary>
				private const int	PRINTER_CHANGE_CONFIGURE_PORT           = 0x00200000;
				/// <summary>ポート削除</summary>
				private const int	PRINTER_CHANGE_DELETE_PORT              = 0x00400000;
				/// <summary>プリントプロセッサ追加</summary>
				private const int	PRINTER_CHANGE_ADD_PRINT_PROCESSOR    = 0x01000000;
				/// <summary>プリントプロセッサ削除</summary>
				private const int	PRINTER_CHANGE_DELETE_PRINT_PROCESSOR = 0x04000000;
				/// <summary>プリンタ追加</summary>
				private const int	PRINTER_CHANGE_ADD_PRINTER				   = 0x00000001;
				/// <summary>プリンタの個別情報(プロパティ等）の変更に通知を受け取る</summary>
				private const int	PRINTER_CHANGE_SET_PRINTER               = 0x00000002;
				/// <summary>プリンタの削除に通知を受け取る</summary>
				private const int	PRINTER_CHANGE_DELETE_PRINTER            = 0x00000004;
				/// <summary>プリンタドライバーの追加に通知を受け取る</summary>
				private const int	PRINTER_CHANGE_ADD_PRINTER_DRIVER        = 0x10000000;
				/// <summary>プリンタドライバーの削除に通知を受け取る</summary>
				private const int	PRINTER_CHANGE_DELETE_PRINTER_DRIVER     = 0x40000000;
				/// <summary>通知がタイムアウトした</summary>
				private const uint PRINTER_CHANGE_TIMEOUT = 0x80000000;
				/// <summary>プリンタとの接続に失敗した</summary>
				private const uint PRINTER_CHANGE_FAILED_CONNECTION_PRINTER = 0x00000008;

				/// <summary>サーバ名</summary>
				private const short PRINTER_NOTIFY_FIELD_SERVER_NAME  	  = 0x00;
				/// <summary>プリンタ名 </summary>
				private const short PRINTER_NOTIFY_FIELD_PRINTER_NAME  	  = 0x01;
				/// <summary>プリンタ共有名</summary>
				private const short PRINTER_NOTIFY_FIELD_SHARE_NAME  		  = 0x02;
				/// <summary>ポート名</summary>
				private const short PRINTER_NOTIFY_FIELD_PORT_NAME  		  = 0x03;
				/// <summary>ドライバ名</summary>
				private const short PRINTER_NOTIFY_FIELD_DRIVER_NAME  	  = 0x04;
				/// <summary>プリンタ説明</summary>
				private const short PRINTER_NOTIFY_FIELD_COMMENT	  	  	= 0x05;
				/// <summary>プリンタ設置場所</summary>
				private const short PRINTER_NOTIFY_FIELD_LOCATION  			= 0x06;
				/// <summary>デバイスモード </summary>
				private const short PRINTER_NOTIFY_FIELD_DEVMODE  			  = 0x07;
				/// <summary>セパレータファイル</summary>
				private const short PRINTER_NOTIFY_FIELD_SEPFILE  			  = 0x08;
				/// <summary>印刷プロセス名</summary>
				private const short PRINTER_NOTIFY_FIELD_PRINT_PROCESSOR  = 0x09;
				/// <summary>印刷プロセスパラメータ</summary>
				private const short PRINTER_NOTIFY_FIELD_PARAMETERS  		  = 0x0A;
				/// <summary>印刷プロセスのデータタイプ</summary>
				private const short PRINTER_NOTIFY_FIELD_DATATYPE  			  = 0x0B;
				/// <summary>セキュリティ記述子</summary>
				private const short PRINTER_NOTIFY_FIELD_SECURITY_DESCRIPTOR  = 0x0C;
				/// <summary>プリンタ属性</summary>
				private const short PRINTER_NOTIFY_FIELD_ATTRIBUTES  		  = 0x0D;
				/// <summary>優先順位</summary>
				private const short PRINTER_NOTIFY_FIELD_PRIORITY  			  = 0x0E;
				/// <summary>デフォルト優先順位</summary>
				private const short PRINTER_NOTIFY_FIELD_DEFAULT_PRIORITY  	  = 0x0F;
				/// <summary>印刷開始時間 ＊時間帯の管理時のみ</summary>
				private const short PRINTER_NOTIFY_FIELD_START_TIME  		  = 0x10;
				/// <summary>印刷終了時間 ＊時間帯の管理時のみ</summary>
				private const short PRINTER_NOTIFY_FIELD_UNTIL_TIME  		  = 0x11;
				/// <summary>プリンタのステータス</summary>
				private const short PRINTER_NOTIFY_FIELD_STATUS  				    = 0x12;
				/// <summary>プリンタステータスをかんたんに説明した文字列</summary>
				private const short PRINTER_NOTIFY_FIELD_STATUS_STRING  	  = 0x13;
				/// <summary>キューに残っているジョブの個数</summary>
				private const short PRINTER_NOTIFY_FIELD_CJOBS  				    = 0x14;
				/// <summary>1分間に出力可能な枚数</summary>
				private const short PRINTER_NOTIFY_FIELD_AVERAGE_PPM  		  = 0x15;
				/// <summary>総ページ数</summary>
				private const short PRINTER_NOTIFY_FIELD_TOTAL_PAGES  		  = 0x16;
				/// <summary>出力終了したページ数</summary>
				private const short PRINTER_NOTIFY_FIELD_PAGES_PRINTED  	  = 0x17;
				/// <summary>出力するバイト数</summary>
				private const short PRINTER_NOTIFY_FIELD_TOTAL_BYTES  		  = 0x18;
				/// <summary>出力終了したバイト数</summary>
				private const short PRINTER_NOTIFY_FIELD_BYTES_PRINTED  	  = 0x19;
				/// <summary>オブジェクトGUID</summary>
				private const short PRINTER_NOTIFY_FIELD_OBJECT_GUID  		  = 0x1A;

				/// <summary>プリンタ名</summary>
				private const short JOB_NOTIFY_FIELD_PRINTER_NAME		 	  = 0x00;
				/// <summary>マシン名</summary>
				private const short JOB_NOTIFY_FIELD_MACHINE_NAME		 	  = 0x01;
				/// <summary>ポート名</summary>
				private const short JOB_NOTIFY_FIELD_PORT_NAME		 		  = 0x02;
				/// <summary>ジョブを依頼した人</summary>
				private const short JOB_NOTIFY_FIELD_USER_NAME		 		  = 0x03;
				/// <summary>通知先ユーザ名</summary>
				private const short JOB_NOTIFY_FIELD_NOTIFY_NAME		 	  = 0x04;
				/// <summary>データタイプ</summary>
				private const short JOB_NOTIFY_FIELD_DATATYPE		 		  = 0x05;
				/// <summary>印刷プロセス名</summary>
				private const short JOB_NOTIFY_FIELD_PRINT_PROCESSOR		  = 0x06;
				/// <summary>印刷プロセスのパラメータ</summary>
				private const short JOB_NOTIFY_FIELD_PARAMETERS		 		  = 0x07;
				/// <summary>ドライバ名</summary>
				private const short JOB_NOTIFY_FIELD_DRIVER_NAME	 		  = 0x08;
				/// <summary>デバイスモード</summary>
				private const short JOB_NOTIFY_FIELD_DEVMODE		 	  	  = 0x09;
				/// <summary>ジョブのステータス</summary>
				private const short JOB_NOTIFY_FIELD_STATUS			 		  = 0x0A;
				/// <summary>ジョブの状態説明（文字）</summary>
				private const short JOB_NOTIFY_FIELD_STATUS_STRING  		  = 0x0B;
				/// <summary>セキュリティ記述子</summary>
				private const short JOB_NOTIFY_FIELD_SECURITY_DESCRIPTOR	  = 0x0C;
				/// <summary>ドキュメント名</summary>
				private const short JOB_NOTIFY_FIELD_DOCUMENT		 		  = 0x0D;
				/// <summary>プライオリティ</summary>
				private const short JOB_NOTIFY_FIELD_PRIORITY		 	  	  = 0x0E;
				/// <summary>キュー内の位置</summary>
				private const short JOB_NOTIFY_FIELD_POSITION		 		  = 0x0F;
				/// <summary>キューに登録された時間</summary>
				private const short JOB_NOTIFY_FIELD_SUBMITTED		 		  = 0x10;
				/// <summary>開始時間</summary>
				private const short JOB_NOTIFY_FIELD_START_TIME		 		  = 0x11;
				/// <summary>終了時間</summary>
				private const short JOB_NOTIFY_FIELD_UNTIL_TIME		 		  = 0x12;
				/// <summary>経過時間</summary>
				private const short JOB_NOTIFY_FIELD_TIME			 		  = 0x13;
				/// <summary>総出力ページ数</summary>
				private const short JOB_NOTIFY_FIELD_TOTAL_PAGES	 		  = 0x14;
				/// <summary>出力済ページ数</summary>
				private const short JOB_NOTIFY_FIELD_PAGES_PRINTED  		  = 0x15;
				/// <summary>総バイト数</summary>
				private const short JOB_NOTIFY_FIELD_TOTAL_BYTES	 		  = 0x16;
				/// <summary>出力済バイト数</summary>
				private const short JOB_NOTIFY_FIELD_BYTES_PRINTED  		  = 0x17;


				/// <summary>プリンタ通知情報の種類</summary>
				public const int PRINTER_NOTIFY_TYPE = 0x00;
				/// <summary>ジョブ情報の種類</summary>
				public const int	JOB_NOTIFY_TYPE = 0x01;

				/// <summary>ローカルスプールか。</summary>
				public const int PRINTER_ATTRIBUTE_QUEUED	= 0x00000001;
				/// <summary>スプールせずにプリンタに直接印刷するか</summary>
				public const int PRINTER_ATTRIBUTE_DIRECT	= 0x00000002;
				/// <summary>新規にこのプリンタでジョブを作る時使用するデフォルトプリンタか</summary>
				public const int PRINTER_ATTRIBUTE_DEFAULT = 0x00000004;
				/// <summary>プリンタが共有されているか</summary>
				public const int PRINTER_ATTRIBUTE_SHARED	= 0x00000008;
				/// <summary>ネットワークプリンタか</summary>
				public const int PRINTER_ATTRIBUTE_NETWORK = 0x00000010;
				/// <summary>プリンタがリストアップされていないか</summary>
				public const int PRINTER_ATTRIBUTE_HIDDEN	= 0x00000020;
				/// <summary>ローカルプリンタか</summary>
				public const int PRINTER_ATTRIBUTE_LOCAL	= 0x00000040;
				/// <summary>設定の合わないジョブを保留するか</summary>
				public const int PRINTER_ATTRIBUTE_ENABLE_DEVQ = 0x00000080;
				/// <summary>印刷後にジョブを削除しないでキューに残しているか</summary>
				public const int PRINTER_ATTRIBUTE_KEEPPRINTEDJOBS	= 0x00000100;
				/// <summary>スプールが完了したジョブを先に印刷するか</summary>
				public const int PRINTER_ATTRIBUTE_DO_COMPLETE_FIRST = 0x00000200;
				/// <summary>オフラインで使用しているか</summary>
				public const int PRINTER_ATTRIBUTE_WORK_OFFLINE = 0x00000400;
				/// <summary>プリンタが双方向機能を使用しているか</summary>
				public const int PRINTER_ATTRIBUTE_ENABLE_BIDI = 0x00000800;
				/// <summary>プリンタがRAWモードか?</summary>
				public const int PRINTER_ATTRIBUTE_RAW_ONLY	= 0x00001000;
				/// <summary>プリンタがアクティブ・ディレクトリで公開されているかどうか</summary>
				public const int PRINTER_ATTRIBUTE_PUBLISHED = 0x00002000;
 
				/// <summary>プリンタがビジー</summary>
				public const int PRINTER_STATUS_BUSY						=	0x00000200;
				/// <summary>プリンタ扉が開いている</summary>
				public const int PRINTER_STATUS_DOOR_OPEN				=	0x00400000;
				/// <summary>プリンタがエラーこの値は他の情報よりも優先する</summary>
				public const int PRINTER_STATUS_ERROR						=	0x00000002;
				/// <summary>初期化中</summary>
				public const int PRINTER_STATUS_INITIALIZING    =	0x00008000;
				/// <summary>入出力中</summary>
				public const int PRINTER_STATUS_IO_ACTIVE       =	0x00000100;
				/// <summary>手動供紙が要求された</summary>
				public const int PRINTER_STATUS_MANUAL_FEED			=	0x00000020;
				/// <summary>トナー切れ</summary>
				public const int PRINTER_STATUS_NO_TONER        =	0x00040000;
				/// <summary>使えない</summary>
				public const int PRINTER_STATUS_NOT_AVAILABLE   =	0x00001000;
				/// <summary>プリンタがオフライン</summary>
				public const int PRINTER_STATUS_OFFLINE					=	0x00000080;
				/// <summary>プリンタのメモリ不足</summary>
				public const int PRINTER_STATUS_OUT_OF_MEMORY		=	0x00200000;
				/// <summary>出力紙がいっぱいで排紙できない</summary>
				public const int PRINTER_STATUS_OUTPUT_BIN_FULL	=	0x00000800;
				/// <summary>現在のページを印刷できない</summary>
				public const int PRINTER_STATUS_PAGE_PUNT   		=	0x00080000;
				/// <summary>紙の詰まり物理的に紙が詰まっている</summary>
				public const int PRINTER_STATUS_PAPER_JAM       =	0x00000008;
				/// <summary>供紙もしくは排紙ドロワで紙が切れた</summary>
				public const int PRINTER_STATUS_PAPER_OUT       =	0x00000010;
				/// <summary>用紙に関する問題</summary>
				public const int PRINTER_STATUS_PAPER_PROBLEM		=	0x00000040;
				/// <summary>一時停止中</summary>
				public const int PRINTER_STATUS_PAUSED					=	0x00000001;
				/// <summary>プリンタは削除の最終段階にある</summary>
				public const int PRINTER_STATUS_PENDING_DELETION=	0x00000004;
				/// <summary>印刷中</summary>
				public const int PRINTER_STATUS_PRINTING				=	0x00000400;
				/// <summary>処理中</summary>
				public const int PRINTER_STATUS_PROCESSING			=	0x00004000;
				/// <summary>トナーがもうすぐ切れる。まだ印刷可能</summary>
				public const int PRINTER_STATUS_TONER_LOW				=	0x00020000;
				/// <summary>プリンタ操作必要時</summary>
				public const int PRINTER_STATUS_USER_INTERVENTION=	0x00100000;
				/// <summary>印刷を待っている</summary>
				public const int PRINTER_STATUS_WAITING					=	0x00002000;
				/// <summary>ウォームアップ中</summary>
				public const int PRINTER_STATUS_WARMING_UP      =	0x00010000;

				/// <summary>消去が行われた</summary>
				public const int JOB_STATUS_DELETED										=	0x00000100;
				/// <summary>削除中</summary>
				public const int JOB_STATUS_DELETING    							=	0x00000004;
				/// <summary>ジョブがエラー</summary>
				public const int JOB_STATUS_ERROR										=	0x00000002;
				/// <summary>ジョブがオフライン</summary>
				public const int JOB_STATUS_OFFLINE									=	0x00000020;
				/// <summary>用紙切れで印刷できなかった</summary>
				public const int JOB_STATUS_PAPEROUT  							=	0x00000040;
				/// <summary>ジョブが一時停止中</summary>
				public const int JOB_STATUS_PAUSED		   						=	0x00000001;
				/// <summary>印刷処理は終了した</summary>
				public const int JOB_STATUS_PRINTED 		   					=	0x00000080;
				/// <summary>印刷中</summary>
				public const int JOB_STATUS_PRINTING								=	0x00000010;
				/// <summary>スプール中</summary>
				public const int JOB_STATUS_SPOOLING								=	0x00000008;
				/// <summary>ドライバ障害</summary>
				public const int JOB_STATUS_BLOCKED_DEVQ						=	0x00000200;
				/// <summary>プリンタ操作が必要</summary>
				public const int JOB_STATUS_USER_INTERVENTION   		=	0x00010000;
				/// <summary>再開</summary>
				public const int JOB_STATUS_RESTART			=	0x00000800;

				/// <summary>無限待ち</summary>
				public const uint INFINITE = 0xFFFFFFFF;//Infinite timeout
    
				/// <summary>呼び出されているメソッドをJOBが追加された段階で呼び出すデリゲートハンドラ</summary>
				public event PrintHandler AddJob;
				/// <summary>呼び出されているメソッドをJOBが変更された段階で呼び出すデリゲートハンドラ</summary>
				public event PrintHandler SetJob;
				/// <summary>呼び出されているメソッドをJOBが削除された段階で呼び出すデリゲートハンドラ</summary>
				public event PrintHandler DeleteJob;
				/// <summary>プリンタとの接続に失敗したとき</summary>
				public event System.EventHandler FailedConnection;
				/// <summary>設定した時間でJOB終了しない時の呼出しハンドラ</summary>
				public event System.EventHandler TimeOut;

				/// <summary>変更通知の種類</summary>
				private int		m_iWatch;
				/// <summary>通知開始フラグ</summary>
				private bool	m_blnWatch;
				#region Win2k用変数
				/// <summary>変更通知オプション情報</summary>
				private PRINTER_NOTIFY_OPTIONS m_PNOptions;
				/// <summary>nt2000変更ハンドラ</summary>
				private IntPtr m_hChange = IntPtr.Zero;
				#endregion
				
				/// <summary>監視スレッド</summary>
				private System.Threading.Thread m_trWatch;

				/// <summary>直前のジョブ情報</summary>
				private JOB_INFO[] m_udtJobInfos;

				/// <summary>開放済みフラグ</summary>
				private bool	m_blnDispose;

				/// <summary>OS</summary>
				private OperatingSystem os;

				/// <summary> プリントジョブID </summary>
				private int		m_iJobId;

				/// <summary> プリントジョブ名　</summary>
				private string	m_JobName;

				/// <summary> ジョブ依頼者 </summary>
				private string	m_userId;

				/// <summary> プリントジョブ機能フラグ </summary>
				private bool	m_bPrinting;

				/// <summary> JOB終了待ちの検知時間(ミリ秒) </summary>
				private uint	m_iWaitTime = INFINITE; 

            
				#region WindowsAPI
				#region WIn9x
				/// <summary>プリンタチェック用</summary>
				[DllImport("kernel32",CharSet=CharSet.Auto,SetLastError=true)]
				private static extern uint WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);
				#endregion
				#region Win2k,XP,2003
				/// <summary>プリンタ変更通知ハンドラの取得</summary>
				[DllImport("winspool.drv", CharSet=CharSet.Auto, SetLastError=true)]
				private static extern IntPtr FindFirstPrinterChangeNotification(IntPtr hPrinter,int fdwFlags,int fdwOptions,[MarshalAs(UnmanagedType.LPStruct)]PRINTER_NOTIFY_OPTIONS pPrinterNotifyOptions);
				/// <summary>プリンタ情報変更通知</summary>
				[DllImport("winspool.drv", CharSet=CharSet.Auto, SetLastError=true)]
				private static extern bool FindNextPrinterChangeNotification(IntPtr hChange,out int pdwChange,[MarshalAs(UnmanagedType.LPStruct)]PRINTER_NOTIFY_OPTIONS pPrinterNotifyOptions,out IntPtr ppPrinterNotifyInfo);
				/// <summary>プリンタ変更通知ハンドラを閉じる</summary>
				[DllImport("winspool.drv", CharSet=CharSet.Auto, SetLastError=true)]
				private static extern bool FindClosePrinterChangeNotification(IntPtr hChange);
				/// <summary>リソースの開放 FindNextPrinterChangeNotification呼出し毎に呼ぶ</summary>
				[DllImport("winspool.drv", CharSet=CharSet.Auto, SetLastError=true)]
				private static extern bool FreePrinterNotifyInfo(IntPtr  pPrinterNotifyInfo);
				/// <summary>ジョブ一覧の取得</summary>
				[DllImport("Winspool.drv", EntryPoint = "EnumJobsA", SetLastError = true)]
				public static extern bool EnumJobs(IntPtr hPrinter,uint FirstJob,uint NoJobs,uint Level,IntPtr pJob,uint cbBuf,out uint pcbNeeded,out uint pcReturned);
				#endregion
				#endregion
				#region 変更通知オプション情報クラス
				/// <summary>変更通知オプションクラス</summary>
				[StructLayout(LayoutKind.Sequential)]
				private class PRINTER_NOTIFY_OPTIONS {
					/// <summary>バージョン</summary>
					public int	dwVersion;
					/// <summary>フラグ</summary>
					public int	dwFlags;
					/// <summary>要素数</summary>
					public int	Count;
					/// <summary>通知対象の種類情報へのポインタ</summary>
					public IntPtr lpTypes;

					/// <summary>通知したい情報を指定する(デバイスオプション）</summary>
					/// <param name="p_sType">通知対象の種類(プリンタ通知情報 / ジョブ情報)</param>
					public PRINTER_NOTIFY_OPTIONS(short p_sType)
					{
						// バージョン
						dwVersion = 2;
						// 要素数
						Count = 1;
						// 構造体の作成
						PRINTER_NOTIFY_OPTIONS_TYPE		lpType = new PRINTER_NOTIFY_OPTIONS_TYPE(p_sType);
						// 領域の割り当て
						lpTypes = Marshal.AllocHGlobal(Marshal.SizeOf(lpType));
						// 構造体のポインタ取得
						Marshal.StructureToPtr(lpType, lpTypes, true);
						// The copy at lpTypes points to the field array, so the temporary object
						// must not free it; this object's finalizer does.
						GC.SuppressFinalize(lpType);
					}
					/// <summary>ファイナライザ</summary>
					~PRINTER_NOTIFY_OPTIONS()
					{
						// The field array and the type entry are released only when this object is
						// finalized, so the options object must outlive every notification call
						// that uses it.
						Marshal.FreeHGlobal(Marshal.ReadIntPtr(lpTypes, (int)Marshal.OffsetOf(typeof(PRINTER_NOTIFY_OPTIONS_TYPE), "pFields")));
						// Freed last because the pFields pointer released above was read out of
						// this block.
						Marshal.FreeHGlobal(lpTypes);
					}
				}
				/// <summary>変更通知オプションクラス補助クラス</summary>
				[StructLayout(LayoutKind.Sequential)]
				private class PRINTER_NOTIFY_OPTIONS_TYPE {
					/// <summary>通知対象の種類</summary>
					public short Type;
					/// <summary>予約</summary>
					public short wReserved0;
					/// <summary>予約</summary>
					public int dwReserved1;
					/// <summary>予約</summary>
					public int dwReserved2;
					/// <summary>フィールド数</summary>
					public int FieldCount;
					/// <summary>フィールド配列へのポインタ</summary>
					public IntPtr pFields;

					/// <summary>通知対象のフィールドを設定する</summary>
					public PRINTER_NOTIFY_OPTIONS_TYPE(short p_sType)
					{
						// Type selects which field list is requested; only the printer and job
						// types get a list, and any other value leaves pFields zero and FieldCount
						// 0.
						Type = p_sType;
						if (Type == PRINTER_NOTIFY_TYPE) {
							// Each field code is a 2-byte WORD, so the printer list takes (0x1A +
							// 1) * 2 = 54 bytes for codes 0 through 0x1A.
							pFields = Marshal.AllocHGlobal((PRINTER_NOTIFY_FIELD_OBJECT_GUID + 1) * 2);
							for (short i = PRINTER_NOTIFY_FIELD_SERVER_NAME;i <= PRINTER_NOTIFY_FIELD_OBJECT_GUID;i++) {
								// Entry i holds code i, so every printer field from SERVER_NAME to
								// OBJECT_GUID is requested, in order.
								Marshal.WriteInt16(pFields,i * 2, i);
							}
							FieldCount = PRINTER_NOTIFY_FIELD_OBJECT_GUID + 1;
						}
						else if (Type == JOB_NOTIFY_TYPE) {
							// The job list requests all 24 codes, 0 through 0x17, in 48 bytes,
							// although PrinterNotifyInfo copies only user name, status, document
							// and total pages out of the replies.
							pFields = Marshal.AllocHGlobal((JOB_NOTIFY_FIELD_BYTES_PRINTED + 1) * 2);
							for (short i = JOB_NOTIFY_FIELD_PRINTER_NAME;i <= JOB_NOTIFY_FIELD_BYTES_PRINTED;i++) {
								Marshal.WriteInt16(pFields,i * 2, i);
							}
							FieldCount = JOB_NOTIFY_FIELD_BYTES_PRINTED + 1;
						}
					}
					/// <summary>ファイナライザ</summary>
					~PRINTER_NOTIFY_OPTIONS_TYPE()
					{
						// Runs only if this object itself is finalized; the options constructor
						// suppresses that for its temporary copy, leaving the array to the options
						// finalizer.
						Marshal.FreeHGlobal(pFields);
					}
				}
				#endregion
				#region 変更通知情報クラス
				/// <summary>変更通知情報クラス</summary>
				[StructLayout(LayoutKind.Sequential)]
				private class PRINTER_NOTIFY_INFO_DATA {
					/// <summary>通知の種類</summary>
					public short wType;
					/// <summary>フィールド</summary>
					public short wField;
					/// <summary>予約</summary>
					public int dwReserved;
					/// <summary>ID</summary>
					public int dwId;
					/// <summary>データ(数値)またはバッファサイズ</summary>
					/// <remarks>Pointer-sized, as the union it starts holds a pointer: the entry is
					/// 20 bytes in a 32-bit process and 32 in a 64-bit one.</remarks>
					public IntPtr cbBuff;
					/// <summary>バッファへのポインタ</summary>
					public IntPtr pBuff;

					/// <summary>指定したアドレスから通知情報を読み込む</summary>
					/// <param name="lpAddress">通知情報のアドレス</param>
					public PRINTER_NOTIFY_INFO_DATA(IntPtr lpAddress)
					{
						// With a zero address every field keeps its default of zero, so the caller
						// gets an entry with id 0 and no buffer.
						if (lpAddress != IntPtr.Zero) {
							Marshal.PtrToStructure(lpAddress,this);
						}
					}
				}
				/// <summary>変更通知情報ラッパークラス</summary>
				[StructLayout(LayoutKind.Sequential)]
				private class PRINTER_NOTIFY_INFO {
					/// <summary>バージョン</summary>
					public int Version;
					/// <summary>フラグ</summary>
					public int Flags;
					/// <summary>要素数</summary>
					public int Count;
				}
				/// <summary>
				/// Reads one notification buffer and folds its per-field entries into one JOB_INFO
				/// per job id; the constructor also frees the buffer, so each pointer must be
				/// handed to it exactly once and never used afterwards.
				/// </summary>
				[StructLayout(LayoutKind.Sequential)]
				private class PrinterNotifyInfo {
					/// <summary>
					/// Holds a copy of the buffer header; Flags from it tells getPrinterInfo
					/// whether data was discarded.
					/// </summary>
					private PRINTER_NOTIFY_INFO internalPrinterNotifyInfo = new PRINTER_NOTIFY_INFO();

					private PrinterWatch.JOB_INFO[] jobInfos;
					/// <summary>指定したアドレスから変更通知情報を読み込み、ジョブ情報にまとめる</summary>
					/// <param name="lpAddress">変更通知情報のアドレス</param>
					public PrinterNotifyInfo(System.IntPtr lpAddress)
					{
						if (lpAddress != IntPtr.Zero) {
							Marshal.PtrToStructure(lpAddress,internalPrinterNotifyInfo);
							// The spooler reports each changed field of a job as a separate
							// record, so the table gathers the records by job id, and each job
							// then yields one merged JOB_INFO.
							System.Collections.Hashtable htJobs = new System.Collections.Hashtable();
							// Info領域: after the 12-byte header, aligned to the pointer size (16 in a
							// 64-bit process)
							long a_iInfoAddress = lpAddress.ToInt64() + (Marshal.SizeOf(internalPrinterNotifyInfo) + IntPtr.Size - 1) / IntPtr.Size * IntPtr.Size;

							// Count comes from the header and counts per-field records, not jobs;
							// three records for one job give one table entry.
							for (int i = 0;i < internalPrinterNotifyInfo.Count;i++) {
								// Each entry is read at the current address. The address then
								// moves forward by the managed size of the entry, which is 20
								// bytes in a 32-bit process and 32 in a 64-bit one.
								PRINTER_NOTIFY_INFO_DATA lpPrinterNotifyInfoData = new PRINTER_NOTIFY_INFO_DATA(new System.IntPtr(a_iInfoAddress));
								// Starts from an empty record whose ID is the entry's dwId; a
								// record already gathered for the same id replaces it below.
								JOB_INFO	udtJobInf = new JOB_INFO();
								udtJobInf.ID = lpPrinterNotifyInfoData.dwId;
								string JobId = lpPrinterNotifyInfoData.dwId.ToString();
								if (htJobs.ContainsKey(JobId)){
									// JOB_INFO is a struct, so this is a copy; changes to it reach
									// the table only through the write-back at the end of the loop
									// body.
									udtJobInf = (JOB_INFO)htJobs[JobId];
								}
								// 通知データ
								string strData = Marshal.PtrToStringAuto(lpPrinterNotifyInfoData.pBuff);
								// Numeric fields such as status sit at the start of the data
								// union; casting to int keeps the low 32 bits, which on x86 and
								// x64 is that first data word even when the member is 8 bytes
								// wide.
								int iData = (int)lpPrinterNotifyInfoData.cbBuff.ToInt64();
								// Entries for fields not listed here still create or refresh the
								// table entry for their id, just without adding data.
								switch (lpPrinterNotifyInfoData.wType) {
									case JOB_NOTIFY_TYPE:
										switch (lpPrinterNotifyInfoData.wField) {
											case JOB_NOTIFY_FIELD_USER_NAME:
												udtJobInf.UserName = strData;
												break;
											case JOB_NOTIFY_FIELD_STATUS:
												udtJobInf.Status = iData;
												break;
											case JOB_NOTIFY_FIELD_DOCUMENT:
												udtJobInf.JobName = strData;
											break;

											case JOB_NOTIFY_FIELD_TOTAL_PAGES:
												udtJobInf.PrintPage = iData;
												break;
										}
										
										break;
									case PRINTER_NOTIFY_TYPE:
										if (lpPrinterNotifyInfoData.wField == PRINTER_NOTIFY_FIELD_STATUS) {
											// A printer status entry sets the ID of its stored
											// record to 1, under the key taken from the entry's
											// own dwId.
											udtJobInf.ID = 1;
										}
										break;

									}
								// Stores the updated copy back under the same key, so later
								// records for this id build on it.
								htJobs[JobId] = udtJobInf;
								a_iInfoAddress += Marshal.SizeOf(lpPrinterNotifyInfoData);
							}
							// With no entries the result is null rather than an empty array;
							// SetAddJob and SetSetJob read null as a notification without job data
							// and query the queue instead.
							if (htJobs.Count == 0) {
								jobInfos = null;
							}
							else {
								int a_iCount = 0;
								jobInfos = new PrinterWatch.JOB_INFO[htJobs.Count];
								// The array follows the table's enumeration order, which need not
								// match the order of the notification records.
								foreach (PrinterWatch.JOB_INFO WatchJob in htJobs.Values) {
									jobInfos[a_iCount] = WatchJob;
									a_iCount++;
								}
							}

							// The spooler buffer is released here, once the last record has been
							// read.
							FreePrinterNotifyInfo(lpAddress);
						}
					}
					/// <summary>
					/// Version, Flags and Count return the copied header; their setters change only
					/// this managed copy, never the freed buffer.
					/// </summary>
					public int Version
					{
						get {
							return internalPrinterNotifyInfo.Version;
						}
						set {
							internalPrinterNotifyInfo.Version = value;
						}
					}
					public int Flags
					{
						get {
							return internalPrinterNotifyInfo.Flags;
						}
						set {
							internalPrinterNotifyInfo.Flags = value;
						}
					}

					public int Count
					{
						get {
							return internalPrinterNotifyInfo.Count;
						}
						set {
							internalPrinterNotifyInfo.Count = value;
						}
					}
					/// <summary>
					/// Null when the notification held no entries.
					/// </summary>
					public JOB_INFO[] JobInfos
					{
						get {
							return jobInfos;
						}
					}
					
				}
				#endregion
				
				#region コンストラクタ
				/// <summary>変更通知用スレッドクラスです。</summary>
				public PrinterWatch() {
					// The notification options request job fields rather than printer fields.
					m_iWatch = JOB_NOTIFY_TYPE;
					// The platform is read once. StartWatch uses it to choose the notification
					// thread or the polling thread, and Dispose uses it to decide whether a change
					// handle was created. An m_iJobId of -1 marks that no job has been matched
					// yet.
					os = Environment.OSVersion;
					// ワッチの初期化
					m_iJobId = -1;
				}
				/// <summary>ファイナライザ</summary>
				~PrinterWatch() {
					// Same teardown as Dispose, but without the platform test or the disposed
					// flag: the watch is stopped first, then the change handle and the printer are
					// closed.
					if (m_blnWatch) {
						StopWatch();
					}
					FindClosePrinterChangeNotification(m_hChange);
					// プリンタを閉じる
					ClosePrinter();
				}
				#endregion
				#region 開放関連
				/// <summary>開放</summary>
				public override void Dispose() {
					// Stopping the watch first ends the thread before the handle and the printer
					// it uses are closed; base.Dispose runs whether or not this block does.
					if (!m_blnDispose) {
						if (m_blnWatch) {
							StopWatch();
						}
						if (os.Platform.Equals(PlatformID.Win32NT)) {
							FindClosePrinterChangeNotification(m_hChange);
						}
						// プリンタを閉じる
						ClosePrinter();
					}
					base.Dispose();
				}
				#endregion

				#region スレッド開始・終了
				/// <summary>監視開始</summary>
				/// <returns></returns>
				public bool StartWatch(){
					// Watches the printer whose name the base class reports as the default.
					return StartWatch(GetDefaultPrinterName());
				}
				
				/// <summary>監視開始</summary>
				/// <returns></returns>
				public bool StartWatch(string strPrinterName){
					// Locking on this serialises StartWatch and StopWatch, so only one watch
					// thread and one change handle exist at a time.
					lock(this){
						try {
							// A call made while already watching changes nothing and returns true.
							if (!m_blnWatch){

								// A new session starts with no matched job and no print in
								// progress; JobName and UserId are kept, and SetAddJob compares
								// incoming jobs against them.
								m_bPrinting = false;

								// ワッチの初期化
								m_iJobId =-1;

								// プリンタ オープン
								if (OpenPrinter(strPrinterName)) {
				            
									// On NT the options object is kept in m_PNOptions because its
									// finalizer frees the memory every later
									// FindNextPrinterChangeNotification call reads. The
									// PRINTER_CHANGE_JOB mask, 0x0000FF00, covers the add, set,
									// delete and write job bits.
									if (os.Platform.Equals(PlatformID.Win32NT)) {
										// 変更情報取得
										m_PNOptions = new PRINTER_NOTIFY_OPTIONS((short)m_iWatch);
					            
										// 変更ハンドル取得
										m_hChange = FindFirstPrinterChangeNotification(m_hPrinter, PRINTER_CHANGE_JOB, 0, m_PNOptions);
					            
										// When no handle is returned, watching is not started, the
										// printer is closed again and false is returned.
										if (m_hChange == new IntPtr(PrinterWatch.INVALID_HANDLE_VALUE)) {
											// Closing the printer again here returns the object to
											// its state before the call, so StartWatch can be
											// retried.
											ClosePrinter();
											return false;
										}
										// The flag is set before the thread starts so that the
										// thread's loop condition is already true when it first
										// runs.
										m_blnWatch = true;
										
										m_trWatch = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadWatch));
										m_trWatch.Start();
									}
									else {
										// Win98の場合
										m_blnWatch = true;
										// No change handle is made on this path; ThreadWatch98
										// reads job lists through JobCtl on the opened printer
										// handle.
										m_trWatch = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadWatch98));
										m_trWatch.Start();
									}
								}
							}
						}
						catch(Exception ex){
							// The exception is logged with its stack trace and rethrown, so a
							// failed start reaches the caller as an exception rather than as
							// false.
							Log.getInstance().Out(Log.LogInfo.APPLICATION,"StartWatch()",ex.Message + "\r\n" + ex.StackTrace);
							throw;
						}
					}
					// False when OpenPrinter does not open the printer, as watching did not begin.
					return m_blnWatch;
				}

				/// <summary>監視終了</summary>
				public void StopWatch(){
					// Clearing m_blnWatch before the thread ends makes the thread's finally block
					// skip its own cleanup, so the handle and printer are closed once, by this
					// method.
					lock(this){
						if (m_blnWatch) {
							m_blnWatch = false;
							try {
								// The change handle is closed before the thread is aborted; Join
								// then blocks until the thread has exited.
								FindClosePrinterChangeNotification(m_hChange);
								m_trWatch.Abort();
								m_trWatch.Join();
							}
							catch(ThreadAbortException ex){
								Log.getInstance().Out(Log.LogInfo.APPLICATION,"ThreadWatch()","スレッド中止:" +ex.Message);
							}
							catch(Exception ex){
								Log.getInstance().Out(Log.LogInfo.APPLICATION,"ThreadWatch()",ex.Message + "\r\n" + ex.StackTrace);
							}
							finally{
								// The finally block drops the thread, closes the printer and
								// zeroes the handle even when aborting or joining throws, leaving
								// the object ready for another StartWatch.
								m_trWatch = null;
								// プリンタを閉じる
								ClosePrinter();
								m_hChange = IntPtr.Zero;
							}
						}
					}
				}
				#endregion

				#region ThreadMethod
				/// <summary>プリンタ変更通知用スレッドのメソッドです。</summary>
				private void ThreadWatch() {
					// Receives the PRINTER_CHANGE bits of each notification; dispatch below tests
					// them in a fixed order.
					int 	iChangeFlg = 0;
					IntPtr 	lppPrinterNotifyInfo = IntPtr.Zero;
					// Counts idle time in milliseconds while the matched job prints; the TimeOut
					// logic compares it with WaitTime.
					uint 	lpdwResult = 0;
					// Wait slice; both the TimeOut count and the queue polling advance once per
					// slice that passes without a notification.
					uint 	iWaitTime = 1000;
					try {
						while (m_blnWatch) {
							// Short waits let the loop notice m_blnWatch being cleared; a
							// WAIT_FAILED result matches no case, and the loop simply waits again.
							uint dwResult = PrinterWatch.WaitForSingleObject(m_hChange, iWaitTime);
							switch (dwResult) {
								case PrinterWatch.WAIT_OBJECT_0: // プリンタ状態変更
									// Clearing dwFlags drops any refresh bit left by
									// getPrinterInfo, so a refresh is requested only after data
									// was discarded.
									m_PNOptions.dwFlags = 0;
									if (FindNextPrinterChangeNotification(m_hChange,out iChangeFlg,m_PNOptions,out lppPrinterNotifyInfo)) {
										// ジョブ情報取得
										getPrinterInfo(iChangeFlg, lppPrinterNotifyInfo);
										// getPrinterInfo has freed the buffer.
										lppPrinterNotifyInfo = IntPtr.Zero;
					
										// Only the first of the add, set and delete bits found, in
										// that order, is acted on; a notification with both
										// ADD_JOB and DELETE_JOB reaches only SetAddJob.
										if ((iChangeFlg & PrinterWatch.PRINTER_CHANGE_ADD_JOB) != 0) {
											if (AddJob != null) {
												// The three handlers are entered only when their
												// event has subscribers, which is why SetAddJob,
												// SetSetJob and SetDelJob raise their own event
												// without a null check.
												SetAddJob(m_udtJobInfos);
											}
										}
										else if ((iChangeFlg & PrinterWatch.PRINTER_CHANGE_SET_JOB) != 0) {
											if (SetJob != null) {
												SetSetJob(m_udtJobInfos);
											}
										}
										else if ((iChangeFlg & PrinterWatch.PRINTER_CHANGE_DELETE_JOB) != 0) {
											if (DeleteJob != null) {
												SetDelJob(m_udtJobInfos);
											}
										}
										// Checked separately from the job bits, so it can fire
										// alongside any of them.
										if ((iChangeFlg & PrinterWatch.PRINTER_CHANGE_FAILED_CONNECTION_PRINTER) != 0) {
											if (FailedConnection != null) {
												FailedConnection(this, EventArgs.Empty);
											}
										}
									}
									break;

								case PrinterWatch.WAIT_TIMEOUT:		// タイムアウトをOSが返却、triger
									// lpdwResult counts timeout slices while the matched job
									// prints, and starts again after each TimeOut. For example,
									// with WaitTime 5000 TimeOut fires on the sixth timeout after
									// the job started, when the count is 5000.
									if(lpdwResult >= this.m_iWaitTime){
										lpdwResult = 0;
										if (TimeOut != null) {
											TimeOut(this, EventArgs.Empty);
										}
									}
									// When no job is printing, the count falls back to 0, so each
									// timing run starts fresh once a job is matched.
									lpdwResult = m_bPrinting ? lpdwResult + iWaitTime : 0;
									
									// While no job has been matched, each idle second polls the
									// watched queue directly. This covers queues that send no
									// usable job data.
									if( m_iJobId <= 0 ){
										System.Printing.LocalPrintServer printer=new LocalPrintServer();
										JOB_INFO jobInfo = new JOB_INFO();

										jobInfo.ID = -1;
										System.Printing.PrintQueue queue=printer.GetPrintQueue(m_strPrinterName);
										queue.Refresh();
										// 最初に見つかった有効なジョブ
										foreach(System.Printing.PrintSystemJobInfo jobsInfo in queue.GetPrintJobInfoCollection())
										{
											// Starting from -1, any job id passes the first test,
											// so the first job whose status is not None (0) is
											// taken and the search stops.
											if(jobsInfo.JobIdentifier > jobInfo.ID && jobsInfo.JobStatus != 0 ){
												jobInfo.Status = (int)jobsInfo.JobStatus;
												jobInfo.ID = jobsInfo.JobIdentifier;
												jobInfo.JobName = jobsInfo.JobName;
												jobInfo.UserName = jobsInfo.Submitter;
												break;
											}
										}
										
										if (jobInfo.ID > 0) {
											string strLog = string.Format("[ADD-ThreadWatch]({0})ID:{1} Name:{2} User:{3} Status:{4:X}",0 ,jobInfo.ID,jobInfo.JobName,jobInfo.UserName,jobInfo.Status);
											Log.getInstance().Out(Log.LogInfo.DEBUG, "ThreadWatch()",strLog);
											// From here on the fallback stops, since m_iJobId is
											// positive, and the printing flag starts the TimeOut
											// count at the next idle slice.
											m_iJobId = jobInfo.ID;
											m_bPrinting = true;
											// AddJob receives m_udtJobInfos from the last
											// notification, not the job just polled, and the array
											// may be null.
											if (AddJob != null) AddJob(m_udtJobInfos,DateTime.Now);
										}
									}
									
									break;
								// Reported to subscribers as a failed connection; the loop keeps
								// waiting afterwards.
								case PrinterWatch.WAIT_ABANDONED:		// スレッドが中止している
									if (FailedConnection != null) {
										FailedConnection(this, EventArgs.Empty);
									}
									break;
							}
						}
					}
					catch (ThreadAbortException) {
					}
					catch (Exception ex) {
						// Any other exception ends the loop after logging; the finally block then
						// tears the watch down.
						Log.getInstance().Out(Log.LogInfo.APPLICATION,"ThreadWatch()",ex.Message + "\r\n" + ex.StackTrace);
					}
					finally {
						// m_blnWatch is still true only when the loop ended by an exception,
						// because StopWatch clears it first and does its own cleanup.
						if (m_blnWatch) {
							// lppPrinterNotifyInfo is zero here unless the exception came between
							// FindNextPrinterChangeNotification and getPrinterInfo reading the
							// buffer.
							FreePrinterNotifyInfo(lppPrinterNotifyInfo);
							FindClosePrinterChangeNotification(m_hChange);
							ClosePrinter();
							m_blnWatch = false;
						}
					}
				}
				/// <summary>Win98用プリンタ監視スレッドメソッド</summary>
				private void ThreadWatch98() {
					// Polls the job list in a loop with no wait between passes, and infers adds
					// and deletes only from changes in the number of jobs.
					JobCtl				jCtl = null;
					JobCtl.JOB_INFO_2[]	jis;
					JOB_INFO[]			jisOld = null;
					try {
						jCtl = new JobCtl(m_hPrinter);
						while (m_blnWatch) {
							// Cleared at the start of each pass so an empty queue leaves null,
							// which the comparisons below treat as no jobs.
							m_udtJobInfos = null;
							jis = jCtl.GetJobList();
							if (jis != null) {
								m_udtJobInfos = new JOB_INFO[jis.Length];
							
								// とってきた情報を入れ直し
								for (int i = 0;i < jis.Length;i++) {
									JOB_INFO	udtJobInf;
									udtJobInf.ID = jis[i].JobId;
									udtJobInf.JobName = jis[i].pDocument;
									udtJobInf.PrintPage = jis[i].TotalPages;
									udtJobInf.Status = jis[i].Status;
									udtJobInf.UserName = jis[i].pUserName;
									
									m_udtJobInfos[i] = udtJobInf;
								}
							}
						
							// For example, going from 2 jobs to 3 calls SetAddJob with the 3
							// current entries; going from 2 to 1 calls SetDelJob with the 2 old
							// entries, so the vanished job's id is still there to match. Equal
							// counts raise nothing, even if one job replaced another.
							if (jisOld == null) {
								if (m_udtJobInfos != null && AddJob != null) {
									// ジョブ実行
									SetAddJob(m_udtJobInfos);
								}
							}
							else if (m_udtJobInfos == null) {
								// ジョブ削除のとき、終了
								if (DeleteJob != null) SetDelJob(jisOld);
							}
							else if (jisOld.Length < m_udtJobInfos.Length && AddJob != null) {
								// ジョブ実行中
								SetAddJob(m_udtJobInfos);
							}
							else if (jisOld.Length > m_udtJobInfos.Length && DeleteJob != null) {
								// ジョブ終了
								SetDelJob(jisOld);
							}
							// The current list becomes the baseline for the next pass; other
							// threads may also read m_udtJobInfos.
							jisOld = m_udtJobInfos;
						}
					}
					catch(ThreadAbortException ){
					}
					catch(Exception ex){
						Log.getInstance().Out(Log.LogInfo.APPLICATION,"ThreadWatch98()",ex.Message + "\r\n" + ex.StackTrace);
					}
					finally {
						if (jCtl != null) {
							// The JobCtl built on the printer handle is disposed however the loop
							// ends.
							jCtl.Dispose(false);
						}
					}
				}
				/// <summary>プリンタ情報取得</summary>
				/// <param name="p_iChangeFlg"></param>
				/// <param name="p_ppPrinterNotifyInfo"></param>
				private bool getPrinterInfo(int p_iChangeFlg,IntPtr p_ppPrinterNotifyInfo) {
					// A zero buffer gives false; ThreadWatch ignores the result and still
					// dispatches on the change flags, with m_udtJobInfos left from the previous
					// notification.
					if (p_ppPrinterNotifyInfo == IntPtr.Zero) {
						return false;
					}
					// 変更通知情報
					PrinterNotifyInfo lppPrinterNotifyInfo = new PrinterNotifyInfo(p_ppPrinterNotifyInfo);
					// プリンタジョブ情報
					m_udtJobInfos = lppPrinterNotifyInfo.JobInfos;
			
					// When the discarded flag is set, the code asks once more with the refresh bit
					// set and replaces the job data with the full snapshot that returns.
					if ((lppPrinterNotifyInfo.Flags & PRINTER_NOTIFY_INFO_DISCARDED) != 0) {
						// flags値の修正
						m_PNOptions.dwFlags |= PRINTER_NOTIFY_OPTIONS_REFRESH;
						// p_iChangeFlg is a by-value parameter, so the flags from this refresh
						// call stay local and the caller dispatches on the first notification's
						// flags.
						if (FindNextPrinterChangeNotification(m_hChange, out p_iChangeFlg, m_PNOptions, out p_ppPrinterNotifyInfo)) {
							// On a zero buffer, m_udtJobInfos keeps the partial data from the
							// first call.
							if(p_ppPrinterNotifyInfo == IntPtr.Zero) {
								return false;
							}
							// The first buffer was already freed by the earlier PrinterNotifyInfo;
							// this one is freed by the new one.
							lppPrinterNotifyInfo = new PrinterNotifyInfo(p_ppPrinterNotifyInfo);
							// プリンタジョブ情報
							m_udtJobInfos = lppPrinterNotifyInfo.JobInfos;
						}
					}
					// True also when the refresh call itself fails, with the first call's data
					// kept.
					return true;
				}

				/// <summary>ジョブ追加処理</summary>
				/// <param name="p_jobs">ジョブ情報</param>
				private void SetAddJob(JOB_INFO[] p_jobs) {
					// Once a job is matched, later add notifications are ignored; m_iJobId returns
					// to -1 only when StartWatch begins a new session, so one session tracks one
					// job.
					if(m_iJobId > 0) {
						Log.getInstance().Out(Log.LogInfo.TRACE, "PrinterWatch.SetAddJob()","*[ADD]JOB開始判定済");
						return;
					}
					// Null means the notification carried no job entries. The watched queue is
					// read directly instead.
					if(p_jobs == null) {	// NetworkPrinterの場合 size=0;
						// Each call builds a new LocalPrintServer and reads the queue named by
						// m_strPrinterName.
						System.Printing.LocalPrintServer printer=new LocalPrintServer();
						JOB_INFO jobInfo = new JOB_INFO();

						jobInfo.ID = -1;
						
						System.Printing.PrintQueue queue=printer.GetPrintQueue(m_strPrinterName);
						queue.Refresh();

						foreach(System.Printing.PrintSystemJobInfo jobsInfo in queue.GetPrintJobInfoCollection())
						{
							// Takes the first queued job whose status is not None, like the
							// polling in ThreadWatch.
							if(jobsInfo.JobIdentifier > jobInfo.ID && jobsInfo.JobStatus != 0 ){
								jobInfo.Status = (int)jobsInfo.JobStatus;
								jobInfo.ID = jobsInfo.JobIdentifier;
								jobInfo.JobName = jobsInfo.JobName;
								jobInfo.UserName = jobsInfo.Submitter;
								break;
							}
						}
						if (jobInfo.ID > 0) {
							string strLog = string.Format("[ADD2]({0})ID:{1} Name:{2} User:{3} Status:{4:X}",0 ,jobInfo.ID,jobInfo.JobName,jobInfo.UserName,jobInfo.Status);
							Log.getInstance().Out(Log.LogInfo.DEBUG, "PrinterWatch.SetAddJob()",strLog);
							m_iJobId = jobInfo.ID;
							m_bPrinting = true;
							// No null check is needed, because callers enter only when AddJob has
							// subscribers.
							AddJob(m_udtJobInfos,DateTime.Now);
							
						}else {
							// Nothing is recorded here, so the idle-slice polling in ThreadWatch
							// keeps looking for a job.
							Log.getInstance().Out(Log.LogInfo.TRACE, "PrinterWatch.SetAddJob()","*[ADD2]ネットワークプリンタらしくまだ開始してない");
						}
					}
					else{
						// A job matches when its user equals UserId and its document equals
						// JobName or the fixed document name below, and its status is not empty in
						// the low bits.
						for (int i = 0;i < p_jobs.Length;i++) {
							string strLog = string.Format("[ADD]({0})ID:{1} Name:{2} User:{3} Status:{4:X}",i ,p_jobs[i].ID,p_jobs[i].JobName,p_jobs[i].UserName,p_jobs[i].Status);
							// Plain string equality: a UserId left null matches only entries whose
							// user name is also null, which happens when the notification carried
							// no user field.
							if (this.m_userId == p_jobs[i].UserName) {
								if (p_jobs[i].JobName == this.m_JobName || p_jobs[i].JobName == "ローカル ダウンレベル ドキュメント") {
									// The mask 0xFFF keeps the JOB_STATUS bits from PAUSED (0x1)
									// up to RESTART (0x800): SPOOLING 0x8 passes, while 0 or
									// USER_INTERVENTION 0x10000 on its own gives 0 and the entry
									// is skipped.
									if ((p_jobs[i].Status & 0xFFF) > 0) {
										Log.getInstance().Out(Log.LogInfo.DEBUG, "PrinterWatch.SetAddJob()",strLog);
										m_bPrinting = true;
										m_iJobId = p_jobs[i].ID;
										// Subscribers get the whole latest notification array, not
										// just the matched entry; the break stops at the first
										// match.
										AddJob(m_udtJobInfos,DateTime.Now);
										break;
									}
								}
							}
							// Only entries that did not match are logged here, at trace level with
							// a leading asterisk.
							Log.getInstance().Out(Log.LogInfo.TRACE, "PrinterWatch.SetAddJob()","*" +strLog);
						}
					}
				}
				/// <summary>ジョブ変更（ジョブ終了・一時停止中　Status.JOB_STATUS_PAUSED）</summary>
				/// <param name="p_jobs">ジョブ情報</param>
				private void SetSetJob(JOB_INFO[] p_jobs) {
					// Change notifications are ignored until a job has been matched.
					if(m_iJobId < 0) {
						Log.getInstance().Out(Log.LogInfo.TRACE, "PrinterWatch.SetAddJob()","*[SET]JOB開始判定未");
						return;
					}
					// Without job data, the matched job is looked up by id in the queue.
					if(p_jobs == null) {	// NetworkPrinterの場合 size=0;
						System.Printing.LocalPrintServer printer=new LocalPrintServer();
						System.Printing.PrintQueue queue=printer.GetPrintQueue(m_strPrinterName);
						queue.Refresh();     
						System.Printing.PrintSystemJobInfo jobs;
						try{
							jobs = queue.GetJob(m_iJobId);
							string strLog = string.Format("[SET2]({0})ID:{1} Name:{2} User:{3} Status:{4:X}",0 ,m_iJobId,jobs.JobName,jobs.Submitter,jobs.JobStatus);
							Log.getInstance().Out(Log.LogInfo.DEBUG, "PrinterWatch.SetSetJob()",strLog);
							// SetJob is raised before the status test, so every change
							// notification without job data reaches SetJob subscribers.
							SetJob(m_udtJobInfos,DateTime.Now);
							strLog = string.Format("[DEL]({0})ID:{1} Name:{2} User:{3} Status:{4:X}",0 ,m_iJobId,jobs.JobName,jobs.Submitter,jobs.JobStatus);
							// These are equality tests on the PrintJobStatus flags, so a combined
							// value such as Printing | Deleting matches none of them.
							if(jobs.JobStatus == 0 || jobs.JobStatus == PrintJobStatus.Deleting || jobs.JobStatus == PrintJobStatus.Deleted || jobs.JobStatus == PrintJobStatus.Completed){
								Log.getInstance().Out(Log.LogInfo.DEBUG, "PrinterWatch.SetSetJob()",strLog);
								if (DeleteJob != null) DeleteJob(m_udtJobInfos,DateTime.Now);
								m_bPrinting = false;
							}
						}catch{
							// Any exception in the block above, including a failed lookup or one
							// thrown by a SetJob subscriber, is treated as the job having left the
							// queue.
							Log.getInstance().Out(Log.LogInfo.DEBUG, "PrinterWatch.SetSetJob()","[DEL]JOBなし");
							if (DeleteJob != null) DeleteJob(m_udtJobInfos,DateTime.Now);
							m_bPrinting = false;
						}
					}
					else{
						for (int i = 0;i < p_jobs.Length;i++) {
							string strLog = string.Format("[SET]({0})ID:{1} Name:{2} User:{3} Status:{4:X}",i ,p_jobs[i].ID,p_jobs[i].JobName,p_jobs[i].UserName,p_jobs[i].Status);
							// Only the entry for the matched job id counts; notifications about
							// other jobs are logged at trace level and skipped.
							if (m_iJobId == p_jobs[i].ID) {
								Log.getInstance().Out(Log.LogInfo.DEBUG, "PrinterWatch.SetSetJob()",strLog);
								SetJob(m_udtJobInfos,DateTime.Now);
								strLog = string.Format("[DEL]({0})ID:{1} Name:{2} User:{3} Status:{4:X}",i ,p_jobs[i].ID,p_jobs[i].JobName,p_jobs[i].UserName,p_jobs[i].Status);
								// The mask is 0x104, DELETED | DELETING. Status is 0 when the
								// notification carried no status field for this job, and then the
								// queue check below decides.
								if( (p_jobs[i].Status & (JOB_STATUS_DELETED | JOB_STATUS_DELETING)) > 0 ){
									Log.getInstance().Out(Log.LogInfo.DEBUG, "PrinterWatch.SetSetJob()",strLog);
									if (DeleteJob != null) DeleteJob(m_udtJobInfos,DateTime.Now);
									m_bPrinting = false;
								}
								// The queue is checked even after the bit test above raised
								// DeleteJob, so subscribers can see DeleteJob twice for one
								// notification.
								try{
									System.Printing.LocalPrintServer printer=new LocalPrintServer();
									System.Printing.PrintQueue queue=printer.GetPrintQueue(m_strPrinterName);
									queue.Refresh();     
									System.Printing.PrintSystemJobInfo jobs = queue.GetJob(m_iJobId);
									if(jobs.JobStatus == 0 || jobs.JobStatus == PrintJobStatus.Deleting || jobs.JobStatus == PrintJobStatus.Deleted || jobs.JobStatus == PrintJobStatus.Completed){
										Log.getInstance().Out(Log.LogInfo.DEBUG, "PrinterWatch.SetSetJob()",strLog);
										if (DeleteJob != null) DeleteJob(m_udtJobInfos,DateTime.Now);
										m_bPrinting = false;
									}
								}catch{
									Log.getInstance().Out(Log.LogInfo.DEBUG, "PrinterWatch.SetSetJob()","[DEL]JOBなし");
									if (DeleteJob != null) DeleteJob(m_udtJobInfos,DateTime.Now);
									m_bPrinting = false;
								}
								// Only the first entry with the matched id is handled.
								break;
							}
							Log.getInstance().Out(Log.LogInfo.TRACE, "PrinterWatch.SetSetJob()","*" +strLog);
						}
					}
				}
				/// <summary>ジョブ削除</summary>
				/// <param name="p_jobs">ジョブ情報</param>
				private void SetDelJob(JOB_INFO[] p_jobs) {
					// Without job data there is nothing to match, so the deletion is only logged
					// and m_bPrinting stays as it was.
					if (p_jobs == null) {
						Log.getInstance().Out(Log.LogInfo.TRACE, "PrinterWatch.SetDelJob()","[DEL]情報なし" );
					}
					else {
						for (int i = 0;i < p_jobs.Length;i++) {
							string strLog = string.Format("[DEL]({0})ID:{1} Name:{2} User:{3} Status:{4:X}",i ,p_jobs[i].ID,p_jobs[i].JobName,p_jobs[i].UserName,p_jobs[i].Status);
							// m_iJobId is kept after a match, so later add notifications are still
							// ignored until the next StartWatch.
							if (this.m_iJobId == p_jobs[i].ID) {
								Log.getInstance().Out(Log.LogInfo.DEBUG, "PrinterWatch.SetDelJob()",strLog);
								m_bPrinting = false;
								// Callers enter only when DeleteJob has subscribers, so it is
								// raised without a null check.
								DeleteJob(m_udtJobInfos,DateTime.Now);
								break;
							}
							Log.getInstance().Out(Log.LogInfo.TRACE, "PrinterWatch.SetDelJob()","*" +strLog );
						}
					}
				}
				#endregion
  
				#region プロパティ
				/// <summary>監視フラグを取得します。</summary>
				public bool WatchFlg {
					get {
						// Also turns false when the watch thread ends on an exception, not only
						// after StopWatch.
						return this.m_blnWatch;
					}
				}
				/// <summary>設定時間経過後もJOBが終わらない時の検知時間をミリ秒で指定</summary>
				public uint WaitTime {
					get {
						// Compared in ThreadWatch with idle time counted in 1000 ms steps, so
						// values are in effect rounded up to the next whole second.
						return this.m_iWaitTime;
					}
					set	{
						this.m_iWaitTime = value;
					}
				}

				/// <summary>IDを取得します。</summary>
				public int JobId {
					get {
						// -1 until a job is matched; it is then kept until the next StartWatch.
						return this.m_iJobId;
					}
				}

				/// <summary>JobNameを取得・設定します。</summary>
				public string JobName {
					get {
						return this.m_JobName;
					}
					set {
						// Read by SetAddJob on the watch thread when it matches jobs in
						// notifications.
						this.m_JobName = value;
					}
				}

				/// <summary>UserIdを取得・設定します。</summary>
				public string UserId {
					get {
						return this.m_userId;
					}
					set {
						// Read by SetAddJob on the watch thread, where it must equal the job's
						// user name exactly.
						this.m_userId = value;
					}
				}
				/// <summary>現在の印刷状態</summary>
				public bool Printing {
					get {
						// True from the time a job is matched until its deletion or completion is
						// detected; while it is true, ThreadWatch counts idle time toward TimeOut.
						return m_bPrinting;
					}
				}
				#endregion

				#region JOB情報 / PrinterStruct / HANDLER(Delegate)
				///<summary>JOB情報です</summary>
				public struct JOB_INFO {
					/// <summary>ID</summary>
					public int ID;
					/// <summary>ユーザ</summary>
					public string UserName;
					/// <summary>ジョブ名</summary>
					public string JobName;
					/// <summary>ジョブ状態</summary>
					public int Status;
					/// <summary>印刷ページ数</summary>
					public int PrintPage;
				}
				///<summary>プリンタ情報</summary>
				public struct PRINTER_INFO {
					/// <summary>ID</summary>
					public int ID;
					/// <summary>サーバ名</summary>
					public string ServerName;
					/// <summary>プリンタ名</summary>
					public string PrinterName;
					/// <summary>属性</summary>
					public int Attribute;
					/// <summary>状態</summary>
					public int Status;

				}

				/// <summary>印刷用デリゲート</summary>
				public delegate void PrintHandler(PrinterWatch.JOB_INFO[] p_jobInfos, DateTime time);
		
				#endregion
		}
}
