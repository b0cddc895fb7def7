using System;

namespace CALVITRA.Print.Plugin
{
    /// <summary>
    /// 印刷PlugInに標準実装されるｲﾝﾀｰﾌｪｰｽのインターフェース
    /// </summary>
    public interface IPrintPlugin:System.IDisposable
    {
        /// <summary>
        /// file ﾌﾟﾛﾊﾟﾃｨ
        /// </summary>
        /// <remarks>
        /// 取得/設定ともに「\ ￥｣は「/」に置き換える
        /// </remarks>
        System.String FileName { set; get;}
		
        /// <summary>
        /// EditBox_Command ﾌﾟﾛﾊﾟﾃｨ
        /// </summary>
        System.String CommandLine {set;get;}

        /// <summary>
        /// 印刷時、確認フラグ変更
        /// </summary>
        System.Boolean Confirm { get; set; }

        /// <summary>
        /// 拡張子
        /// </summary>
        System.String Exten { get; }

        /// <summary>
        /// セットアップファイル名
        /// </summary>
        System.String SetString { get;}

        /// <summary>
        /// プラグインのバージョン
        /// </summary>
        System.String Version { get;}

        /// <summary>
        /// 印刷アプリケーションバージョン
        /// </summary>
        System.String PrintAppVersion { get;}

        /// <summary>
        /// プラグインのコメント
        /// </summary>
        System.String Comment { get;}

        /// <summary>
        /// ダイアログのオーナーウィンドウをセットする用
        /// </summary>
        System.Windows.Forms.Form OwnerForm { set; get; }

        /// <summary>
        /// 印刷保留用
        /// </summary>
        bool NextNotConfirm { set; get; }
		
        /// <summary>
        /// ページ指定の場合、次の文書に引継ぎ
        /// </summary>
        bool SucceedPrintPage { get; set; }

        /// <summary>
        /// 文書の総ページ数
        /// </summary>
        int TotalPage { get; set; }

        /// <summary>
        ///  文書の更新時間
        /// </summary>
        DateTime UpdateTime { get; set; }

        /// <summary>
        /// 独自プロパティ名配列を返す
        /// </summary>
        string[] PropertyOptNames { get; }

        /// <summary>
        /// 独自プロパティがあるかどうか返す
        /// </summary>
        bool IsOptionProperty { get; }

        /// <summary>
        /// プリンタスレッドオブジェクト
        /// </summary>
        CALVITRA.Print.JobCtl.PrinterWatch PrtWatch { set; get; }

        /// <summary>
        /// 設定情報を取得する
        /// </summary>
        void init();

        /// <summary>
        /// ｲﾍﾞﾝﾄ処理を行う(From:PrintSystem)
        /// </summary>
        /// <returns>印刷したか</returns>
        System.Boolean PrintOut();

        /// <summary>
        /// ﾌﾟﾗｸﾞｲﾝ固有の設定ﾀﾞｲｱﾛｸﾞを表示
        /// </summary>
        /// <remarks>
        /// ﾀﾞｲｱﾛｸﾞを表示しない場合は、初期値設定を行ってｴﾘｱにﾃﾞｰﾀを退避する
        /// </remarks>
        /// <returns>
        /// 1:出力         --> Print_User.iniに設定保存
        /// 2:出力しない   --> Print_User.iniの設定保持
        /// </returns>
        System.Windows.Forms.DialogResult ShowSetting();

        /// <summary>
        /// ﾌﾟﾗｸﾞｲﾝ固有の設定ﾀﾞｲｱﾛｸﾞを呼び出し(From: Viewer_System)
        /// </summary>
        /// <remarks>
        /// 完了時OKBtnｸﾘｯｸﾊﾝﾄﾞﾗｰでsetOptProperty()にて設定
        /// </remarks>
        void Show();
		
        /// <summary>
        /// 印刷モードかどうか
        /// </summary>
        /// <returns></returns>
        bool isPrint();
		
        /// <summary>
        /// 印刷モードかどうか
        /// </summary>
        /// <returns></returns>
        bool isPrint(System.String p_strFileName);

        /// <summary>
        /// ﾌﾟﾛﾊﾟﾃｨ名を渡して値を取得する
        /// </summary>
        /// <param name="p_strPropertyName">ﾌﾟﾛﾊﾟﾃｨ名</param>
        /// <returns>ﾌﾟﾛﾊﾟﾃｨ値</returns>
        System.String getOptProperty(System.String p_strPropertyName);

        /// <summary>
        /// ﾌﾟﾛﾊﾟﾃｨ名と値を渡してﾌﾟﾛﾊﾟﾃｨにｾｯﾄする
        /// </summary>
        /// <param name="p_strPropertyName">ﾌﾟﾛﾊﾟﾃｨ名</param>
        /// <param name="p_strVal">ﾌﾟﾛﾊﾟﾃｨ値</param>
        void setOptProperty(System.String p_strPropertyName,System.Object p_strVal);

        /// <summary>
        /// 独自プロパティをすべて返す
        /// </summary>
        System.Collections.Hashtable getAllPropertys();

        #region イベント転送
        /// <summary>
        /// 印刷していいですか？
        /// </summary>
        event System.EventHandler PrintStart;

        /// <summary>
        /// 印刷キャンセル
        /// </summary>
        event System.EventHandler PrintCancel;

        /// <summary>
        /// 印刷アボート
        /// </summary>
        event System.EventHandler PrintAbort;

        /// <summary>
        /// 印刷完了
        /// </summary>
        event System.EventHandler PrintEnd;
        #endregion

    }
}
