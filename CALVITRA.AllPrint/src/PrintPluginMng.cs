/*
 * Keeps a single, lazily created registry of plugin names, each with an enabled flag. A Hashtable
 * maps name to flag, and an ArrayList holds the order in which PrintCtl tries plugins. Add inserts
 * into both, Remove and RemoveAt take from both, and Sort reorders the list by a fixed rank for
 * each known plugin name.
 */
using System;
using System.Collections;

namespace CALVITRA.AllPrint
{
	/// <summary>
	/// Plugin Safe Manager
	/// </summary>
	public class PrintPluginMng
	{
		#region private
		private static PrintPluginMng m_ppm;
		private ArrayList m_arrPlugin;
		private Hashtable m_htPlugin;
		#endregion private

		#region public 


		private PrintPluginMng()
		{
			m_htPlugin = new Hashtable();
			m_arrPlugin = new ArrayList();
		}

		public static PrintPluginMng getInstance()
		{
			// The instance is created on the first call and reused on every later call.
			if(m_ppm == null)
			{
                m_ppm = new  PrintPluginMng();
			}
			return m_ppm;
		}
		public void Clear()
		{
			m_htPlugin.Clear();
			m_arrPlugin.Clear();
		}
		
		public void Add(string p_strName)
		{
			try
			{
                // The shorter Add overloads all end in the four-argument one, defaulting to
                // enabled and index 0, so a name added this way goes to the front of the order.
                Add(p_strName, true);
			}
			catch(Exception e)
			{                
				throw e;
			}
		}

		public void Add(string p_strName,bool p_blnRun)
		{
			try
			{
                Add(p_strName,0,p_blnRun);		
			}
			catch(Exception e)
			{                
				throw e;
			}
		}

		public void Add(string p_strName,int p_iIndex)
		{
			try
			{
				Add(p_strName,p_iIndex,true);
			}
			catch(Exception e)
			{                
				throw e;
			}
		}

		public void Add(string p_strName,int p_iIndex,bool p_blnRun)
		{
			try
			{
				// The hashtable is written first, so a repeated name throws here before the list
				// changes.
				m_htPlugin.Add(p_strName,p_blnRun);
				m_arrPlugin.Insert(p_iIndex,p_strName);
			}
			catch(Exception e)
			{                
				throw e;
			}
		}

		public void Remove(string p_strName)
		{            
            m_htPlugin.Remove(p_strName);					
            m_arrPlugin.Remove(p_strName);
		}

		public void RemoveAt(int p_iIndex)
		{
            // The name is read from the list before removal, so both collections lose the same
            // entry; an index out of range throws from the first line.
            m_htPlugin.Remove(m_arrPlugin[p_iIndex]);
            m_arrPlugin.RemoveAt(p_iIndex);
		}

		public bool Contains(string p_strName)
		{
			return m_htPlugin.ContainsKey(p_strName);
		}

		public void Sort()
		{
			// Worked example: names Other, Word and an unknown name, in that order, get keys
			// 90000, 10001 and 99002, giving the order Word, Other, unknown. Names are compared
			// case-insensitively through ToUpper.
			SortedList list = new SortedList();
			// Each rank is multiplied by 1000 and the running count added, so plugins of the same
			// rank (unknown names, or a name twice) keep their order instead of sharing a key.

			foreach(string name in m_arrPlugin)
			{
				switch (name.ToUpper())
				{
					case "CALVITRA.PRINT.PLUGIN.PRINTCOMMAND":
						list.Add(0 * 1000 + list.Count, name);
						break;
					case "CALVITRA.PRINT.PLUGIN.PRINTWORD":
						list.Add(10 * 1000 + list.Count, name);
						break;
					case "CALVITRA.PRINT.PLUGIN.PRINTEXCEL":
						list.Add(11 * 1000 + list.Count, name);
						break;
					case "CALVITRA.PRINT.PLUGIN.PRINTPOWERPOINT":
						list.Add(12 * 1000 + list.Count, name);
						break;
					case "CALVITRA.PRINT.PLUGIN.PRINTVISIO":
						list.Add(13 * 1000 + list.Count, name);
						break;
					case "CALVITRA.PRINT.PLUGIN.PRINTACROBAT":
						list.Add(20 * 1000 + list.Count, name);
						break;
					case "CALVITRA.PRINT.PLUGIN.PRINTHTML":
						list.Add(21 * 1000 + list.Count, name);
						break;
					case "CALVITRA.PRINT.PLUGIN.PRINTOTHER":
						list.Add(90 * 1000 + list.Count, name);
						break;
					default :
						list.Add(99 * 1000 + list.Count, name);
						break;
				}
			}

			m_arrPlugin.Clear();
			foreach(string name in list.GetValueList())
			{
				m_arrPlugin.Add(name);
			}
		}

		public int Count
		{
			// The count comes from the hashtable. PrintCtl walks indexes 0 to Count-1 through the
			// int indexer, which relies on both collections holding the same names.
			get{return m_htPlugin.Count;}
		}


		/// <summary>
		/// プラグイン名称で有効無効を指定
		/// </summary>
		public bool this[string strName]
		{
			get
			{
                // An unknown name returns null from the hashtable, and Convert.ToBoolean turns
                // that into false, so unlisted plugins count as disabled.
                return System.Convert.ToBoolean(m_htPlugin[strName]);
			}
			set
			{
				// Setting an unknown name adds it at the front of the order with the given flag,
				// instead of throwing.
				if(m_htPlugin.ContainsKey(strName))
				{
					m_htPlugin[strName] = value;
				}
				else
				{
					Add(strName, value);
				}
			}
		}

		public string this[int iIndex]
		{
			get
			{
				// Throws for an index outside the list, as ArrayList does.
				return m_arrPlugin[iIndex].ToString();
			}
		}
		#endregion public 
	}
}
