/*
 * Stores the plugin folder and saves and restores the priority list held by the shared
 * PrintPluginMng instance, using a one-row table named "Plugin". The first column holds the folder
 * in relative form. Each further column is named after a plugin and holds its position and a
 * Boolean, joined by a semicolon.
 */
using System;
using System.Data;
using CALVITRA.CLib;

namespace CALVITRA.AllPrint.Setting
{
    public class Plugin : ISettings
    {
        /// <summary>
        /// Defaults to the application folder, kept in relative form; the Folder getter expands it
        /// to an absolute path.
        /// </summary>
        private string m_strFolder = Lib.GetRelativePath(Lib.GetAppPath());
        private PrintPluginMng m_ppm;

        public Plugin()
        {
            // Every Plugin instance refers to the same manager, so SetTable on any of them
            // replaces the shared list.
            m_ppm = PrintPluginMng.getInstance();
        }

        /// <summary>
        /// プラグインフォルダ
        /// </summary>
        public string Folder
        {
            get { return CALVITRA.CLib.Lib.GetAbsolutePath(m_strFolder); }
            set { m_strFolder = CALVITRA.CLib.Lib.GetRelativePath(value); }
        }

        #region ISettings メンバ

        /// <summary>
        /// データテーブルを取得します
        /// </summary>
        /// <returns>データテーブル</returns>
        public DataTable GetTable()
        {
            DataTable dt = new DataTable(TableName);

            dt.Columns.Add("Folder", typeof(string));
            for (int i = 0; i < m_ppm.Count; i++)
            {
                dt.Columns.Add(m_ppm[i], typeof(string));
            }

            DataRow dr = dt.NewRow();
            dr["Folder"] = m_strFolder;
            for (int i = 0; i < m_ppm.Count; i++)
            {
                // For example, the plugin at index 2 is written as "2;" followed by the manager's
                // value for that name.
                dr[m_ppm[i]] = i.ToString() + ";" + m_ppm[m_ppm[i]].ToString();
            }
            dt.Rows.Add(dr);

            return dt;
        }

        /// <summary>
        /// データテーブルからエンジンの優先度を読み込みます
        /// </summary>
        /// <param name="p_dt">データテーブル</param>
        /// <remarks>2010.11.02　追加</remarks>
        public void SetTable(DataTable p_dt)
        {
            if (p_dt.TableName.Equals(TableName) == false)
            {
                return;
            }

            if (p_dt.Columns.Contains("Folder"))
            {
                m_strFolder = p_dt.Rows[0]["Folder"].ToString();
                // If the folder no longer exists, it falls back to the application folder.
                if (!System.IO.Directory.Exists(CALVITRA.CLib.Lib.GetAbsolutePath(m_strFolder)))
                {
                    m_strFolder = CALVITRA.CLib.Lib.GetRelativePath(CALVITRA.CLib.Lib.GetAppPath());
                }
            }

            // The shared list is emptied only when a "Plugin" table is supplied.
            m_ppm.Clear();

            // Column 0 is Folder, so plugin columns start at index 1. A cell "2;True" adds that
            // name with 2 and true; a cell without a semicolon makes strSplit[1] throw.
            for (int i = 1; i < p_dt.Columns.Count; i++)
            {
                string strValue = p_dt.Rows[0][p_dt.Columns[i]].ToString();
                string[] strSplit = strValue.Split(';');

                m_ppm.Add(p_dt.Columns[i].ColumnName, Convert.ToInt32(strSplit[0]), Convert.ToBoolean(strSplit[1]));

            }
        }

        /// <summary>
        /// テーブル名を返します
        /// </summary>
        public string TableName
        {
            get { return "Plugin"; }
        }

        #endregion
    }
}
