/*
 * Holds miscellaneous numeric, flag and folder options and converts them to and from a one-row
 * DataTable named "Other". GetTable writes every field into an untyped column of the same name, so
 * each value is stored as a string. SetTable checks the table name and then reads back from row 0
 * each column it finds. It parses numbers with Convert.ToInt32 and flags with Convert.ToBoolean.
 */
using System;
using System.Data;
using CALVITRA.CLib;

namespace CALVITRA.AllPrint.Setting
{
    /// <summary>
    /// その他
    /// </summary>
    public class Other : ISettings
    {
        /// <summary>
        /// Defaults kept for any column missing from a loaded table: TabNum 20, a print timeout of
        /// 180 seconds, a print interval of 0, TabKaigyo on, and both folders empty.
        /// </summary>
        private int m_iTabNum = 20;
        private int m_iPrintTimeOut = 180;
        private int m_iPrintInterval = 0;
        private bool m_blnTabKaigyo = true;
        private string m_strDlgFolder = "";
        private string m_strExplorerFolder = "";

        /// <summary>
        /// TAB桁数
        /// </summary>
        public int TabNum
        {
            get { return m_iTabNum; }
            set { m_iTabNum = value; }
        }

        /// <summary>
        /// 印刷タイムアウト(秒)
        /// </summary>
        public int PrintTimeOut
        {
            get { return m_iPrintTimeOut; }
            set { m_iPrintTimeOut = value; }
        }

        /// <summary>
        /// 印刷間隔(秒)
        /// </summary>
        public int PrintInterval
        {
            get { return m_iPrintInterval; }
            set { m_iPrintInterval = value; }
        }

        /// <summary>
        /// TAB改行
        /// </summary>
        public bool TabKaigyo
        {
            get { return m_blnTabKaigyo; }
            set { m_blnTabKaigyo = value; }
        }

        /// <summary>
        /// フォルダ選択ダイアログ
        /// </summary>
        public string DlgFolder
        {
            get { return m_strDlgFolder; }
            set { m_strDlgFolder = value; }
        }

        /// <summary>
        /// エクスプローラ
        /// </summary>
        public string ExplorerFolder
        {
            get { return m_strExplorerFolder; }
            set { m_strExplorerFolder = value; }
        }

        //--------------------------データテーブル操作_メソッド群------------------------
        /// <summary>
        /// データテーブルを取得します
        /// </summary>
        /// <returns>データテーブル</returns>
        public DataTable GetTable()
        {
            // A new table is built on each call, always with exactly one row.
            DataTable dt = new DataTable(TableName);
            dt.Columns.Add("TabNum");
            dt.Columns.Add("PrintTimeOut");
            dt.Columns.Add("PrintInterval");
            dt.Columns.Add("TabKaigyo");
            dt.Columns.Add("DlgFolder");
            dt.Columns.Add("ExplorerFolder");

            DataRow dr = dt.NewRow();
            dr["TabNum"] = m_iTabNum;
            dr["PrintTimeOut"] = m_iPrintTimeOut;
            dr["PrintInterval"] = m_iPrintInterval;
            dr["TabKaigyo"] = m_blnTabKaigyo;
            dr["DlgFolder"] = m_strDlgFolder;
            dr["ExplorerFolder"] = m_strExplorerFolder;
            dt.Rows.Add(dr);

            return dt;
        }

        /// <summary>
        /// データテーブルから設定値を読み込みます
        /// </summary>
        /// <param name="p_dt">データテープル</param>
        public void SetTable(DataTable p_dt)
        {
            // A table with another name is ignored, and no field changes.
            if (p_dt.TableName.Equals(TableName) == false)
            {
                return;
            }

            if (p_dt.Columns.Contains("TabNum"))
            {
                // The cell holds text such as "20"; Convert.ToInt32 parses it and throws a
                // FormatException for non-numeric text or an OverflowException for a value outside
                // the Int32 range.
                m_iTabNum = Convert.ToInt32(p_dt.Rows[0]["TabNum"]);
            }

            if (p_dt.Columns.Contains("PrintTimeOut"))
            {
                m_iPrintTimeOut = Convert.ToInt32(p_dt.Rows[0]["PrintTimeOut"]);
            }

            if (p_dt.Columns.Contains("PrintInterval"))
            {
                m_iPrintInterval = Convert.ToInt32(p_dt.Rows[0]["PrintInterval"]);
            }

            if (p_dt.Columns.Contains("TabKaigyo"))
            {
                // Reads the flag from its text form, for example "True".
                m_blnTabKaigyo = Convert.ToBoolean(p_dt.Rows[0]["TabKaigyo"]);
            }

            // Folder strings are copied as text, with no check that the folder exists.
            if (p_dt.Columns.Contains("DlgFolder"))
            {
                m_strDlgFolder = p_dt.Rows[0]["DlgFolder"].ToString();
            }

            if (p_dt.Columns.Contains("ExplorerFolder"))
            {
                m_strExplorerFolder = p_dt.Rows[0]["ExplorerFolder"].ToString();
            }
        }

        /// <summary>
        /// テーブル名を返します
        /// </summary>
        public string TableName
        {
            get { return "Other"; }
        }
    }
}
