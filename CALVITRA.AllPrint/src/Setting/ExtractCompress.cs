/*
 * Holds two small groups of settings, one for extraction and one for compression, each kept as
 * fields that round-trip through a one-row DataTable. GetTable writes every field into a column of
 * the same name. SetTable first checks that the table carries the expected name, then reads back
 * from row 0 only the columns it finds. Both classes follow the same pattern; Compress adds a Form
 * string ahead of the three fields the two share.
 */
using System;
using System.Data;

namespace CALVITRA.AllPrint.Setting
{
    /// <summary>
    /// 解凍プロセスのクラスです。
    /// </summary>
    public class Extract : ISettings
    {
        /// <summary>
        /// Defaults applied when a loaded table lacks the matching column: both flags false and an
        /// empty folder name.
        /// </summary>
        private bool m_blnShitei = false;
        private string m_strFolderName = "";
        private bool m_blnOpen = false;

        public Extract()
        {
        }

        /// <summary>
        /// 解凍先の指定を行います。
        /// </summary>
        public bool Shitei
        {
            get
            {
                return m_blnShitei;
            }
            set
            {
                m_blnShitei = value;
            }
        }

        public string FolderName
        {
            get
            {
                return m_strFolderName;
            }
            set
            {
                m_strFolderName = value;
            }
        }
        /// <summary>
        /// 解凍した後に、エクスプローラーで開きます。
        /// </summary>
        public bool Open
        {
            get
            {
                return m_blnOpen;
            }
            set
            {
                m_blnOpen = value;
            }
        }

        /// <summary>
        /// データテーブルを取得します
        /// </summary>
        /// <returns>データテーブル</returns>
        public DataTable GetTable()
        {
            // This literal must stay equal to TableName; otherwise SetTable would reject the very
            // table this method builds.
            DataTable dt = new DataTable("Extract");

            // The columns have no explicit type, so the bool values are stored as text and turned
            // back into bools by Convert.ToBoolean.
            dt.Columns.Add("Shitei");
            dt.Columns.Add("FolderName");
            dt.Columns.Add("Open");

            DataRow dr = dt.NewRow();
            dr["Shitei"] = m_blnShitei;
            dr["FolderName"] = m_strFolderName;
            dr["Open"] = m_blnOpen;
            dt.Rows.Add(dr);

            return dt;
        }

        /// <summary>
        /// データテーブルから設定値を読み込みます
        /// </summary>
        /// <param name="p_dt">データテープル</param>
        public void SetTable(DataTable p_dt)
        {
            // A table with another name leaves every field unchanged.
            if (p_dt.TableName.Equals(TableName) == false)
            {
                return;
            }

            //解凍先指定
            if (p_dt.Columns.Contains("Shitei"))
            {
                // Only the first row is read; a table with this column but no rows makes Rows[0]
                // throw.
                m_blnShitei = Convert.ToBoolean(p_dt.Rows[0]["Shitei"]);
            }

            if (p_dt.Columns.Contains("FolderName"))
            {
                // Taken as text, with no check that the folder exists.
                m_strFolderName = p_dt.Rows[0]["FolderName"].ToString();
            }

            if (p_dt.Columns.Contains("Open"))
            {
                m_blnOpen = Convert.ToBoolean(p_dt.Rows[0]["Open"]);
            }
        }

        /// <summary>
        /// テーブル名を返します
        /// </summary>
        public string TableName
        {
            get { return "Extract"; }
        }
    }
    /// <summary>
    /// 圧縮プロセスのクラスです。
    /// </summary>
    public class Compress : ISettings
    {
        /// <summary>
        /// Form starts empty and, like FolderName, is copied as text in both directions.
        /// </summary>
        private string m_strForm = "";
        private bool m_blnShitei = false;
        private string m_strFolderName = "";
        private bool m_blnOpen = false;

        public Compress()
        {
        }

        /// <summary>
        /// 圧縮形式
        /// </summary>
        public string Form
        {
            get
            {
                return m_strForm;
            }
            set
            {
                m_strForm = value;
            }
        }

        /// <summary>
        /// 保存先の指定を行います。
        /// </summary>
        public bool Shitei
        {
            get
            {
                return m_blnShitei;
            }
            set
            {
                m_blnShitei = value;
            }
        }

        /// <summary>
        /// 保存先の選択
        /// </summary>
        public string FolderName
        {
            get
            {
                return m_strFolderName;
            }
            set
            {
                m_strFolderName = value;
            }
        }

        /// <summary>
        /// 圧縮した後に、エクスプローラーで開きます。
        /// </summary>
        public bool Open
        {
            get
            {
                return m_blnOpen;
            }
            set
            {
                m_blnOpen = value;
            }
        }

        /// <summary>
        /// データテーブルを取得します
        /// </summary>
        /// <returns>データテーブル</returns>
        public DataTable GetTable()
        {
            // Same rule as in Extract: this literal has to match TableName for the saved table to
            // load again.
            DataTable dt = new DataTable("Compress");

            dt.Columns.Add("Form");
            dt.Columns.Add("Shitei");
            dt.Columns.Add("FolderName");
            dt.Columns.Add("Open");

            DataRow dr = dt.NewRow();
            dr["Form"] = m_strForm;
            dr["Shitei"] = m_blnShitei;
            dr["FolderName"] = m_strFolderName;
            dr["Open"] = m_blnOpen;
            dt.Rows.Add(dr);

            return dt;
        }

        /// <summary>
        /// データテーブルから設定値を読み込みます
        /// </summary>
        /// <param name="p_dt">データテープル</param>
        public void SetTable(DataTable p_dt)
        {
            // A mismatched table name returns before any field is touched.
            if (p_dt.TableName.Equals(TableName) == false)
            {
                return;
            }

            //圧縮形式
            if (p_dt.Columns.Contains("Form"))
            {
                m_strForm = p_dt.Rows[0]["Form"].ToString();
            }

            //保存先指定
            if (p_dt.Columns.Contains("Shitei"))
            {
                // Text such as "True" is parsed here; text that is not a Boolean makes
                // Convert.ToBoolean throw a FormatException.
                m_blnShitei = Convert.ToBoolean(p_dt.Rows[0]["Shitei"]);
            }
            if (p_dt.Columns.Contains("FolderName"))
            {
                m_strFolderName = p_dt.Rows[0]["FolderName"].ToString();
            }

            // A missing column leaves its field at its current value, so a table without Open
            // keeps false on a newly constructed object.
            if (p_dt.Columns.Contains("Open"))
            {
                m_blnOpen = Convert.ToBoolean(p_dt.Rows[0]["Open"]);
            }
        }

        /// <summary>
        /// テーブル名を返します
        /// </summary>
        public string TableName
        {
            get { return "Compress"; }
        }
    }
}
