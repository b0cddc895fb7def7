/*
 * Holds the options for start-up window size and position and for saving the file check list, with
 * defaults set in the constructor. GetTable writes them into a one-row DataTable named StartUpEnd,
 * with the enums as integers. SetTable reads such a table back, so the pair round-trips these
 * settings through anything that stores ISettings tables.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace CALVITRA.AllPrint.Setting
{
	public class StartUpEnd : ISettings
	{
        #region private定数
		/// <summary>起動サイズタイプ </summary>
        public enum Size
        {
            /// <summary>
            /// Saved by integer value (None 0, Fixed 1, Same 2), so reordering members changes how
            /// saved settings are read back.
            /// </summary>
            None,
            Fixed,
            Same
        }
		/// <summary>起動位置タイプ </summary>
        public enum Location
        {
            /// <summary>
            /// Also saved as an integer (None 0, Center 1, LeftTop 2); the order of members matters
            /// for the same reason as Size.
            /// </summary>
            None,
            Center,
            LeftTop
        }
		#endregion

        #region private変数

        private StartUpEnd.Size m_Size;			//起動サイズ
		private StartUpEnd.Location m_Location;	//起動位置
        private int m_iWidth;					//起動サイズ幅
        private int m_iHeight;					//起動サイズ高さ
        private bool m_blnListSave;				//ファイルチェックリストを保存
        private bool m_blnListSaveConfirm;		//リスト保存時に確認する
        private bool m_blnNullListSave;			//空のリストでもOuputFileに指定した名前で出力
        private bool m_blnSaveSame;				//同じリスト保存時に確認しない
        #endregion

        public StartUpEnd()
		{
            m_Size = StartUpEnd.Size.None;		//起動サイズ
			m_Location = StartUpEnd.Location.None;	//起動位置
            // Width and height stay 0 until set or loaded.
            m_iWidth = 0;					//起動サイズ幅
            m_iHeight = 0;					//起動サイズ高さ
            m_blnListSave = true;			//ファイルチェックリストを保存
            m_blnListSaveConfirm = true;	//リスト保存時に確認する
            m_blnNullListSave = false;		//空のリストでもOuputFileに指定した名前で出力
            m_blnSaveSame = false;			//同じリスト保存時に確認しない
		}

        /// <summary>起動サイズタイプ</summary>
        public StartUpEnd.Size StartUpSize
        {
            get
            {
                return m_Size;
            }
            set
            {
                m_Size = value;
            }
        }
        /// <summary>起動サイズ幅</summary>
        public int Width
        {
            get
            {
                return m_iWidth;
            }
            set
            {
                m_iWidth = value;
            }
        }
        /// <summary>起動サイズ高さ</summary>
        public int Height
        {
            get
            {
                return m_iHeight;
            }
            set
            {
                m_iHeight = value;
            }
        }
        /// <summary>起動位置タイプ</summary>
        public StartUpEnd.Location StartUpLocation
        {
            get
            {
                return m_Location;
            }
            set
            {
                m_Location = value;
            }
        }
        /// <summary>ファイルチェックリストを保存</summary>
        public bool ListSave
        {
            get
            {
                return m_blnListSave;
            }
            set
            {
                m_blnListSave = value;
            }
        }
        /// <summary>リスト保存時に確認する</summary>
        public bool ListSaveConfirm
        {
            get
            {
                return m_blnListSaveConfirm;
            }
            set
            {
                m_blnListSaveConfirm = value;
            }
        }
        /// <summary>空のリストでもOuputFileに指定した名前で出力</summary>
        public bool NullListSave
        {
            get
            {
                return m_blnNullListSave;
            }
            set
            {
                m_blnNullListSave = value;
            }
        }
        /// <summary>同じリスト保存時に確認しない</summary>
        public bool SaveSame
        {
            get
            {
                return m_blnSaveSame;
            }
            set
            {
                m_blnSaveSame = value;
            }
        }

        #region Public Method
        public DataTable GetTable()
        {
            DataTable dt = new DataTable("StartUpEnd");
            // Columns added without a type hold strings, so every value is stored as text, for
            // example "True" or "2". SetTable converts that text back.
            dt.Columns.Add("Size");
            dt.Columns.Add("Width");
            dt.Columns.Add("Height");
            dt.Columns.Add("Location");
            dt.Columns.Add("ListSave");
            dt.Columns.Add("ListSaveConfirm");
            dt.Columns.Add("NullListSave");
            dt.Columns.Add("SaveSame");

            DataRow dr = dt.NewRow();
            // The enums are converted to int first, so the stored text is a number such as "1" for
            // Fixed rather than the member name, which is what Convert.ToInt32 in SetTable
            // expects.
            dr["Size"] = Convert.ToInt32(m_Size); dr["Width"] = m_iWidth; dr["Height"] = m_iHeight;
            dr["Location"] = Convert.ToInt32(m_Location);
            dr["ListSave"] = m_blnListSave;
            dr["ListSaveConfirm"] = m_blnListSaveConfirm;
            dr["NullListSave"] = m_blnNullListSave;
            dr["SaveSame"] = m_blnSaveSame;

            dt.Rows.Add(dr);
            return dt;
        }

        public void SetTable(DataTable p_dt)
        {
            // A table with any other name is ignored, and every setting keeps its current value.
            if (!p_dt.TableName.Equals("StartUpEnd")) return;

            // Each column is read only if present, so a missing column leaves that setting
            // unchanged. Only the first row is read, and a table with no rows throws at the first
            // column that is present. The enum cast does no range check, so a stored 7 gives an
            // undefined Size value.
            if (p_dt.Columns.Contains("Size")) m_Size = (Size)Convert.ToInt32(p_dt.Rows[0]["Size"]);
            if (p_dt.Columns.Contains("Width")) m_iWidth = Convert.ToInt32(p_dt.Rows[0]["Width"]);
            if (p_dt.Columns.Contains("Height")) m_iHeight = Convert.ToInt32(p_dt.Rows[0]["Height"]);
            if (p_dt.Columns.Contains("Location")) m_Location = (Location)Convert.ToInt32(p_dt.Rows[0]["Location"]);
            if (p_dt.Columns.Contains("ListSave")) m_blnListSave = Convert.ToBoolean(p_dt.Rows[0]["ListSave"]);
            if (p_dt.Columns.Contains("ListSaveConfirm")) m_blnListSaveConfirm = Convert.ToBoolean(p_dt.Rows[0]["ListSaveConfirm"]);
            if (p_dt.Columns.Contains("NullListSave")) m_blnNullListSave = Convert.ToBoolean(p_dt.Rows[0]["NullListSave"]);
            if (p_dt.Columns.Contains("SaveSame")) m_blnSaveSame = Convert.ToBoolean(p_dt.Rows[0]["SaveSame"]);
        }

        /// <summary>
        /// Matches the name used in GetTable and the check in SetTable, so all three must change
        /// together.
        /// </summary>
        public string TableName
        {
            get
            {
                return "StartUpEnd";
            }
        }
        #endregion

    }
}
