/*
 * Checks the FSLib.Data.Sqlite helpers on a temporary database file. RunAsInsertMode returns the
 * new row id and leaves a closed connection closed, and Vacuum runs after a delete.
 */
using System.Data.SQLite;
using System.IO;
using FSLib.Data.Sqlite;
using Xunit;

namespace DuplicateMusicFinder2.Tests
{
    public class SqliteExtensionTests
    {
        [Fact]
        public void InsertModeReturnsNewRowIdAndVacuumRuns()
        {
            var path = Path.GetTempFileName();
            try
            {
                using (var conn = new SQLiteConnection("Data Source=" + path))
                {
                    conn.Open();
                    conn.CreateCommand("create table t(id integer primary key autoincrement, name text)").ExecuteNonQuery();
                    conn.Close();

                    Assert.Equal(1, conn.CreateCommandParam("insert into t(name) values(?)", "a").RunAsInsertMode());
                    // The quote is passed as a parameter value, not written into the SQL text.
                    Assert.Equal(2, conn.CreateCommandParam("insert into t(name) values(?)", "it's").RunAsInsertMode());
                    Assert.Equal(System.Data.ConnectionState.Closed, conn.State);

                    conn.Open();
                    conn.CreateCommand("delete from t").ExecuteNonQuery();
                    conn.Vacuum();
                    Assert.Equal(0L, (long)conn.CreateCommand("select count(*) from t").ExecuteScalar());
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
