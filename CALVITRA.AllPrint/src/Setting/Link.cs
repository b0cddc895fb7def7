using System;
using System.Collections;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Data;

namespace CALVITRA.AllPrint.Setting
{
    /// <summary>
    /// 印刷設定(その他Type)
    /// </summary>
    public class Link : ISettings
    {
        /// <summary>
        /// Both tables are keyed by lower-case extension without the leading dot, for example
        /// "pdf".
        /// </summary>
        private Hashtable m_htPrintCmd = new Hashtable();
        private Hashtable m_htEditCmd = new Hashtable();

        /// <summary>
        /// 指定の拡張子のオープン対象アプリケーションを返します
        /// </summary>
        /// <param name="p_strExten">拡張子</param>
        /// <returns></returns>
        public string GetPrintExe(string p_strExten)
        {
            // Lower-casing the key matches the lower-case keys written by GetTable, so "PDF" and
            // "pdf" find the same entry.
            string strKey = p_strExten.ToLower();
            if (m_htPrintCmd.ContainsKey(strKey) == false)
            {
                return "";
            }
            else
            {
                return GetExe(m_htPrintCmd[strKey].ToString());
            }
        }

        public string GetEditExe(string p_strExten)
        {
            string strKey = p_strExten.ToLower();
            if (m_htEditCmd.ContainsKey(strKey) == false)
            {
                return "";
            }
            else
            {
                return GetExe(m_htEditCmd[strKey].ToString());
            }
        }

        /// <summary>
        /// 印刷コマンドを取得します
        /// </summary>
        /// <param name="p_strFileName">ファイル名</param>
        /// <returns>印刷コマンド</returns>
        public string GetPrintOption(string p_strFileName)
        {
            // Extension without its dot: "a b.PDF" gives "pdf". A name with no extension gives ""
            // and so no command.
            string strKey = System.IO.Path.GetExtension(p_strFileName).TrimStart('.').ToLower();
            if (m_htPrintCmd.ContainsKey(strKey) == false)
            {
                return "";
            }
            else
            {
                return GetOption(m_htPrintCmd[strKey].ToString(), p_strFileName);
            }
        }

        /// <summary>
        /// 展開コマンドを取得します
        /// </summary>
        /// <param name="p_strFileName">ファイル名</param>
        /// <returns>展開コマンド</returns>
        public string GetEditOption(string p_strFileName)
        {
            string strKey = System.IO.Path.GetExtension(p_strFileName).TrimStart('.').ToLower();
            if (m_htEditCmd.ContainsKey(strKey) == false)
            {
                return "";
            }
            else
            {
                return GetOption(m_htEditCmd[strKey].ToString(), p_strFileName);
            }
        }

        /// <summary>
        /// コマンドからアプリケーションパスを取得する
        /// </summary>
        /// <param name="p_strCmd">コマンド</param>
        private string GetExe(string p_strCmd)
        {
            // A command is expected to start with a quoted program path, as in "\"C:\\x.exe\" /p
            // <filename>"; a path without quotes ends at the first space.
            if (p_strCmd.Trim().Length == 0)
            {
                return "";
            }

            // The search starts at index 2, past the opening quote; with the example above the
            // path is C:\x.exe.
            int iIndex = p_strCmd.StartsWith("\"") && p_strCmd.Length > 2 ? p_strCmd.IndexOf("\"", 2) : -1;
            if (iIndex < 0)
            {
                return p_strCmd.Split(' ')[0];
            }
            string strExe = p_strCmd.Substring(1, iIndex - 1);

            return strExe;
        }

        string GetOption(string p_strCmd, string p_strFileName)
        {
            string strOption = "";

            // Everything after the closing quote (after the first space when the path has no
            // quotes) is the option text, with <filename> and <printer> as placeholders.
            int iIndex = p_strCmd.StartsWith("\"") && p_strCmd.Length > 2 ? p_strCmd.IndexOf("\"", 2) : p_strCmd.IndexOf(" ");
            strOption = iIndex < 0 ? "" : p_strCmd.Substring(iIndex + 1).Trim();
            if (!strOption.Equals(""))
            {
                // Names containing a space are quoted so they stay one argument; a name starting
                // with a space is not, as the check is "> 0".
                if (p_strFileName.IndexOf(" ") > 0)
                {
                    p_strFileName = "\"" + p_strFileName + "\"";
                }
                strOption = strOption.Replace("<filename>", p_strFileName);
                // <printer> always becomes the current default printer, not any printer chosen
                // elsewhere.
                strOption = strOption.Replace("<printer>", CALVITRA.CLib.PrinterBase.GetDefaultPrinterName());
            }
            return strOption;
        }

        /// <summary>
        /// 起動プログラム
        /// </summary>
        public Hashtable PrintCmd
        {
            get { return m_htPrintCmd; }
            set { m_htPrintCmd = value; }
        }

        /// <summary>
        /// 展開コマンド
        /// </summary>
        public Hashtable EditCmd
        {
            get { return m_htEditCmd; }
            set { m_htEditCmd = value; }
        }

        public DataTable GetTable()
        {
            DataTable dt = new DataTable(TableName);

            DataColumn dcExten = new DataColumn("Exten");
            dt.Columns.Add(dcExten);
            dt.Columns.Add("PrintCmd");
            dt.Columns.Add("EditCmd");
            dt.PrimaryKey = new DataColumn[] { dcExten };

            // Rows follow the print-command keys only; an extension with only an edit command is
            // not saved.
            foreach (string strExten in m_htPrintCmd.Keys)
            {
                string strKey = strExten.ToLower();
                DataRow dr = dt.NewRow();
                dr[dcExten] = strKey;
                dr["PrintCmd"] = m_htPrintCmd[strExten];
                dr["EditCmd"] = m_htEditCmd[strExten];
                dt.Rows.Add(dr);
            }
            return dt;
        }

        public void SetTable(DataTable p_dt)
        {
            if (p_dt.TableName.Equals(TableName) == false)
            {
                return;
            }

            // Loading replaces both tables outright, so extensions absent from the file are
            // dropped.
            m_htPrintCmd = new Hashtable();
            m_htEditCmd = new Hashtable();
            foreach (DataRow dr in p_dt.Rows)
            {
                // Keys are lower-cased, as every lookup lower-cases its key.
                m_htPrintCmd[dr["Exten"].ToString().ToLower()] = dr["PrintCmd"];
                m_htEditCmd[dr["Exten"].ToString().ToLower()] = dr["EditCmd"];
            }
        }

        public string TableName
        {
            get { return "Link"; }
        }
    }
}
