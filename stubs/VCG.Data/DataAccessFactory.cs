// Stand-in for VCG.Data, an outside data-access library that no package registry serves.
// It holds only the members that the converter window calls, and opens the test file
// through the Jet 4.0 OLE DB provider, which runs on Windows only.
using System.Data;
using System.Data.OleDb;

namespace VCG.Data
{
	public static class DataAccessFactory
	{
		public static IDbConnection CreateConnection(string databaseFile)
		{
			var builder = new OleDbConnectionStringBuilder();
			builder.Provider = "Microsoft.Jet.OLEDB.4.0";
			builder.DataSource = databaseFile;
			return new OleDbConnection(builder.ConnectionString);
		}

		public static IDbCommand CreateCommand()
		{
			return new OleDbCommand();
		}

		public static IDbDataAdapter CreateDataAdapter()
		{
			return new OleDbDataAdapter();
		}
	}
}
