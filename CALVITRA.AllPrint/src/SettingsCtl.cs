/*
 * Keeps one process-wide set of settings objects and moves them between memory and an XML file.
 * LoadSettings replaces each object with a new default one and reads the file into a DataSet. It
 * hands each table to the object whose TableName matches, then pushes the log options into the
 * shared Log instance and reconciles the plugin priority list with the plugins found on disk.
 * SaveSettings gathers one table from each object into a DataSet and writes it to the same file.
 * Callers reach the single instance through getInstance.
 */
using System;
using System.Data;
using CALVITRA.CLib;
using CALVITRA.AllPrint.Setting;

namespace CALVITRA.AllPrint
{
    public class SettingsCtl
    {
        //------------------------------メンバ変数群-------------------------------
        private static SettingsCtl g_settings = new SettingsCtl();
        private Setting.StartUpEnd m_StartUE = new Setting.StartUpEnd();
        private Setting.Document m_Doc = new Setting.Document();
        private Setting.Other m_Other = new Setting.Other();
        private Setting.Link m_Link = new Setting.Link();
        private Setting.Extract m_Extract = new Setting.Extract();
        private Setting.Compress m_Compress = new Setting.Compress();
        private Setting.Plugin m_Plugin = new Setting.Plugin();
        private Setting.LogSetting m_Log = new Setting.LogSetting();
        /// <summary>
        /// Path of the settings file, taken from ComObj when the singleton is built; the FileName
        /// property can change it before a load or save.
        /// </summary>
        private string m_strFileName = ComObj.getInstance().m_XmlFile;

        //--------------------------データテーブル操作_メソッド群------------------------
        private SettingsCtl()
        {
        }

        ~SettingsCtl()
        {
            m_StartUE = null;
            m_Doc = null;
            m_Other = null;
            m_Link = null;
            m_Extract = null;
            m_Compress = null;
            m_Plugin = null;
            m_Log = null;
        }

        #region ■アクセサライン■
        public Setting.StartUpEnd StartUpEnd
        {
            get { return m_StartUE; }
            set { m_StartUE = value; }
        }

        public Setting.Document Document
        {
            get { return m_Doc; }
            set { m_Doc = value; }
        }

        public Setting.Other Other
        {
            get { return m_Other; }
            set { m_Other = value; }
        }

        public Setting.Link Link
        {
            get { return m_Link; }
            set { m_Link = value; }
        }

        public Setting.Extract Extract
        {
            get { return m_Extract; }
            set { m_Extract = value; }
        }
        public Setting.Compress Compress
        {
            get { return m_Compress; }
            set { m_Compress = value; }
        }
        public Setting.Plugin Plugin
        {
            get { return m_Plugin; }
            set { m_Plugin = value; }
        }
        public Setting.LogSetting LogSetup
        {
            get { return m_Log; }
            set { m_Log = value; }
        }
        public string FileName
        {
            get { return (m_strFileName); }
            set { m_strFileName = value; }
        }
        #endregion■アクセサライン■

        /// <summary>
        /// Returns the instance created when the type is first used; the constructor is private, so
        /// no other instance can be made.
        /// </summary>
        public static SettingsCtl getInstance()
        {
            return g_settings;
        }

        /// <summary>
        /// 設定情報をロードします
        /// </summary>
        public void LoadSettings()
        {
            // New objects come first, so any table or column absent from the file falls back to
            // its default instead of keeping a value from an earlier load. This does not hold for
            // the plugin list, because a new Plugin still uses the shared manager, which only a
            // Plugin table clears.
            m_StartUE = new Setting.StartUpEnd();
            m_Doc = new Setting.Document();
            m_Other = new Setting.Other();
            m_Link = new Setting.Link();
            m_Extract = new Setting.Extract();
            m_Compress = new Setting.Compress();
            m_Plugin = new Setting.Plugin();
            m_Log = new Setting.LogSetting();

            // Without a file, every setting stays at its default, and the log and plugin steps
            // below still run.
            if (System.IO.File.Exists(m_strFileName))
            {
                using (DataSet ds = new DataSet())
                {
                    ds.ReadXml(m_strFileName);
                    // Each table goes to at most one object, chosen by name; tables with unknown
                    // names are skipped.
                    foreach (DataTable dt in ds.Tables)
                    {
                        if (dt.TableName.Equals(m_StartUE.TableName))
                        {
                            m_StartUE.SetTable(dt);
                        }
                        else if (dt.TableName.Equals(m_Doc.TableName))
                        {
                            m_Doc.SetTable(dt);
                        }
                        else if (dt.TableName.Equals(m_Other.TableName))
                        {
                            m_Other.SetTable(dt);
                        }
                        else if (dt.TableName.Equals(m_Link.TableName))
                        {
                            m_Link.SetTable(dt);
                        }
                        else if (dt.TableName.Equals(m_Extract.TableName))
                        {
                            m_Extract.SetTable(dt);
                        }
                        else if (dt.TableName.Equals(m_Compress.TableName))
                        {
                            m_Compress.SetTable(dt);
                        }
                        else if (dt.TableName.Equals(m_Plugin.TableName))
                        {
                            m_Plugin.SetTable(dt);
                        }
                        else if (dt.TableName.Equals(m_Log.TableName))
                        {
                            m_Log.SetTable(dt);
                        }
                    }
                }
            }

            // These run after the file is applied, so they see the loaded values, including the
            // plugin folder.
            this.LogSetting();
            this.CheckPlugin();
        }

