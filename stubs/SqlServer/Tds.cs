// Stand-in for SQL Server: a small replacement that speaks TDS and keeps data in SQLite.
// This file: the TDS 7.x protocol of one client connection (PRELOGIN, LOGIN7, SQL batch,
// RPC sp_executesql, attention) and the response tokens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Threading;

namespace SqlServerStandIn {
    /// <summary>Builds a TDS token stream.</summary>
    sealed class TdsOut {
        // Japanese_CI_AS: LCID 0x0411, ignore case/kana/width, sort id 0.
        public static readonly byte[] Collation = { 0x11, 0x04, 0xD0, 0x00, 0x00 };
        readonly MemoryStream m = new MemoryStream();
        public void B(int b) => m.WriteByte((byte)b);
        public void U16(int v) { B(v); B(v >> 8); }
        public void I32(int v) => m.Write(BitConverter.GetBytes(v));
        public void I64(long v) => m.Write(BitConverter.GetBytes(v));
        public void Bytes(byte[] b) => m.Write(b);
        public void BVar(string s) { s ??= ""; if (s.Length > 255) s = s.Substring(0, 255); B(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void USVar(string s) { s ??= ""; if (s.Length > 32000) s = s.Substring(0, 32000); U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public byte[] ToArray() => m.ToArray();
        public int Length => (int)m.Length;

        public void Token(int token, Action<TdsOut> body) {
            var b = new TdsOut(); body(b);
            B(token); U16(b.Length); Bytes(b.ToArray());
        }

        public void Done(int token, int status, int curCmd, long count) { B(token); U16(status); U16(curCmd); I64(count); }

        public void Message(bool error, int number, int cls, string msg) => Token(error ? 0xAA : 0xAB, b => {
            b.I32(number); b.B(1); b.B(cls); b.USVar(msg); b.BVar("localhost\\" + Program.InstanceName); b.BVar(""); b.I32(1);
        });

        public void EnvString(int type, string nv, string ov) => Token(0xE3, b => { b.B(type); b.BVar(nv); b.BVar(ov); });
        public void EnvBytes(int type, byte[] nv, byte[] ov) => Token(0xE3, b => {
            b.B(type); b.B(nv.Length); b.Bytes(nv); b.B(ov.Length); b.Bytes(ov);
        });

        public void ColMetadata(List<Column> cols) {
            B(0x81); U16(cols.Count);
            foreach (var c in cols) {
                // Every column is flagged nullable, with user type 0, whatever the table declares.
                I32(0); U16(0x0001 | 0x0008);
                switch (c.Kind) {
                    case ColKind.Int: B(0x26); B(4); break;
                    case ColKind.Long: B(0x26); B(8); break;
                    case ColKind.Float: B(0x6D); B(8); break;
                    case ColKind.Bit: B(0x68); B(1); break;
                    case ColKind.DateTime: B(0x6F); B(8); break;
                    // Decimal columns always claim precision 38, where SQL Server sends the
                    // column's declared precision.
                    case ColKind.Decimal: B(0x6A); B(17); B(38); B(c.Scale); break;
                    case ColKind.NVarChar: B(0xE7); U16(8000); Bytes(Collation); break;
                    case ColKind.NVarCharMax: B(0xE7); U16(0xFFFF); Bytes(Collation); break;
                    case ColKind.VarBinary: B(0xA5); U16(8000); break;
                    case ColKind.VarBinaryMax: B(0xA5); U16(0xFFFF); break;
                }
                BVar(c.Name);
            }
        }

        public void Row(List<Column> cols, object[] row) {
            B(0xD1);
            for (int i = 0; i < cols.Count; i++) {
                object v = row[i];
                var c = cols[i];
                bool plp = c.Kind == ColKind.NVarCharMax || c.Kind == ColKind.VarBinaryMax;
                if (v == null) {
                    if (plp) I64(-1);
                    else if (c.Kind == ColKind.NVarChar || c.Kind == ColKind.VarBinary) U16(0xFFFF);
                    else B(0);
                    continue;
                }
                switch (c.Kind) {
                    case ColKind.Int: B(4); I32((int)(long)v); break;
                    case ColKind.Long: B(8); I64((long)v); break;
                    case ColKind.Float: B(8); Bytes(BitConverter.GetBytes((double)v)); break;
                    case ColKind.Bit: B(1); B((long)v != 0 ? 1 : 0); break;
                    case ColKind.DateTime: {
                        var d = (DateTime)v;
                        int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                        long t300 = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (t300 >= 25920000) { days++; t300 = 0; }
                        B(8); I32(days); I32((int)t300);
                        break;
                    }
                    case ColKind.Decimal: {
                        decimal m = (decimal)v;
                        int[] bits = decimal.GetBits(m);
                        int scale = (bits[3] >> 16) & 0xFF;
                        var mag = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
                        mag *= BigInteger.Pow(10, c.Scale - scale);
                        var mb = new byte[16];
                        mag.ToByteArray(isUnsigned: true).CopyTo(mb, 0);
                        B(17); B(m < 0 ? 0 : 1); Bytes(mb);
                        break;
                    }
                    default: {
                        byte[] b = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                        if (plp) { I64(b.Length); if (b.Length > 0) { I32(b.Length); Bytes(b); } I32(0); } else { U16(b.Length); Bytes(b); }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>A parameter or value type as read from an RPC request.</summary>
    sealed class TypeInfo { public byte Type; public int Len; public byte Prec, Scale; public bool Plp; public int CodePage = 1252; }

    public sealed class TdsConnection {
        readonly TcpClient client;
        NetworkStream ns;
        int packetSize = 4096, nextPacketSize;
        byte packetId;
        SqlSession session;
        string login = "";

        public TdsConnection(TcpClient c) { client = c; }

        public void Run() {
            try {
                using (client) {
                    client.NoDelay = true;
                    ns = client.GetStream();
                    while (true) {
                        var (type, _, data) = ReadMessage();
                        if (data == null) break;
                        Handle(type, data);
                    }
                }
            } catch (IOException e) {
                if (Program.Verbose) Console.WriteLine("connection closed: " + e.Message);
            } catch (SocketException) {
            } catch (Exception e) {
                Console.Error.WriteLine("connection error: " + e);
            } finally {
                session?.Dispose();
            }
        }

        bool ReadFull(byte[] buf, int count) {
            int got = 0;
            while (got < count) {
                int n = ns.Read(buf, got, count - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        (byte type, byte status, byte[] data) ReadMessage() {
            var ms = new MemoryStream();
            var h = new byte[8];
            byte type = 0, first = 0; bool start = true;
            while (true) {
                if (!ReadFull(h, 8)) return (0, 0, null);
                int len = (h[2] << 8) | h[3];
                var body = new byte[Math.Max(0, len - 8)];
                if (!ReadFull(body, body.Length)) return (0, 0, null);
                if (start) { type = h[0]; first = h[1]; start = false; }
                ms.Write(body);
                if ((h[1] & 0x01) != 0) return (type, first, ms.ToArray());
            }
        }

        void Send(byte[] payload, byte type = 0x04) {
            int max = packetSize - 8, off = 0;
            do {
                int n = Math.Min(max, payload.Length - off);
                bool last = off + n >= payload.Length;
                var pkt = new byte[n + 8];
                pkt[0] = type; pkt[1] = (byte)(last ? 1 : 0);
                pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8);
                // Bytes 4 and 5 carry the same server process id on every connection, where SQL
                // Server gives each session its own.
                pkt[4] = 0; pkt[5] = 0x33; pkt[6] = ++packetId; pkt[7] = 0;
                Buffer.BlockCopy(payload, off, pkt, 8, n);
                ns.Write(pkt, 0, pkt.Length);
                off += n;
            } while (off < payload.Length);
            ns.Flush();
        }

        void Handle(byte type, byte[] data) {
            var o = new TdsOut();
            switch (type) {
                case 0x12: PreLogin(o); break;
                case 0x10: Login(data, o); break;
                case 0x01:
                case 0x03: {
                    attention = false;
                    using (new Timer(_ => CheckAttention(), null, 100, 100)) {
                        if (type == 0x03) Rpc(data, o);
                        else {
                            string sql = Encoding.Unicode.GetString(data, SkipHeaders(data), data.Length - SkipHeaders(data));
                            if (Program.Verbose) Console.WriteLine("batch: " + sql);
                            WriteResult(o, session.ExecuteBatch(sql, null), false);
                        }
                    }
                    if (attention) {
                        // Cancelled: the attention message is read here and only its acknowledgement is sent.
                        ReadMessage();
                        o = new TdsOut();
                        o.Done(0xFD, 0x20, 0, 0);
                    }
                    break;
                }
                case 0x06: o.Done(0xFD, 0x20, 0, 0); break;
                // Other request types, such as bulk load and transaction manager requests, get
                // error 50000 here, although SQL Server serves them.
                default:
                    o.Message(true, 50000, 16, $"TDS message type {type} is not supported by this SQL Server stand-in.");
                    o.Done(0xFD, 0x02, 0, 0);
                    break;
            }
            Send(o.ToArray());
            if (nextPacketSize > 0) { packetSize = nextPacketSize; nextPacketSize = 0; }
        }

        volatile bool attention;

        /// <summary>While a request runs, an attention (cancel) packet waiting on the socket, or a closed socket, interrupts SQLite.</summary>
        void CheckAttention() {
            try {
                if (attention) return;
                if (client.Available == 0) {
                    // Readable with nothing to read: the client has gone; stop the work it asked for.
                    if (client.Client.Poll(0, SelectMode.SelectRead) && client.Available == 0) SQLitePCL.raw.sqlite3_interrupt(session.Connection.Handle);
                    return;
                }
                var b = new byte[1];
                if (client.Client.Receive(b, 0, 1, SocketFlags.Peek) == 1 && b[0] == 0x06) {
                    attention = true;
                    if (Program.Verbose) Console.WriteLine("attention: cancelling the running request");
                    SQLitePCL.raw.sqlite3_interrupt(session.Connection.Handle);
                }
            } catch (Exception) { }
        }

        static int SkipHeaders(byte[] d) {
            if (d.Length < 4) return 0;
            int total = BitConverter.ToInt32(d, 0);
            return total >= 4 && total <= d.Length && total < 1024 ? total : 0;
        }

        /// <summary>
        /// Encryption is answered as not supported, so no TLS is set up, not even for the login.
        /// SQL Server offers encryption, so clients that demand it can connect there but fail here.
        /// </summary>
        void PreLogin(TdsOut o) {
            // VERSION, ENCRYPTION (NOT_SUP), INSTOPT (ok), MARS (off), terminator.
            byte[][] vals = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[] { 0x00 } };
            byte[] ids = { 0x00, 0x01, 0x02, 0x04 };
            int off = ids.Length * 5 + 1;
            for (int i = 0; i < ids.Length; i++) {
                o.B(ids[i]); o.B(off >> 8); o.B(off); o.B(0); o.B(vals[i].Length);
                off += vals[i].Length;
            }
            o.B(0xFF);
            foreach (var v in vals) o.Bytes(v);
        }

        /// <summary>
        /// Only the login name, database name and packet size are read; the password is never
        /// looked at. Any login is accepted and any database name becomes the current one, whereas
        /// SQL Server rejects bad credentials and unknown databases.
        /// </summary>
        void Login(byte[] d, TdsOut o) {
            string Str(int at) {
                int ib = BitConverter.ToUInt16(d, at), cch = BitConverter.ToUInt16(d, at + 2);
                return cch == 0 || ib + cch * 2 > d.Length ? "" : Encoding.Unicode.GetString(d, ib, cch * 2);
            }
            int requested = BitConverter.ToInt32(d, 8);
            login = Str(40);
            string db = Str(68);
            if (db == "") db = "multimarker";
            int size = requested >= 512 && requested <= 32767 ? requested : 4096;
            session = new SqlSession(login == "" ? "sa" : login);
            session.Connection.Open();
            o.EnvString(1, db, "master");
            o.EnvBytes(7, TdsOut.Collation, new byte[0]);
            o.EnvString(2, "us_english", "");
            o.Message(false, 5701, 0, $"Changed database context to '{db}'.");
            o.Token(0xAD, b => {
                b.B(1); b.B(0x74); b.B(0x00); b.B(0x00); b.B(0x04);
                b.BVar("Microsoft SQL Server"); b.B(15); b.B(0); b.B(0x07); b.B(0xD0);
            });
            o.EnvString(4, size.ToString(), packetSize.ToString());
            o.Done(0xFD, 0, 0, 0);
            nextPacketSize = size;
        }

        void WriteResult(TdsOut o, BatchResult r, bool inProc) {
            int doneTok = inProc ? 0xFF : 0xFD;
            for (int i = 0; i < r.Statements.Count; i++) {
                var st = r.Statements[i];
                bool last = !inProc && r.Error == null && i == r.Statements.Count - 1;
                if (st.Columns != null) {
                    o.ColMetadata(st.Columns);
                    foreach (var row in st.Rows) o.Row(st.Columns, row);
                }
                o.Done(doneTok, (last ? 0 : 1) | (st.Count >= 0 ? 0x10 : 0), st.CurCmd, Math.Max(0, st.Count));
            }
            if (r.Error != null) {
                // Errors always go out with class 16, whatever the failure.
                o.Message(true, r.ErrorNumber, 16, r.Error);
                if (!inProc) o.Done(0xFD, 0x02, 0, 0);
            } else if (!inProc && r.Statements.Count == 0) o.Done(0xFD, 0, 0, 0);
        }

        // ---- RPC ----
        void Rpc(byte[] d, TdsOut o) {
            // Only sp_executesql, by name or by id 10, runs a parameterized query. Other
            // procedures called by id, such as sp_prepare or sp_execute, are passed on as "exec
            // procN" text instead of being served as SQL Server does.
            int p = SkipHeaders(d);
            while (p < d.Length) {
                int nameLen = BitConverter.ToUInt16(d, p); p += 2;
                string proc = null; int procId = 0;
                if (nameLen == 0xFFFF) { procId = BitConverter.ToUInt16(d, p); p += 2; } else { proc = Encoding.Unicode.GetString(d, p, nameLen * 2); p += nameLen * 2; }
                p += 2; // option flags
                var prms = new List<(string name, object value)>();
                string error = null, missing = null;
                try {
                    while (p < d.Length && d[p] != 0x80 && d[p] != 0xFF && d[p] != 0xFE) {
                        int nl = d[p++];
                        string name = Encoding.Unicode.GetString(d, p, nl * 2); p += nl * 2;
                        // status flags: 0x02 asks for the parameter's default (SqlClient's null Value), which
                        // sp_executesql's parameters don't have
                        if ((d[p++] & 0x02) != 0 && missing == null) missing = name;
                        var ti = ReadTypeInfo(d, ref p);
                        prms.Add((name, ReadValue(d, ref p, ti)));
                    }
                } catch (NotSupportedException e) { error = e.Message; p = d.Length; }
                bool more = p < d.Length;
                if (more) p++;
                BatchResult r;
                string pn = (proc ?? "").ToLowerInvariant();
                if (error != null) r = new BatchResult { Error = error };
                else if (procId == 10 || pn == "sp_executesql") {
                    var dict = new Dictionary<string, object>();
                    foreach (var (name, value) in prms.Skip(2)) {
                        string k = name.ToLowerInvariant();
                        if (!k.StartsWith("@")) k = "@" + k;
                        dict[k] = value;
                    }
                    string sql = prms.Count > 0 ? prms[0].value as string ?? "" : "";
                    if (Program.Verbose) Console.WriteLine("rpc: " + sql + " | " + string.Join(", ", dict.Select(kv => kv.Key + "=" + (kv.Value ?? "NULL"))));
                    r = missing != null
                        ? new BatchResult { Error = $"The parameterized query '{prms[1].value}' expects the parameter '{missing}', which was not supplied.", ErrorNumber = 8178 }
                        : session.ExecuteBatch(sql, dict);
                } else if (pn == "sp_reset_connection") r = new BatchResult();
                else r = session.ExecuteBatch("exec " + (proc ?? "proc" + procId), null);
                WriteResult(o, r, true);
                // The return status is always 0 and no output parameter values are sent back,
                // while SQL Server returns the procedure's status and a value for each output
                // parameter.
                o.B(0x79); o.I32(0);
                o.Done(0xFE, (more ? 1 : 0) | (r.Error != null ? 0x02 : 0), 0, 0);
            }
        }

        static TypeInfo ReadTypeInfo(byte[] d, ref int p) {
            var t = new TypeInfo { Type = d[p++] };
            switch (t.Type) {
                case 0x1F: t.Len = 0; break;
                case 0x30: case 0x32: t.Len = 1; break;
                case 0x34: t.Len = 2; break;
                case 0x38: case 0x3A: case 0x3B: case 0x7A: t.Len = 4; break;
                case 0x7F: case 0x3C: case 0x3D: case 0x3E: t.Len = 8; break;
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: t.Len = d[p++]; break;
                case 0x37: case 0x3F: case 0x6A: case 0x6C: t.Len = d[p++]; t.Prec = d[p++]; t.Scale = d[p++]; break;
                case 0x28: break;
                case 0x29: case 0x2A: case 0x2B: t.Scale = d[p++]; break;
                case 0xA5: case 0xAD: t.Len = BitConverter.ToUInt16(d, p); p += 2; t.Plp = t.Len == 0xFFFF; break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                    t.Len = BitConverter.ToUInt16(d, p); p += 2; t.Plp = t.Len == 0xFFFF;
                    t.CodePage = CodePage(d, p); p += 5;
                    break;
                case 0x23: case 0x63: t.Len = BitConverter.ToInt32(d, p); p += 4; t.CodePage = CodePage(d, p); p += 5; break;
                case 0x22: t.Len = BitConverter.ToInt32(d, p); p += 4; break;
                // The XML schema collection named in the type info is skipped and never checked,
                // while SQL Server validates typed XML against it.
                case 0xF1: if (d[p++] != 0) { p += 1 + d[p] * 2; p += 1 + d[p] * 2; p += 2 + BitConverter.ToUInt16(d, p) * 2; } t.Plp = true; break;
                // Types not listed here, such as table-valued parameters and sql_variant, end the
                // RPC with an error, while SQL Server accepts them.
                default: throw new NotSupportedException($"Parameter type 0x{t.Type:X2} is not supported by this SQL Server stand-in.");
            }
            return t;
        }

        static int CodePage(byte[] d, int p) {
            int lcid = d[p] | (d[p + 1] << 8) | ((d[p + 2] & 0x0F) << 16);
            // Only four LCIDs map to their code pages; varchar data under any other collation is
            // decoded with code page 1252, where SQL Server uses the collation's own code page.
            return lcid == 0x0411 ? 932 : lcid == 0x0804 ? 936 : lcid == 0x0412 ? 949 : lcid == 0x0404 ? 950 : 1252;
        }

        static object ReadValue(byte[] d, ref int p, TypeInfo t) {
            byte[] raw;
            bool isChar = t.Type == 0xA7 || t.Type == 0xAF || t.Type == 0xE7 || t.Type == 0xEF || t.Type == 0x23 || t.Type == 0x63 || t.Type == 0xF1;
            bool unicode = t.Type == 0xE7 || t.Type == 0xEF || t.Type == 0x63 || t.Type == 0xF1;
            if (t.Plp) {
                long total = BitConverter.ToInt64(d, p); p += 8;
                if (total == -1) return null;
                var ms = new MemoryStream();
                while (true) { int n = BitConverter.ToInt32(d, p); p += 4; if (n == 0) break; ms.Write(d, p, n); p += n; }
                raw = ms.ToArray();
            } else if (t.Type is 0xA5 or 0xAD or 0xA7 or 0xAF or 0xE7 or 0xEF) {
                int n = BitConverter.ToUInt16(d, p); p += 2;
                if (n == 0xFFFF) return null;
                raw = d.AsSpan(p, n).ToArray(); p += n;
            } else if (t.Type is 0x23 or 0x63 or 0x22) {
                int n = BitConverter.ToInt32(d, p); p += 4;
                if (n == -1) return null;
                raw = d.AsSpan(p, n).ToArray(); p += n;
            } else {
                int n = t.Len;
                if (t.Type is 0x24 or 0x26 or 0x68 or 0x6D or 0x6E or 0x6F or 0x37 or 0x3F or 0x6A or 0x6C or 0x28 or 0x29 or 0x2A or 0x2B) n = d[p++];
                if (n == 0) return null;
                raw = d.AsSpan(p, n).ToArray(); p += n;
            }
            if (isChar) return unicode ? Encoding.Unicode.GetString(raw) : Encoding.GetEncoding(t.CodePage).GetString(raw);
            switch (t.Type) {
                case 0x22: case 0xA5: case 0xAD: return raw;
                case 0x24: return new Guid(raw);
                case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x26: case 0x68:
                    return raw.Length switch { 1 => (long)raw[0], 2 => (long)BitConverter.ToInt16(raw), 4 => (long)BitConverter.ToInt32(raw), _ => BitConverter.ToInt64(raw) };
                case 0x3B: case 0x3E: case 0x6D:
                    return raw.Length == 4 ? (double)BitConverter.ToSingle(raw) : BitConverter.ToDouble(raw);
                case 0x3C: case 0x7A: case 0x6E:
                    return raw.Length == 4 ? BitConverter.ToInt32(raw) / 10000m : (((long)BitConverter.ToInt32(raw, 0) << 32) | BitConverter.ToUInt32(raw, 4)) / 10000m;
                case 0x3A: case 0x3D: case 0x6F:
                    if (raw.Length == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(raw, 0)).AddMinutes(BitConverter.ToUInt16(raw, 2));
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(raw, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(raw, 4) * (TimeSpan.TicksPerSecond / 300.0)));
                case 0x37: case 0x3F: case 0x6A: case 0x6C: {
                    var mag = new BigInteger(raw.AsSpan(1), isUnsigned: true);
                    if (raw[0] == 0) mag = -mag;
                    try { return (decimal)mag / (decimal)BigInteger.Pow(10, t.Scale); } catch (OverflowException) { return (double)mag / Math.Pow(10, t.Scale); }
                }
                case 0x28: return Date(raw, 0);
                case 0x29: return new TimeSpan(Time(raw, raw.Length, t.Scale));
                case 0x2A: return Date(raw, raw.Length - 3).AddTicks(Time(raw, raw.Length - 3, t.Scale));
                case 0x2B: {
                    var utc = Date(raw, raw.Length - 5).AddTicks(Time(raw, raw.Length - 5, t.Scale));
                    var off = TimeSpan.FromMinutes(BitConverter.ToInt16(raw, raw.Length - 2));
                    return new DateTimeOffset(utc + off, off);
                }
            }
            throw new NotSupportedException($"Parameter type 0x{t.Type:X2} is not supported by this SQL Server stand-in.");
        }

        static DateTime Date(byte[] r, int at) => new DateTime(1, 1, 1).AddDays(r[at] | (r[at + 1] << 8) | (r[at + 2] << 16));

        static long Time(byte[] r, int len, int scale) {
            long v = 0;
            for (int i = len - 1; i >= 0; i--) v = (v << 8) | r[i];
            for (int s = scale; s < 7; s++) v *= 10;
            return v;
        }
    }
}
