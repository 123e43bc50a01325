// Stands in for the ministry's SQL Server "SIDNEA" that the app calls with System.Data.SqlClient: listens on
// 127.0.0.1, speaks TDS (Tds.cs) and runs each stored procedure as the script procedures/<name>.sql on a SQLite file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace RenvoBex.Stubs.SqlServer
{
    public sealed class SidneaServer : IDisposable
    {
        /// <summary>
        /// Port 0 on loopback lets the system pick a free port, which the constructor reads back
        /// into Port, whereas SQL Server listens on a configured port, 1433 by default.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly object gate = new object();

        public int Port { get; }
        public string DatabasePath { get; }
        public string ConnectionString =>
            $"Data Source=127.0.0.1,{Port};Initial Catalog=SIDNEA;User ID=sidnea;Password=sidnea;Encrypt=False;Pooling=False";

        SidneaServer(string path)
        {
            DatabasePath = path;
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "SIDNEA" }.Start();
        }

        /// <summary>Creates the SQLite file from sidnea.sql if it doesn't exist, then serves on a free loopback port.</summary>
        public static SidneaServer Start(string databasePath)
        {
            var path = Path.GetFullPath(databasePath);
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                try
                {
                    using var c = Open(path);
                    using var cmd = c.CreateCommand();
                    cmd.CommandText = Script("sidnea.sql");
                    cmd.ExecuteNonQuery();
                }
                catch { File.Delete(path); throw; }
            }
            return new SidneaServer(path);
        }

        public void Dispose()
        {
            listener.Stop();
            lock (clients) foreach (var c in clients.ToArray()) c.Close();
        }

        static SqliteConnection Open(string path)
        {
            var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            c.Open();
            return c;
        }

        static string Script(string name)
        {
            var asm = typeof(SidneaServer).Assembly;
            name = asm.GetManifestResourceNames().FirstOrDefault(n => n.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (name == null) return null;
            using var r = new StreamReader(asm.GetManifestResourceStream(name));
            return r.ReadToEnd();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    var c = listener.AcceptTcpClient();
                    lock (clients) clients.Add(c);
                    new Thread(() => { try { new Tds(c.GetStream(), Run).Serve(); } catch { } finally { lock (clients) clients.Remove(c); c.Close(); } })
                    { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        /// <summary>Runs procedures/&lt;proc&gt;.sql with the parameters bound by name, in one transaction; returns each
        /// SELECT's rows (column name, declared type, values) and the rows the other statements changed.</summary>
        internal List<Tds.ResultSet> Run(string proc, Dictionary<string, object> args, out int changed)
        {
            proc = proc.Split('.').Last().Trim('[', ']');
            var sql = Script("procedures/" + proc + ".sql")
                ?? throw new Tds.SqlError(2812, $"Could not find stored procedure '{proc}'.");
            var sets = new List<Tds.ResultSet>();
            // Calls from every connection run one at a time under gate, each in its own SQLite
            // transaction that commits only if the whole script succeeds; SQL Server runs sessions
            // concurrently.
            lock (gate)
            {
                using var c = Open(DatabasePath);
                using var tx = c.BeginTransaction();
                using var cmd = c.CreateCommand();
                cmd.Transaction = tx;
                cmd.CommandText = sql;
                foreach (var a in args)
                    cmd.Parameters.AddWithValue(a.Key.StartsWith("@") ? a.Key : "@" + a.Key,
                        a.Value switch { null => DBNull.Value, decimal m => (double)m, _ => a.Value });
                using (var rd = cmd.ExecuteReader())
                {
                    do
                    {
                        if (rd.FieldCount == 0) continue;
                        var set = new Tds.ResultSet { Names = new string[rd.FieldCount], Types = new string[rd.FieldCount] };
                        for (int i = 0; i < rd.FieldCount; i++) set.Names[i] = rd.GetName(i);
                        bool first = true;
                        while (true)
                        {
                            bool more = rd.Read();
                            if (first)
                                for (int i = 0; i < rd.FieldCount; i++)
                                    try { set.Types[i] = rd.GetDataTypeName(i); } catch { set.Types[i] = ""; }
                            first = false;
                            if (!more) break;
                            var row = new object[rd.FieldCount];
                            rd.GetValues(row);
                            set.Rows.Add(row);
                        }
                        sets.Add(set);
                    } while (rd.NextResult());
                    changed = rd.RecordsAffected;
                }
                tx.Commit();
            }
            return sets;
        }
    }
}
