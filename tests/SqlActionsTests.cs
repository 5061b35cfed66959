using System;
using System.Diagnostics;
using SqlAuto;
using Xunit;

namespace Tests
{
    /// <summary>Starts stubs/sqlserver.py on a free loopback port for the SQL tests, and stops it after.</summary>
    public sealed class SqlServerStandIn : IDisposable
    {
        public const string Password = "Secret#1";
        readonly Process process;
        public readonly string Server;

        public SqlServerStandIn()
        {
            process = Process.Start(new ProcessStartInfo("python3", "sqlserver.py 0 " + Password)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            });
            // The stub's first output line is "listening on host:port". SqlClient wants
            // "host,port".
            Server = process.StandardOutput.ReadLine().Replace("listening on ", "").Replace(':', ',');
        }

        /// <summary>
        /// Killing the stub ends the server, so no shutdown request is needed.
        /// </summary>
        public void Dispose() => process.Kill();
    }

    public class SqlActionsTests : Workspace, IClassFixture<SqlServerStandIn>
    {
        readonly string server;

        public SqlActionsTests(SqlServerStandIn standIn) => server = standIn.Server;

        [Fact]
        public void AStatementWithoutRowsHandsTheGivenGridBack()
        {
            // A statement with no result rows returns the grid passed in, null here, and logs that
            // there were no rows.
            Assert.Null(SqlActions.RunASqlQuery("CREATE TABLE empty (a TEXT); INSERT INTO empty VALUES ('x')", server, "other", SqlServerStandIn.Password, null));
            Assert.Contains("Query returned does not have rows", Log);
        }

        [Fact]
        public void ASelectFillsTheGridRowByRowWithNullAsEmpty()
        {
            SqlActions.RunASqlQuery("CREATE TABLE items (name TEXT, price INTEGER)", server, "shop", SqlServerStandIn.Password, null);
            SqlActions.RunASqlQuery("INSERT INTO items VALUES ('pen', 2), ('cup', NULL)", server, "shop", SqlServerStandIn.Password, null);
            // The NULL price sorts after 2 under DESC, so "cup" is the second row. Its NULL
            // becomes "".
            string[,] grid = SqlActions.RunASqlQuery("SELECT name, price FROM items ORDER BY price DESC", server, "shop", SqlServerStandIn.Password, null);
            Assert.Equal(new[,] { { "pen", "2" }, { "cup", "" } }, grid);
            Assert.Contains("headername,price", Log);
            Assert.Contains("j = 1 i = 0 Value: cup", Log);
        }

        [Fact]
        public void AWrongPasswordGivesAnEmptyGridAndAnExceptionLine()
        {
            // A failed login gives a 0×0 grid rather than null, and the exception is logged. The
            // login user is 'sa'.
            Assert.Equal(new string[0, 0], SqlActions.RunASqlQuery("SELECT 1", server, "shop", "wrong", null));
            Assert.Contains("Exception System.Data.SqlClient.SqlException", Log);
            Assert.Contains("Login failed for user 'sa'.", Log);
        }
    }
}
