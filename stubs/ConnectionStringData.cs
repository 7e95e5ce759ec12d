// Stand-in for SharedKernel.Global.ConnectionStringData: builds a SQLite connection string for the
// SQL Server stand-in from the database name (no server is named: the database is a file here).
namespace SharedKernel.Global
{
    public static class ConnectionStringData
    {
        public static string GetConnectionString(string userName, string serverName, string databaseName)
        {
            return $"Data Source={databaseName}.db";
        }
    }
}
