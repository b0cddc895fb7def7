/*
 * Finds print plugins by loading every DLL in a folder and recording the DLL path and class name
 * of each public, concrete class that implements IPrintPlugin. CreateInstance later loads that DLL
 * again and builds an instance by reflection. Results are keyed by the DLL name without extension,
 * the key PrintCtl also uses for its plugin table.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace CALVITRA.AllPrint
{
	public class PrintPluginInfo
	{
		private string m_strPath;
		private string m_strClsName;

		private PrintPluginInfo(string path, string clsName)
		{
			m_strPath = path;
			m_strClsName = clsName;
		}

        public string Path
        {
            get
            {
                return m_strPath;
            }
        }

		/// <summary>
		/// プラグインクラスネーム
		/// </summary>
        public string ClassName
        {
			get
			{
	            return m_strClsName;
			}
        }

		/// <summary>
		/// 指定フォルダからプラグイン検索
		/// </summary>
		/// <param name="p_strFolder">検索フォルダ</param>
		/// <returns>検出プラグイン</returns>
		public static SortedList FindPlugins(string p_strFolder)
		{
            SortedList lstPlugins = new SortedList();
            string printerInterface = typeof(Print.Plugin.IPrintPlugin).FullName;

            // A missing folder is logged and yields an empty list rather than an exception.
            if (!Directory.Exists(p_strFolder))
            {
                CLib.Log.getInstance().Out(CLib.Log.LogInfo.ERROR, "FindPlugins()", "プラグインフォルダが見つかりません。");
                return lstPlugins;
            }

            //ファイル一覧
            string[] strFileNames = Directory.GetFiles(p_strFolder, "*.dll");

            //ファイル数分回してプラグインデータ生成
            Assembly asm;
            PrintPluginInfo pp;
            foreach (string strFileName in strFileNames)
            {
                try
                {
                    // A DLL that fails to load, or whose types cannot be listed, is skipped by the
                    // empty catch below, and the search continues with the next file.
                    asm = Assembly.LoadFrom(strFileName);
                    foreach (Type type in asm.GetTypes())
                    {
                        // Interfaces, abstract classes and non-public classes are excluded, so
                        // every recorded class can be created with Activator.
                        if (type.IsClass && type.IsPublic && !type.IsAbstract && type.GetInterface(printerInterface) != null)
                        {
                            pp = new PrintPluginInfo(strFileName, type.FullName);
                            // The key is the DLL name, so one DLL yields at most one entry. A
                            // second matching class makes SortedList.Add throw, the catch swallows
                            // it, the DLL's remaining types are skipped, and the first entry
                            // stays.
                            lstPlugins.Add(System.IO.Path.GetFileNameWithoutExtension(pp.Path), pp);
                        }
                    }
                }
                catch (Exception) { }
            }

            return lstPlugins;
		}

		public Print.Plugin.IPrintPlugin CreateInstance()
		{
			try
			{
                // Returns null on any load or creation failure, and also when the class does not
                // implement IPrintPlugin, because the as cast yields null; PrintCtl skips null
                // instances.
                Assembly asm = Assembly.LoadFrom(Path);
                Type type = asm.GetType(ClassName);
                Print.Plugin.IPrintPlugin pp = System.Activator.CreateInstance(type) as Print.Plugin.IPrintPlugin;
                return pp;
			}
			catch { return null; }
		}
	}
}
