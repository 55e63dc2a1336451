using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;

namespace WebApiElnevel.Tests
{
    /// <summary>
    /// Builds and starts the SQL Server stand-in on the port of the tests' connection string, with
    /// schema.sql and the tests' data script, and ends it afterwards.
    /// </summary>
    public class SqlServerFixture : IDisposable
    {
        private readonly Process _server;

        public SqlServerFixture()
        {
            var root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
            var port = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString).DataSource.Split(',')[1];
            Start(root, "build stubs/SqlServer").StandardOutput.ReadToEnd();
            _server = Start(root, "stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll " + port
                + " WebApiElnevel.Persistance/Database/schema.sql tests/data.sql");
            // The stand-in writes its first line once the scripts have run and it listens.
            _server.StandardOutput.ReadLine();
        }

        private static Process Start(string root, string arguments)
        {
            var start = new ProcessStartInfo("dotnet", arguments);
            start.WorkingDirectory = root;
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            return Process.Start(start);
        }

        public void Dispose()
        {
            _server.Kill();
        }
    }
}
