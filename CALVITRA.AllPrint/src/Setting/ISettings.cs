/*
 * Contract exposing a table name plus getting and replacing a DataTable.
 */
using System.Data;

namespace CALVITRA.AllPrint.Setting
{
	public interface ISettings
	{
		string TableName { get; }

		DataTable GetTable();

		void SetTable(DataTable p_dt);
	}
}
