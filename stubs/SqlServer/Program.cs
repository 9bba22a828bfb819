// Stand-in for SQL Server: a small replacement that speaks TDS and keeps data in SQLite.
// This file: settings, schema loading on a new database file, the TCP listener and the
// SQL Browser answer (UDP 1434) for the named instance MULTIMARKER2010.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SqlServerStandIn {
    public static class Program {
        public const string InstanceName = "MULTIMARKER2010";
        public static int Port = 14330;
        public static string DbPath = "multimarker.db";
        public static string SchemaDir = null;
        public static bool Verbose;

        public static int Main(string[] args) {
            Port = int.TryParse(Environment.GetEnvironmentVariable("MM_SQL_PORT"), out var p) ? p : Port;
            DbPath = Environment.GetEnvironmentVariable("MM_SQL_DB") ?? DbPath;
            SchemaDir = Environment.GetEnvironmentVariable("MM_SQL_SCHEMA") ?? SchemaDir;
            Verbose = Environment.GetEnvironmentVariable("MM_SQL_VERBOSE") == "1";
            for (int i = 0; i < args.Length; i++) {
                string a = args[i], v = i + 1 < args.Length ? args[i + 1] : null;
                switch (a) {
                    case "--port": Port = int.Parse(v); i++; break;
                    case "--db": DbPath = v; i++; break;
                    case "--schema": SchemaDir = v; i++; break;
                    case "--verbose": Verbose = true; break;
                    default:
                        Console.Error.WriteLine("usage: SqlServer [--port N] [--db FILE] [--schema DIR] [--verbose]");
                        return 2;
                }
            }
            DbPath = Path.GetFullPath(DbPath);
            SQLitePCL.Batteries_V2.Init();
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            using (var session = new SqlSession("sa")) {
                session.Connection.Open();
                session.Exec("PRAGMA journal_mode=WAL");
                // A new (or still empty) database file gets the schema.
                using var cmd = session.Connection.CreateCommand();
                cmd.CommandText = "SELECT count(*) FROM main.sqlite_master";
                if ((long)cmd.ExecuteScalar() == 0) LoadSchema(session);
            }

            // Only loopback connections are accepted, while SQL Server with TCP/IP enabled listens
            // on all addresses by default.
            var listener = new TcpListener(IPAddress.Loopback, Port);
            try { listener.Start(); } catch (SocketException e) {
                Console.Error.WriteLine($"cannot listen on 127.0.0.1:{Port}: {e.Message}");
                return 1;
            }
            StartBrowser();
            Console.WriteLine($"SQL Server stand-in: TDS on 127.0.0.1:{Port}, instance {InstanceName}, database {DbPath}");
            Console.Out.Flush();
            while (true) {
                var client = listener.AcceptTcpClient();
                var t = new Thread(() => new TdsConnection(client).Run()) { IsBackground = true };
                t.Start();
            }
        }

        /// <summary>Runs every *.sql file of the schema folder in name order, batch by batch (GO lines).</summary>
        static void LoadSchema(SqlSession session) {
            if (string.IsNullOrEmpty(SchemaDir)) { Console.WriteLine("no schema folder given; new database left empty"); return; }
            if (!Directory.Exists(SchemaDir)) { Console.Error.WriteLine($"schema folder not found: {SchemaDir}"); return; }
            foreach (var file in Directory.GetFiles(SchemaDir, "*.sql").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)) {
                string text = File.ReadAllText(file);
                int ok = 0, failed = 0;
                foreach (var batch in SqlText.SplitGo(text)) {
                    var res = session.ExecuteBatch(batch, null);
                    if (res.Error != null) { failed++; Console.Error.WriteLine($"{Path.GetFileName(file)}: {res.Error}"); } else ok++;
                }
                Console.WriteLine($"schema {Path.GetFileName(file)}: {ok} batches ok, {failed} failed");
            }
        }

        /// <summary>SQL Browser: answers the instance lookup the client sends to UDP 1434.</summary>
        static void StartBrowser() {
            foreach (var addr in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback }) {
                UdpClient udp;
                try {
                    udp = new UdpClient(addr.AddressFamily);
                    if (addr.AddressFamily == AddressFamily.InterNetworkV6) udp.Client.DualMode = false;
                    udp.Client.Bind(new IPEndPoint(addr, 1434));
                } catch (Exception e) {
                    Console.Error.WriteLine($"SQL Browser: cannot listen on {addr}:1434 ({e.Message})");
                    continue;
                }
                new Thread(() => BrowserLoop(udp)) { IsBackground = true }.Start();
            }
        }

        static void BrowserLoop(UdpClient udp) {
            while (true) {
                try {
                    IPEndPoint from = null;
                    byte[] req = udp.Receive(ref from);
                    if (req.Length == 0) continue;
                    string asked = req.Length > 1 ? Encoding.ASCII.GetString(req, 1, req.Length - 1).TrimEnd('\0') : "";
                    // 0x02/0x03: broadcast/unicast enumeration; 0x04: one instance by name.
                    if (req[0] == 0x04 && !string.Equals(asked, InstanceName, StringComparison.OrdinalIgnoreCase)) continue;
                    if (req[0] != 0x02 && req[0] != 0x03 && req[0] != 0x04) continue;
                    string info = $"ServerName;{Dns.GetHostName()};InstanceName;{InstanceName};IsClustered;No;Version;15.0.2000.5;tcp;{Port};;";
                    byte[] body = Encoding.ASCII.GetBytes(info);
                    byte[] resp = new byte[body.Length + 3];
                    resp[0] = 0x05;
                    resp[1] = (byte)(body.Length & 0xFF);
                    resp[2] = (byte)(body.Length >> 8);
                    Buffer.BlockCopy(body, 0, resp, 3, body.Length);
                    udp.Send(resp, resp.Length, from);
                    if (Verbose) Console.WriteLine($"SQL Browser: answered {from} ({req[0]:x2} {asked})");
                } catch (SocketException) {
                    // ICMP errors from earlier sends show up here on some systems; keep listening.
                } catch (ObjectDisposedException) { return; }
            }
        }
    }
}
