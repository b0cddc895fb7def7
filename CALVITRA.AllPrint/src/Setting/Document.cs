/*
 * Holds the document-list options as plain fields and converts them to and from a one-row
 * DataTable named "Document". GetTable writes each field into a column of the same name, and
 * SetTable reads them back from row 0. SetTable takes only the columns that are present, so a
 * partial table leaves the other fields at their current values. The name returned by TableName is
 * compared both by SetTable's own guard and by the dispatch that picks which settings object
 * receives a loaded table.
 */
using System;
using System.Data;
using CALVITRA.CLib;

namespace CALVITRA.AllPrint.Setting
{
    /// <summary>
    /// 文書
    /// </summary>
    public class Document : ISettings
    {
        /// <summary>
        /// Defaults used when a loaded table has no column for a field: AddDocSelect,
        /// DuplicationDoc and Copies start true, and the other flags start false.
        /// </summary>
        private bool m_blnAddDocSelect = true;
        private bool m_blnDocOption = false;
        private bool m_blnDoubleClick = false;
        private bool m_blnWarringMsg = false;
        private bool m_blnDuplicationDoc = true;
        /// <summary>
        /// Empty by default; written and read back as text with no check on its contents.
        /// </summary>
        private string m_strExtenFilter = "";
        private bool m_blnCopies = true;
        private bool m_blnPrintConfirmDlg = false;
        private bool m_blnPrintConfirmMsg = false;
        /// <summary>
        /// Starts as "LIST" and, like ExtenFilter, is copied as text in both directions.
        /// </summary>
        private string m_strListFormat = "LIST";

        /// <summary>
        /// 文書に追加
        /// </summary>
        public bool AddDocSelect
        {
            get
            {
                return m_blnAddDocSelect;
            }
            set
            {
                m_blnAddDocSelect = value;
            }
        }

        /// <summary>
        /// オプション
        /// </summary>
        public bool DocOption
        {
            get
            {
                return m_blnDocOption;
            }
            set
            {
                m_blnDocOption = value;
            }
        }

        /// <summary>
        /// ダブルクリックで印刷
        /// </summary>
        public bool DoubleClick
        {
            get
            {
                return m_blnDoubleClick;
            }
            set
            {
                m_blnDoubleClick = value;
            }
        }

        /// <summary>
        /// 確認メッセージ
        /// </summary>
        public bool WarringMsg
        {
            get
            {
                return m_blnWarringMsg;
            }
            set
            {
                m_blnWarringMsg = value;
            }
        }

        /// <summary>
        /// 重複文書確認
        /// </summary>
        public bool DuplicationDoc
        {
            get
            {
                return m_blnDuplicationDoc;
            }
            set
            {
                m_blnDuplicationDoc = value;
            }
        }

        /// <summary>
        /// 拡張子フィルタ
        /// </summary>
        public string ExtenFilter
        {
            get
            {
                return m_strExtenFilter;
            }
            set
            {
                m_strExtenFilter = value;
            }
        }

        /// <summary>
        /// 混合・部単位・部数フィールドを使用
        /// </summary>
        public bool Copies
        {
            get
            {
                return m_blnCopies;
            }
            set
            {
                m_blnCopies = value;
            }
        }

        public string ListFormat
        {
            get
            {
                return m_strListFormat;
            }
            set
            {
                m_strListFormat = value;
            }
        }

        public bool PrintConfirmDlg
        {
            get
            {
                return m_blnPrintConfirmDlg;
            }
            set
            {
                m_blnPrintConfirmDlg = value;
            }
        }

        public bool PrintConfirmMsg
        {
            get
            {
                return m_blnPrintConfirmMsg;
            }
            set
            {
                m_blnPrintConfirmMsg = value;
            }
        }

