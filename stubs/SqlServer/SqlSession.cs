// Stand-in for SQL Server: a small replacement that speaks TDS and keeps data in SQLite.
// This file: one SQLite connection per client connection, statement execution and the
// choice of result column types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn {
    /// <summary>
    /// Runs T-SQL batches from one client on its own SQLite connection to the shared database file:
    /// each batch is split and translated statement by statement, then executed in order, stopping
    /// at the first error. Unlike SQL Server's lock manager, all sessions share one gate, so only
    /// one batch that may write runs at a time, while read-only batches go ahead under WAL. Result
    /// column types are not taken from the table schema alone but chosen from the declared type and
    /// the returned values, which are converted in place to match.
    /// </summary>
    public enum ColKind { Int, Long, Float, Bit, DateTime, Decimal, NVarChar, NVarCharMax, VarBinary, VarBinaryMax }

    public sealed class Column { public string Name; public ColKind Kind; public byte Scale; }

    public sealed class StatementResult {
        public List<Column> Columns;          // null: no result set
        public List<object[]> Rows = new List<object[]>();
        public long Count = -1;               // rows affected / selected; -1: no count
        public int CurCmd;                    // TDS current command of DONE
    }

    public sealed class BatchResult {
        public List<StatementResult> Statements = new List<StatementResult>();
        /// <summary>
        /// Every error keeps number 50000 unless a translated error statement supplies its own,
        /// whereas SQL Server reports a specific number for each error.
        /// </summary>
        public string Error; public int ErrorNumber = 50000;
    }

    public sealed class SqlSession : IDisposable {
        /// <summary>Writers are serialised: a session holds the gate for a writing batch.</summary>
        static readonly SemaphoreSlim Gate = new SemaphoreSlim(1, 1);
        bool holding;
        public readonly string Login;
        public readonly SqliteConnection Connection;

        public SqlSession(string login) {
            Login = login;
            Connection = new SqliteConnection(new SqliteConnectionStringBuilder {
                DataSource = Program.DbPath, Pooling = false, DefaultTimeout = 60
            }.ToString());
            Connection.StateChange += (s, e) => { if (e.CurrentState == System.Data.ConnectionState.Open) Prepare(); };
        }

        void Prepare() {
            Exec(@"CREATE TEMP VIEW IF NOT EXISTS sysobjects AS SELECT name COLLATE NOCASE AS name
                      FROM main.sqlite_master WHERE type IN ('table','view','trigger') AND name NOT LIKE 'sqlite!_%' ESCAPE '!';
                    CREATE TEMP VIEW IF NOT EXISTS sysindexes AS SELECT name COLLATE NOCASE AS name FROM main.sqlite_master WHERE type = 'index';");
        }

        public void Exec(string sql) {
            using var cmd = Connection.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        void Enter() {
            if (holding) return;
            // After 120 seconds of waiting the batch fails with a timeout message, where SQL
            // Server by default waits for a lock without limit.
            if (!Gate.Wait(TimeSpan.FromSeconds(120))) throw new TimeoutException("Lock request time out period exceeded (another connection keeps writing).");
            holding = true;
        }

        void Leave() {
            if (holding) { holding = false; Gate.Release(); }
        }

        public void Dispose() {
            Leave();
            Connection.Dispose();
        }

        /// <summary>Runs a T-SQL batch. Stops at the first error, which is reported in the result.</summary>
        public BatchResult ExecuteBatch(string sql, Dictionary<string, object> prms) {
            var res = new BatchResult();
            if (Connection.State != System.Data.ConnectionState.Open) Connection.Open();
            try {
                var stmts = new List<Stmt>();
                foreach (var toks in SqlText.Split(SqlText.Tokenize(sql))) {
                    try { stmts.Add(SqlText.Translate(toks, Login)); } catch (InvalidOperationException e) { stmts.Add(new Stmt { Kind = StmtKind.Error, Sql = e.Message, Verb = "50000" }); }
                }
                // Readers go ahead (WAL); a batch that may write waits for the gate.
                if (stmts.Any(x => x.Kind == StmtKind.Sql && x.Verb != "SELECT")) Enter();
                foreach (var st in stmts) {
                    if (Program.Verbose) Console.WriteLine($"  {st.Kind}: {st.Sql}");
                    switch (st.Kind) {
                        case StmtKind.Skip: res.Statements.Add(new StatementResult()); continue;
                        case StmtKind.Error: res.Error = st.Sql; res.ErrorNumber = int.Parse(st.Verb); return res;
                        case StmtKind.ProcList:
                            res.Statements.Add(new StatementResult {
                                CurCmd = 0xC1, Count = 0,
                                Columns = new[] { "PROCEDURE_QUALIFIER", "PROCEDURE_OWNER", "PROCEDURE_NAME", "NUM_INPUT_PARAMS", "NUM_OUTPUT_PARAMS", "NUM_RESULT_SETS", "REMARKS", "PROCEDURE_TYPE" }
                                    .Select(n => new Column { Name = n, Kind = n.StartsWith("NUM") || n.EndsWith("TYPE") ? ColKind.Int : ColKind.NVarChar }).ToList()
                            });
                            continue;
                    }
                    res.Statements.Add(Run(st, prms));
                }
            } catch (Exception e) when (e is SqliteException || e is InvalidOperationException || e is TimeoutException || e is FormatException) {
                res.Error = e is SqliteException se ? $"{se.Message.Replace("SQLite Error " + se.SqliteErrorCode + ": ", "").Trim('\'', '.', ' ')}." : e.Message;
            } finally {
                Leave();
            }
            return res;
        }

        StatementResult Run(Stmt st, Dictionary<string, object> prms) {
            using var cmd = Connection.CreateCommand();
            cmd.CommandText = st.Sql;
            if (prms != null)
                foreach (var kv in prms) cmd.Parameters.AddWithValue(kv.Key, ToSqlite(kv.Value));
            var r = new StatementResult();
            r.CurCmd = st.Verb switch { "SELECT" => 0xC1, "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, "CREATE" => 0xC6, _ => 0 };
            using var reader = cmd.ExecuteReader();
            if (reader.FieldCount == 0) {
                if (st.Verb == "INSERT" || st.Verb == "UPDATE" || st.Verb == "DELETE") r.Count = reader.RecordsAffected;
                return r;
            }
            int n = reader.FieldCount;
            var names = new string[n]; var decl = new string[n];
            for (int i = 0; i < n; i++) {
                names[i] = reader.GetName(i);
                try { decl[i] = reader.GetDataTypeName(i); } catch (Exception) { decl[i] = ""; }
            }
            while (reader.Read()) {
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                r.Rows.Add(row);
            }
            r.Count = r.Rows.Count;
            r.CurCmd = 0xC1;
            r.Columns = Enumerable.Range(0, n).Select(i => Infer(names[i], decl[i], r.Rows, i)).ToList();
            return r;
        }

        /// <summary>
        /// Decimal parameters are bound as double and dates as text, so a decimal loses the
        /// exactness that SQL Server would keep.
        /// </summary>
        static object ToSqlite(object v) => v switch {
            null => DBNull.Value,
            DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
            DateTimeOffset d => d.ToString("yyyy-MM-dd HH:mm:ss.fffffff zzz", CultureInfo.InvariantCulture),
            TimeSpan s => s.ToString("hh\\:mm\\:ss\\.fffffff", CultureInfo.InvariantCulture),
            bool b => b ? 1L : 0L,
            decimal m => (double)m,
            Guid g => g.ToString().ToUpperInvariant(),
            _ => v
        };

        static readonly string[] DateFormats = {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
            "yyyy-MM-ddTHH:mm:ss", "yyyy/MM/dd HH:mm:ss.FFFFFFF", "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd HH:mm", "yyyy/MM/dd", "yyyy/M/d", "yyyyMMdd"
        };

        public static DateTime? ParseDate(string s) {
            if (s == null) return null;
            if (DateTime.TryParseExact(s.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            return null;
        }

        static decimal? ToDecimal(object v) {
            try {
                return v switch {
                    long l => l, double d => (decimal)d,
                    string s when decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var m) => m,
                    _ => null
                };
            } catch (OverflowException) { return null; }
        }

        /// <summary>Chooses the TDS type of a result column from the declared type and the values, converting the values.</summary>
        static Column Infer(string name, string decl, List<object[]> rows, int c) {
            var col = new Column { Name = name };
            string d = (decl ?? "").ToLowerInvariant().Replace("[", "").Replace("]", "").Replace("\"", "");
            bool isDate = d.Contains("date"), isBit = d == "bit", isDec = d.Contains("decimal") || d.Contains("numeric") || d.Contains("money");
            var vals = rows.Select(r => r[c]).Where(v => v != null).ToList();
            void Conv(Func<object, object> f) { foreach (var r in rows) if (r[c] != null) r[c] = f(r[c]); }
            if (vals.Count == 0) {
                col.Kind = d.Contains("bigint") ? ColKind.Long : d.Contains("int") ? ColKind.Int : isBit ? ColKind.Bit : isDate ? ColKind.DateTime
                    : isDec ? ColKind.Decimal : (d.Contains("real") || d.Contains("float") || d.Contains("double")) ? ColKind.Float
                    // An expression column with no row reads "BLOB" from SQLite: it is text, as SQL Server would say.
                    : (d.Contains("binary") || d.Contains("image")) ? ColKind.VarBinary : ColKind.NVarChar;
                return col;
            }
            bool allLong = vals.All(v => v is long), allNum = vals.All(v => v is long || v is double);
            if (isBit && allLong && vals.All(v => (long)v == 0 || (long)v == 1)) { col.Kind = ColKind.Bit; return col; }
            if (isDate && vals.All(v => v is string s && ParseDate(s) is DateTime x && x.Year >= 1753)) {
                col.Kind = ColKind.DateTime; Conv(v => ParseDate((string)v).Value); return col;
            }
            if (isDec && vals.All(v => ToDecimal(v) != null)) {
                col.Kind = ColKind.Decimal; Conv(v => ToDecimal(v).Value);
                col.Scale = (byte)Math.Min(28, rows.Where(r => r[c] != null).Max(r => (decimal.GetBits((decimal)r[c])[3] >> 16) & 0xFF));
                return col;
            }
            if (allLong) { col.Kind = vals.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? ColKind.Int : ColKind.Long; return col; }
            if (allNum) { col.Kind = ColKind.Float; Conv(v => Convert.ToDouble(v)); return col; }
            if (vals.All(v => v is byte[])) { col.Kind = vals.Any(v => ((byte[])v).Length > 8000) ? ColKind.VarBinaryMax : ColKind.VarBinary; return col; }
            Conv(v => v switch {
                double x => x.ToString("R", CultureInfo.InvariantCulture),
                byte[] b => "0x" + Convert.ToHexString(b),
                _ => Convert.ToString(v, CultureInfo.InvariantCulture)
            });
            col.Kind = rows.Any(r => r[c] is string s && s.Length > 4000) ? ColKind.NVarCharMax : ColKind.NVarChar;
            return col;
        }
    }
}