        /// <summary>
        /// 設定情報をファイルに保存します
        /// </summary>
        public void SaveSettings()
        {
            // The DataSet name becomes the XML root element; each object's TableName must be
            // distinct, because a DataSet rejects two tables with the same name.
            using (DataSet ds = new DataSet("AllPrint"))
            {
                ds.Tables.Add(m_StartUE.GetTable());
                ds.Tables.Add(m_Doc.GetTable());
                ds.Tables.Add(m_Other.GetTable());
                ds.Tables.Add(m_Link.GetTable());
                ds.Tables.Add(m_Extract.GetTable());
                ds.Tables.Add(m_Compress.GetTable());
                ds.Tables.Add(m_Plugin.GetTable());
                ds.Tables.Add(m_Log.GetTable());

                // WriteXml overwrites any existing file at this path.
                ds.WriteXml(m_strFileName);
                ds.AcceptChanges();
            }
        }

        /// <summary>
        /// Brings the priority list into line with the plugins found in the configured folder, and
        /// stores the found set in ComObj. For example, a list [A, B] with B and C found becomes
        /// [A, B, C] after the first loop and [B, C] after the second, and is then sorted.
        /// </summary>
        private void CheckPlugin()
        {
            ComObj.getInstance().m_Plugins = PrintPluginInfo.FindPlugins(Plugin.Folder);

            PrintPluginMng ppm = PrintPluginMng.getInstance();

            //見つかったプラグインのうち、優先順位リストに無いものを追加する
            for (int i = ComObj.getInstance().m_Plugins.Count - 1; i >= 0; i--)
            {
                if (ppm.Contains(ComObj.getInstance().m_Plugins.GetKey(i).ToString()) == false)
                {
                    ppm.Add(ComObj.getInstance().m_Plugins.GetKey(i).ToString());
                }
            }

            //Pluginsに存在しないものを、プラグインの優先順位リストから削除する
            for (int i = ppm.Count - 1; i >= 0; i--)
            {
                // Walks from the end so that RemoveAt does not shift entries still to be visited.
                if (ComObj.getInstance().m_Plugins.ContainsKey(ppm[i]) == false)
                {
                    ppm.RemoveAt(i);
                }
            }
            ppm.Sort();
        }

        /// <summary>
        /// Copies the logging options into the shared Log object, rebuilding Output from zero so
        /// that flags from a previous call do not remain.
        /// </summary>
        private void LogSetting()
        {
            CALVITRA.CLib.Log log = CALVITRA.CLib.Log.getInstance();

            log.Output = 0;
            log.FileName = m_Log.FileName;
            // Converts kilobytes to bytes: 64 becomes 65536.
            log.LogSize = m_Log.LogSize * 1024;
            log.Backup = m_Log.Backup;

            // For example, PrintLog on with ErrorLog and DebugLog off leaves Output holding INFO
            // only.
            if (m_Log.PrintLog == true)
            {
                log.Output |= CALVITRA.CLib.Log.INFO;
            }
            if (m_Log.ErrorLog == true)
            {
                log.Output |= CALVITRA.CLib.Log.ERROR;
                log.Output |= CALVITRA.CLib.Log.WARING;
            }
            // Debug enables the error bits too, so Output holds ERROR, WARING and DEBUG.
            if (m_Log.DebugLog == true)
            {
                log.Output |= CALVITRA.CLib.Log.ERROR;
                log.Output |= CALVITRA.CLib.Log.WARING;
                log.Output |= CALVITRA.CLib.Log.DEBUG;
            }
        }
    }
}
