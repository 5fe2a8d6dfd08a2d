/*
 * Builds throwaway SQLite databases from the sample SQL scripts under the stubs folder, and reads
 * them back so tests can check what masking stored. Make runs a script into a new file inside its
 * own temporary folder. MakeOracle and StartSqlServer call Make and then overwrite the shared
 * MaskConfig connection fields, so they must run before anything connects. StartSqlServer also
 * launches SqlServerStub.exe under mono on a free local port and hands it the database folder.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DBMaskCommon;
using Mono.Data.Sqlite;

namespace DBMask.Tests
{
    /// <summary>
    /// テストの補助：stubs/ のサンプルから一時フォルダーにデータベースを作り、直接読む
    /// </summary>
    internal static class Db
    {
        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                // Climbs from the test base directory one parent at a time until it reaches a
                // folder that holds stubs. If no such folder exists, the climb runs out at the
                // root and ends in an exception.
                while (!Directory.Exists(Path.Combine(dir, "stubs")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                }
                return dir;
            }
        }

        /// <summary>argSample の SQL から argDir/argName.db を作ります。</summary>
        public static string Make(string argSample, string argName)
        {
            // A GUID without hyphens gives each call its own folder, so no two tests share a
            // database file.
            string dir = Path.Combine(Path.GetTempPath(), "dbmask-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, argName + ".db");
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + path + ";Version=3"))
            {
                conn.Open();
                new SqliteCommand(File.ReadAllText(Path.Combine(Root, argSample)), conn).ExecuteNonQuery();
            }
            return path;
        }

        /// <summary>Oracle のサンプルを作り、MaskConfig をその接続先にします。</summary>
        public static string MakeOracle()
        {
            string path = Make("stubs/OracleClient/sample.sql", "ORCL");
            // The TNS name set below equals the file's base name ORCL, and TNS_ADMIN points at the
            // folder that holds that file.
            Environment.SetEnvironmentVariable("TNS_ADMIN", Path.GetDirectoryName(path));
            MaskConfig.DBMS_Name = "Oracle";
            MaskConfig.OR_Tns = "ORCL";
            MaskConfig.OR_UserID = "SCOTT";
            MaskConfig.OR_Password = "tiger";
            return path;
        }

        /// <summary>
        /// SQL Server のサンプルを作って代わりのサーバーを空いたポートで起動し、MaskConfig をその接続先にします。
        /// </summary>
        public static Process StartSqlServer(out string argPath)
        {
            argPath = Make("stubs/SqlServer/sample.sql", "MASKDB");
            // Port 0 lets the OS pick a free loopback port. The listener is stopped at once so the
            // stub can bind that port itself.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ProcessStartInfo psi = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\" sa Mask#2026",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServerStub.exe"), port, Path.GetDirectoryName(argPath)));
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            Process server = Process.Start(psi);
            // Waits for the stub's first line of output before MaskConfig is set and the caller
            // connects.
            server.StandardOutput.ReadLine();
            MaskConfig.DBMS_Name = "SQL Server";
            // The "host,port" form gives the SQL Server client the explicit port.
            MaskConfig.SS_Server = "127.0.0.1," + port;
            MaskConfig.SS_Database = "MASKDB";
            MaskConfig.SS_UserID = "sa";
            MaskConfig.SS_Password = "Mask#2026";
            return server;
        }

        public static DataTable Query(string argPath, string argSql)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + argPath + ";Version=3"))
            {
                DataTable dt = new DataTable();
                // Fill opens and closes the connection itself. Statements that are not queries,
                // such as CREATE or INSERT, also run here and leave the table empty.
                new SqliteDataAdapter(argSql, conn).Fill(dt);
                return dt;
            }
        }
    }
}
