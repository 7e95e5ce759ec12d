// Stand-in for the SQL Server provider: no SQL Server runs here, so UseSqlServer hands the
// connection string to SQLite (Microsoft.EntityFrameworkCore.Sqlite).
namespace Microsoft.EntityFrameworkCore
{
    public static class SqlServerStandIn
    {
        public static DbContextOptionsBuilder UseSqlServer(this DbContextOptionsBuilder optionsBuilder, string connectionString)
        {
            return optionsBuilder.UseSqlite(connectionString);
        }
    }
}