        /// <summary>
        /// Builds a new table on every call, always with exactly one row. The columns are added
        /// without a type, so they are string columns and each bool is kept as its text, for
        /// example "True", which Convert.ToBoolean in SetTable parses back.
        /// </summary>
        public DataTable GetTable()
        {
            // Named after TableName so that SetTable accepts the table this method produced.
            DataTable dt = new DataTable(TableName);

            dt.Columns.Add("WarringMsg");
            dt.Columns.Add("ExtenFilter");
            dt.Columns.Add("DoubleClick");
            dt.Columns.Add("AddDocSelect");
            dt.Columns.Add("DuplicationDoc");
            dt.Columns.Add("Copies");
            dt.Columns.Add("PrintConfirmMsg");
            dt.Columns.Add("PrintConfirmDlg");
            dt.Columns.Add("DocOption");
            dt.Columns.Add("ListFormat");

            DataRow dr = dt.NewRow();
            dr["WarringMsg"] = m_blnWarringMsg;
            dr["ExtenFilter"] = m_strExtenFilter;
            dr["DoubleClick"] = m_blnDoubleClick;
            dr["AddDocSelect"] = m_blnAddDocSelect;
            dr["DuplicationDoc"] = m_blnDuplicationDoc;
            dr["Copies"] = m_blnCopies;
            dr["PrintConfirmMsg"] = m_blnPrintConfirmMsg;
            dr["PrintConfirmDlg"] = m_blnPrintConfirmDlg;
            dr["DocOption"] = m_blnDocOption;
            dr["ListFormat"] = m_strListFormat;
            dt.Rows.Add(dr);

            return dt;
        }

        /// <summary>
        /// Applies a table produced by GetTable or read from the settings file. Only the first row
        /// is read, so a table that has any of these columns must have at least one row, or Rows[0]
        /// throws.
        /// </summary>
        public void SetTable(DataTable p_dt)
        {
            // A table with any other name is ignored, and every field keeps its value.
            if (p_dt.TableName.Equals(TableName) == false)
            {
                return;
            }

            // Each column is optional: when it is absent, the field keeps its current value, which
            // for a newly constructed object is the default above.
            if (p_dt.Columns.Contains("WarringMsg"))
            {
                // Convert.ToBoolean accepts "True" or "False" in any letter case; other text
                // throws a FormatException.
                m_blnWarringMsg = Convert.ToBoolean(p_dt.Rows[0]["WarringMsg"]);
            }

            if (p_dt.Columns.Contains("ExtenFilter"))
            {
                m_strExtenFilter = p_dt.Rows[0]["ExtenFilter"].ToString();
            }

            if (p_dt.Columns.Contains("DoubleClick"))
            {
                m_blnDoubleClick = Convert.ToBoolean(p_dt.Rows[0]["DoubleClick"]);
            }

            if (p_dt.Columns.Contains("AddDocSelect"))
            {
                m_blnAddDocSelect = Convert.ToBoolean(p_dt.Rows[0]["AddDocSelect"]);
            }

            if (p_dt.Columns.Contains("DuplicationDoc"))
            {
                m_blnDuplicationDoc = Convert.ToBoolean(p_dt.Rows[0]["DuplicationDoc"]);
            }
            if (p_dt.Columns.Contains("Copies"))
            {
                m_blnCopies = Convert.ToBoolean(p_dt.Rows[0]["Copies"]);
            }

            if (p_dt.Columns.Contains("PrintConfirmMsg"))
            {
                m_blnPrintConfirmMsg = Convert.ToBoolean(p_dt.Rows[0]["PrintConfirmMsg"]);
            }

            if (p_dt.Columns.Contains("PrintConfirmDlg"))
            {
                m_blnPrintConfirmDlg = Convert.ToBoolean(p_dt.Rows[0]["PrintConfirmDlg"]);
            }

            if (p_dt.Columns.Contains("DocOption"))
            {
                m_blnDocOption = Convert.ToBoolean(p_dt.Rows[0]["DocOption"]);
            }
            if (p_dt.Columns.Contains("ListFormat"))
            {
                m_strListFormat = p_dt.Rows[0]["ListFormat"].ToString();
            }
        }

        /// <summary>
        /// Fixed name used by GetTable for the table it builds, by the guard in SetTable, and by
        /// the dispatch that routes a loaded table to this object.
        /// </summary>
        public string TableName
        {
            get { return "Document"; }
        }
    }
}
