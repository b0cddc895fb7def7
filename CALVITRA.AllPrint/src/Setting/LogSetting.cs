/*
 * Holds the logging options and converts them to and from a one-row table named "Log" whose
 * columns are typed and carry Japanese names. The file name is kept internally in relative form.
 * The FileName setter converts an incoming path to relative, and the getter converts it back to
 * absolute. GetTable and SetTable copy the stored form as it is.
 */
using System;
using System.Data;
using CALVITRA.CLib;

namespace CALVITRA.AllPrint.Setting
{
    public class LogSetting : ISettings
    {
        private bool m_blnPrint = true;
        private bool m_blnError = false;
        private bool m_blnDebug = false;
        private bool m_blnBackup = false;
        /// <summary>
        /// Taken from the shared ComObj instance each time a LogSetting is constructed.
        /// </summary>
        private string m_strFileName = ComObj.getInstance().m_LogFile;
        /// <summary>
        /// Size in kilobytes; SettingsCtl multiplies it by 1024, so the default 64 becomes 65536
        /// bytes.
        /// </summary>
        private int m_iLogSize = 64;
        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName
        {
            get { return(CALVITRA.CLib.Lib.GetAbsolutePath(m_strFileName)); }
            set { m_strFileName = CALVITRA.CLib.Lib.GetRelativePath(value);  }
        }

        /// <summary>
        /// ユーザーログ出力
        /// </summary>
        public bool PrintLog
        {
            get { return m_blnPrint; }
            set { m_blnPrint = value; }
        }

        /// <summary>
        /// エラーログ出力
        /// </summary>
        public bool ErrorLog
        {
            get { return m_blnError; }
            set { m_blnError = value; }
        }

        /// <summary>
        /// デバック出力
        /// </summary>
        public bool DebugLog
        {
            get { return m_blnDebug; }
            set { m_blnDebug = value; }
        }

        public bool Backup
        {
            get { return m_blnBackup; }
            set { m_blnBackup = value; }
        }

        /// <summary>
        /// ログサイズ(Kbyte)
        /// </summary>
        public int LogSize
        {
            get { return m_iLogSize; }
            set { m_iLogSize = value; }
        }

        /// <summary>
        /// データテーブルを取得します
        /// </summary>
        /// <returns>データテーブル</returns>
        public DataTable GetTable()
        {
            DataTable dt = new DataTable(TableName);

            dt.Columns.Add("印刷ログ", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("エラーログ", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("DEBUGログ", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("バックアップ", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("ログサイズ", System.Type.GetType("System.Int32"));
            dt.Columns.Add("ファイル名", System.Type.GetType("System.String"));

            // The values must follow the column order above; the file name is written in its
            // stored, relative form.
            dt.Rows.Add(new object[] { m_blnPrint, m_blnError, m_blnDebug, m_blnBackup,m_iLogSize, m_strFileName });

            return dt;
        }

        /// <summary>
        /// テーブルから読み込む
        /// </summary>
        /// <param name="p_dt">読み込むデータテーブル</param>
        public void SetTable(DataTable p_dt)
        {
            // Unlike the other settings classes, this method makes no table-name check, so the
            // caller must pass only the "Log" table. Only row 0 is read, and any missing column
            // keeps its field's current value.
            if (p_dt.Columns.Contains("印刷ログ"))
            {
                m_blnPrint = System.Convert.ToBoolean(p_dt.Rows[0]["印刷ログ"]);
            }
            if (p_dt.Columns.Contains("エラーログ"))
            {
                m_blnError = System.Convert.ToBoolean(p_dt.Rows[0]["エラーログ"]);
            }
            if (p_dt.Columns.Contains("DEBUGログ"))
            {
                m_blnDebug = System.Convert.ToBoolean(p_dt.Rows[0]["DEBUGログ"]);
            }
            if (p_dt.Columns.Contains("バックアップ"))
            {
                m_blnBackup = System.Convert.ToBoolean(p_dt.Rows[0]["バックアップ"]);
            }
            if (p_dt.Columns.Contains("ログサイズ"))
            {
                // Convert.ToInt32 throws for a value that cannot be read as an Int32.
                m_iLogSize = System.Convert.ToInt32(p_dt.Rows[0]["ログサイズ"]);
            }
            if (p_dt.Columns.Contains("ファイル名"))
            {
                // Stored as read, without the GetRelativePath step that the FileName setter
                // applies.
                m_strFileName = p_dt.Rows[0]["ファイル名"].ToString();
            }
        }

        /// <summary>
        /// データセットに格納するときのテーブル名を返します
        /// </summary>
        public string TableName
        {
            get { return "Log"; }
        }

    }
}
