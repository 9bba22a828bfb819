// Stand-in for SQL Server: a small replacement that speaks TDS and keeps data in SQLite.
// This file: the T-SQL to SQLite translation (tokens, statement splitting, rewrites).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn {
    public enum TK { Ws, Comment, Word, Quoted, Str, Num, Param, Punct }

    public sealed class Tok {
        public TK K; public string T;
        public Tok(TK k, string t) { K = k; T = t; }
        public bool Is(string w) => K == TK.Word && string.Equals(T, w, StringComparison.OrdinalIgnoreCase);
        public bool IsAny(params string[] ws) => ws.Any(Is);
        public bool P(string p) => K == TK.Punct && T == p;
        public bool IsName => K == TK.Word || K == TK.Quoted;
        public string Name => K == TK.Quoted ? T.Substring(1, T.Length - 2).Replace("]]", "]").Replace("\"\"", "\"") : T;
        public override string ToString() => T;
    }

    public enum StmtKind { Sql, Skip, FmtOnly, ProcList, Error, AddDefault }

    public sealed class Stmt {
        public StmtKind Kind; public string Sql; public string Verb = ""; public bool On; public string Table, Column;
    }

    public static class SqlText {
        public const string NowExpr = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        const string UtcNowExpr = "strftime('%Y-%m-%d %H:%M:%f','now')";

        static bool WordStart(char c) => char.IsLetter(c) || c == '_' || c == '#' || c > 0x7F;
        static bool WordChar(char c) => WordStart(c) || char.IsDigit(c) || c == '$';

        public static List<Tok> Tokenize(string s) {
            var r = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n) {
                char c = s[i]; int st = i;
                if (char.IsWhiteSpace(c)) {
                    while (i < n && char.IsWhiteSpace(s[i])) i++;
                    r.Add(new Tok(TK.Ws, s.Substring(st, i - st)));
                } else if (c == '-' && i + 1 < n && s[i + 1] == '-') {
                    while (i < n && s[i] != '\n') i++;
                    r.Add(new Tok(TK.Comment, s.Substring(st, i - st)));
                } else if (c == '/' && i + 1 < n && s[i + 1] == '*') {
                    int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? n : e + 2;
                    r.Add(new Tok(TK.Comment, s.Substring(st, i - st)));
                } else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'' && (i == 0 || !WordChar(s[i - 1])))) {
                    if (c != '\'') { i++; st = i; }
                    i = Quote(s, i, '\'', '\'');
                    r.Add(new Tok(TK.Str, s.Substring(st, i - st)));
                } else if (c == '[' || c == '"') {
                    i = Quote(s, i, c == '[' ? ']' : '"', c);
                    string q = s.Substring(st, i - st);
                    if (c == '"') q = "[" + q.Substring(1, q.Length - 2).Replace("\"\"", "\"").Replace("]", "]]") + "]";
                    r.Add(new Tok(TK.Quoted, q));
                } else if (c == '@') {
                    i++;
                    while (i < n && (WordChar(s[i]) || s[i] == '@')) i++;
                    r.Add(new Tok(TK.Param, s.Substring(st, i - st).ToLowerInvariant()));
                } else if (c < 0x80 && (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))) {
                    if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X')) { i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++; } else {
                        while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                        if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] == '+' || s[i + 1] == '-')) {
                            i += 2; while (i < n && char.IsDigit(s[i])) i++;
                        }
                    }
                    r.Add(new Tok(TK.Num, s.Substring(st, i - st)));
                } else if (WordStart(c)) {
                    while (i < n && WordChar(s[i])) i++;
                    r.Add(new Tok(TK.Word, s.Substring(st, i - st)));
                } else {
                    string two = i + 1 < n ? s.Substring(i, 2) : "";
                    if (two == "<>" || two == "!=" || two == ">=" || two == "<=" || two == "||" || two == "==" || two == "!<" || two == "!>") i += 2; else i++;
                    r.Add(new Tok(TK.Punct, s.Substring(st, i - st)));
                }
            }
            return r;
        }

        static int Quote(string s, int i, char close, char open) {
            i++;
            while (i < s.Length) {
                if (s[i] == close) { if (i + 1 < s.Length && s[i + 1] == close) { i += 2; continue; } return i + 1; }
                i++;
            }
            return i;
        }

        /// <summary>Splits a script at lines that hold only GO (client-side batch separator).</summary>
        public static IEnumerable<string> SplitGo(string text) {
            var parts = Regex.Split(text, @"^[ \t]*GO[ \t]*(?:\d+)?[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            return parts.Where(p => !string.IsNullOrWhiteSpace(p));
        }

        static readonly string[] StartWords = { "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "EXEC", "EXECUTE", "TRUNCATE", "USE", "PRINT", "DECLARE", "GO", "BEGIN", "COMMIT", "ROLLBACK", "SELECT", "SET" };

        /// <summary>
        /// Splits a batch into statements (comments and white space dropped): at ';' and, as T-SQL
        /// allows, before a keyword that starts a new statement.
        /// </summary>
        public static List<List<Tok>> Split(List<Tok> all) {
            var res = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0; bool sawSelect = false, sawSet = false, sawValues = false;
            void End() { if (cur.Count > 0) res.Add(cur); cur = new List<Tok>(); sawSelect = sawSet = sawValues = false; }
            foreach (var t in all) {
                if (t.K == TK.Ws || t.K == TK.Comment) continue;
                if (t.P("(")) depth++;
                if (t.P(")")) depth--;
                if (depth == 0 && t.P(";")) { End(); continue; }
                if (depth == 0 && cur.Count > 0 && t.K == TK.Word && StartWords.Any(t.Is)) {
                    string first = cur[0].T.ToUpperInvariant();
                    var prev = cur[cur.Count - 1];
                    bool split = true;
                    string w = t.T.ToUpperInvariant();
                    if (prev.IsAny("ON", "FOR", "AFTER", "OF", "UNION", "ALL", "EXCEPT", "INTERSECT", "AS", "DELETE", "UPDATE") || prev.P(",")) split = false;
                    else if (first == "CREATE" && cur.Any(x => x.Is("TRIGGER") || x.Is("PROCEDURE") || x.Is("PROC") || x.Is("FUNCTION"))) split = false;
                    else if (w == "SELECT") {
                        if ((first == "INSERT" && !sawSelect && !sawValues) || (first == "CREATE" && !sawSelect) || (first == "WITH" && !sawSelect)) split = false;
                    } else if (w == "SET") {
                        if (first == "UPDATE" && !sawSet) split = false;
                    } else if (first == "WITH" && !sawSelect && (w == "INSERT" || w == "UPDATE" || w == "DELETE")) split = false;
                    if (split) End();
                }
                if (depth == 0 && t.Is("SELECT")) sawSelect = true;
                if (depth == 0 && t.Is("SET")) sawSet = true;
                if (depth == 0 && t.Is("VALUES")) sawValues = true;
                cur.Add(t);
            }
            End();
            return res;
        }

        static int Close(List<Tok> t, int open) {
            int d = 0;
            for (int i = open; i < t.Count; i++) {
                if (t[i].P("(")) d++;
                else if (t[i].P(")") && --d == 0) return i;
            }
            return t.Count - 1;
        }

        /// <summary>Adds DEFAULT expr to one column definition of a CREATE TABLE text; null when the column is not found.</summary>
        public static string AddColumnDefault(string createSql, string column, string expr) {
            var t = Tokenize(createSql);
            int depth = 0; bool atStart = false;
            for (int i = 0; i < t.Count; i++) {
                if (t[i].K == TK.Ws || t[i].K == TK.Comment) continue;
                if (t[i].P("(")) { if (++depth == 1) { atStart = true; continue; } }
                if (t[i].P(")")) depth--;
                if (depth == 1 && t[i].P(",")) { atStart = true; continue; }
                if (depth == 1 && atStart) {
                    atStart = false;
                    if (!t[i].IsName || !string.Equals(t[i].Name, column, StringComparison.OrdinalIgnoreCase)) continue;
                    int d = 0, k = i + 1;
                    for (; k < t.Count; k++) {
                        if (t[k].P("(")) d++;
                        else if (t[k].P(")")) { if (d == 0) break; d--; } else if (d == 0 && t[k].P(",")) break;
                    }
                    t.Insert(k, new Tok(TK.Word, " DEFAULT " + expr + " "));
                    return string.Concat(t.Select(x => x.T));
                }
            }
            return null;
        }

        public static string Join(IEnumerable<Tok> ts) => string.Join(" ", ts.Select(x => x.T));
        static string Lit(string s) => "'" + s.Replace("'", "''") + "'";

        /// <summary>Translates one T-SQL statement (tokens without white space) to SQLite.</summary>
        public static Stmt Translate(List<Tok> t, string login) {
            if (t.Count == 0) return new Stmt { Kind = StmtKind.Skip };
            string k0 = t[0].K == TK.Word ? t[0].T.ToUpperInvariant() : "";
            if (k0 == "EXEC" || k0 == "EXECUTE") { t = t.Skip(1).ToList(); k0 = t.Count > 0 ? t[0].Name.ToUpperInvariant() : ""; }
            if (k0 == "SET") {
                if (t.Count > 1 && t[1].K == TK.Param) return Err("T-SQL variables are not supported by this SQL Server stand-in");
                if (t.Count > 1 && t[1].Is("FMTONLY")) return new Stmt { Kind = StmtKind.FmtOnly, On = t.Count > 2 && t[2].Is("ON") };
                return new Stmt { Kind = StmtKind.Skip };
            }
            if (k0 == "USE" || k0 == "PRINT" || k0 == "GO") return new Stmt { Kind = StmtKind.Skip };
            if (k0 == "DECLARE") return Err("T-SQL variables are not supported by this SQL Server stand-in");
            if (k0.StartsWith("SP_")) {
                if (k0 == "SP_STORED_PROCEDURES") return new Stmt { Kind = StmtKind.ProcList };
                if (k0 == "SP_RESET_CONNECTION") return new Stmt { Kind = StmtKind.Skip };
                return new Stmt { Kind = StmtKind.Error, Verb = "2812", Sql = $"Could not find stored procedure '{t[0].Name}'." };
            }
            if (k0 == "BEGIN" && t.Count > 1 && t[1].IsAny("TRAN", "TRANSACTION")) return new Stmt { Sql = "BEGIN", Verb = "BEGIN" };
            if (k0 == "COMMIT" || k0 == "ROLLBACK") return new Stmt { Sql = k0, Verb = k0 };
            bool create = k0 == "CREATE" || k0 == "ALTER";
            bool createTable = create && t.Count > 1 && t[1].Is("TABLE");

            var o = new List<Tok>();
            for (int i = 0; i < t.Count; i++) {
                var x = t[i];
                Tok Next(int k) => i + k < t.Count ? t[i + k] : new Tok(TK.Ws, "");
                bool emptyCall = Next(1).P("(") && Next(2).P(")");
                if ((x.Is("dbo") || (x.K == TK.Quoted && x.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase))) && Next(1).P(".")) {
                    if (o.Count >= 2 && o[o.Count - 1].P(".") && o[o.Count - 2].IsName) o.RemoveRange(o.Count - 2, 2);
                    i++; continue;
                }
                if ((x.Is("sys") || x.Is("INFORMATION_SCHEMA")) && Next(1).P(".") && Next(2).IsName) {
                    o.Add(new Tok(TK.Word, x.T.ToLowerInvariant() + "_" + Next(2).Name.ToLowerInvariant())); i += 2; continue;
                }
                if ((x.IsAny("getdate", "sysdatetime") && emptyCall) || x.Is("current_timestamp")) {
                    o.Add(new Tok(TK.Word, "(" + NowExpr + ")")); if (!x.Is("current_timestamp")) i += 2; continue;
                }
                if (x.IsAny("getutcdate", "sysutcdatetime") && emptyCall) { o.Add(new Tok(TK.Word, "(" + UtcNowExpr + ")")); i += 2; continue; }
                if (x.IsAny("system_user", "current_user", "session_user", "user")
                    && !Next(1).P(".") && !(o.Count > 0 && o[o.Count - 1].P("."))) { o.Add(new Tok(TK.Str, Lit(login))); continue; }
                if (x.IsAny("suser_sname", "suser_name", "user_name", "original_login") && emptyCall) { o.Add(new Tok(TK.Str, Lit(login))); i += 2; continue; }
                if (x.Is("scope_identity") && emptyCall) { o.Add(new Tok(TK.Word, "last_insert_rowid()")); i += 2; continue; }
                if (x.K == TK.Param && x.T == "@@identity") { o.Add(new Tok(TK.Word, "last_insert_rowid()")); continue; }
                if (x.K == TK.Param && x.T == "@@rowcount") { o.Add(new Tok(TK.Word, "changes()")); continue; }
                if (x.K == TK.Param && x.T == "@@version") { o.Add(new Tok(TK.Str, "'Microsoft SQL Server 2019 (stand-in on SQLite)'")); continue; }
                if (x.Is("isnull") && Next(1).P("(")) { o.Add(new Tok(TK.Word, "ifnull")); continue; }
                if (x.Is("len") && Next(1).P("(")) { o.Add(new Tok(TK.Word, "length")); continue; }
                if (x.Is("substring") && Next(1).P("(")) { o.Add(new Tok(TK.Word, "substr")); continue; }
                if (x.Is("COLLATE") && Next(1).IsName) {
                    if (Next(1).IsAny("BINARY", "NOCASE", "RTRIM")) o.Add(x); else i++;
                    continue;
                }
                if (x.Is("WITH") && Next(1).P("(")) {
                    int c = Close(t, i + 1);
                    if (!t.Skip(i).Take(c - i).Any(y => y.Is("SELECT"))) { i = c; continue; }
                }
                if (x.P("+") && ((o.Count > 0 && o[o.Count - 1].K == TK.Str) || Next(1).K == TK.Str)) { o.Add(new Tok(TK.Punct, "||")); continue; }
                if (x.P("!<")) { o.Add(new Tok(TK.Punct, ">=")); continue; }
                if (x.P("!>")) { o.Add(new Tok(TK.Punct, "<=")); continue; }
                if (create) {
                    if (x.IsAny("CLUSTERED", "NONCLUSTERED", "ROWGUIDCOL", "SCHEMABINDING") && !Next(1).P(",")) continue;
                    if (x.Is("WITH") && Next(1).Is("SCHEMABINDING")) { i++; continue; }
                    if ((x.Is("ON") || x.IsAny("TEXTIMAGE_ON", "FILESTREAM_ON")) && Next(1).IsName && Next(1).Name.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)) { i++; continue; }
                    if (x.P("(") && Next(1).Is("max") && Next(2).P(")")) { i += 2; continue; }
                    if (x.Is("NOT") && Next(1).Is("FOR") && Next(2).Is("REPLICATION")) { i += 2; continue; }
                    if (x.Is("INCLUDE") && Next(1).P("(")) { i = Close(t, i + 1); continue; }
                }
                o.Add(x);
            }
            if (k0 == "ALTER" && o.Count > 3 && o[1].Is("TABLE")) {
                int def = o.FindIndex(x => x.Is("DEFAULT")), forAt = o.FindLastIndex(x => x.Is("FOR"));
                if (def > 0 && forAt > def && forAt + 1 < o.Count)
                    return new Stmt { Kind = StmtKind.AddDefault, Sql = Join(o.Skip(def + 1).Take(forAt - def - 1)), Table = o[2].Name, Column = o[forAt + 1].Name };
                if (o.Any(x => x.IsAny("FOREIGN", "PRIMARY", "UNIQUE", "CHECK", "NOCHECK"))) {
                    Console.Error.WriteLine("note: ALTER TABLE constraint ignored: " + Join(o));
                    return new Stmt { Kind = StmtKind.Skip };
                }
            }
            o = RewriteTop(o);
            if (createTable) o = RewriteIdentity(o);
            if (k0 == "UPDATE") o = RewriteUpdateFrom(o);
            if (k0 == "DELETE") o = RewriteDeleteFrom(o);
            if (k0 == "DROP" && o.Count > 2 && o[1].Is("INDEX")) {
                int on = o.FindIndex(y => y.Is("ON"));
                if (on > 0) o = o.Take(on).ToList();
                else if (o.Count >= 5 && o[3].P(".")) o = new List<Tok> { o[0], o[1], o[4] };
            }
            string verb = k0;
            if (k0 == "WITH") verb = o.FirstOrDefault(y => y.IsAny("INSERT", "UPDATE", "DELETE"))?.T.ToUpperInvariant() ?? "SELECT";
            return new Stmt { Kind = StmtKind.Sql, Sql = Join(o), Verb = verb };
        }

        static Stmt Err(string m) => new Stmt { Kind = StmtKind.Error, Sql = m, Verb = "50000" };

        /// <summary>SELECT [DISTINCT] TOP n ... becomes SELECT ... LIMIT n at the end of that select.</summary>
        static List<Tok> RewriteTop(List<Tok> t) {
            for (int i = 0; i < t.Count; i++) {
                if (!t[i].Is("SELECT")) continue;
                int j = i + 1;
                if (j < t.Count && t[j].IsAny("DISTINCT", "ALL")) j++;
                if (j >= t.Count || !t[j].Is("TOP")) continue;
                int end = j + 1; string n;
                if (end < t.Count && t[end].P("(")) { int c = Close(t, end); n = Join(t.Skip(end + 1).Take(c - end - 1)); end = c + 1; } else { n = t[end].T; end++; }
                bool percent = end < t.Count && t[end].Is("PERCENT");
                if (percent) end++;
                if (end + 1 < t.Count && t[end].Is("WITH") && t[end + 1].Is("TIES")) end += 2;
                t.RemoveRange(j, end - j);
                if (percent) continue;
                int d = 0, k = j;
                for (; k < t.Count; k++) {
                    if (t[k].P("(")) d++;
                    else if (t[k].P(")")) { if (d == 0) break; d--; }
                }
                t.InsertRange(k, new[] { new Tok(TK.Word, "LIMIT"), new Tok(TK.Word, "(" + n + ")") });
            }
            return t;
        }

        /// <summary>[int] IDENTITY(1,1) becomes INTEGER PRIMARY KEY AUTOINCREMENT; other primary keys become UNIQUE.</summary>
        static List<Tok> RewriteIdentity(List<Tok> t) {
            int id = t.FindIndex(x => x.Is("IDENTITY"));
            if (id < 0) return t;
            int start = id;
            for (int d = 0; start > 0; start--) {
                if (t[start - 1].P(")")) d++;
                else if (t[start - 1].P("(")) { if (d == 0) break; d--; } else if (t[start - 1].P(",") && d == 0) break;
            }
            int idEnd = id + 1 < t.Count && t[id + 1].P("(") ? Close(t, id + 1) : id;
            int colEnd = idEnd + 1;
            for (int d = 0; colEnd < t.Count; colEnd++) {
                if (t[colEnd].P("(")) d++;
                else if (t[colEnd].P(")")) { if (d == 0) break; d--; } else if (t[colEnd].P(",") && d == 0) break;
            }
            var rest = t.Skip(idEnd + 1).Take(colEnd - idEnd - 1).ToList();
            for (int i = 0; i + 1 < rest.Count; i++) if (rest[i].Is("PRIMARY") && rest[i + 1].Is("KEY")) { rest.RemoveRange(i, 2); i--; }
            var after = t.Skip(colEnd).ToList();
            for (int i = 0; i + 1 < after.Count; i++) if (after[i].Is("PRIMARY") && after[i + 1].Is("KEY")) after.RemoveAt(i + 1);
            for (int i = 0; i < after.Count; i++) if (after[i].Is("PRIMARY")) after[i] = new Tok(TK.Word, "UNIQUE");
            var r = t.Take(start + 1).ToList();
            r.Add(new Tok(TK.Word, "INTEGER PRIMARY KEY AUTOINCREMENT"));
            r.AddRange(rest); r.AddRange(after);
            return r;
        }

        static readonly string[] NotAlias = { "ON", "LEFT", "RIGHT", "INNER", "OUTER", "FULL", "CROSS", "JOIN", "WHERE", "GROUP", "ORDER", "WITH", "OPTION" };

        /// <summary>Finds the table reference for name in a FROM clause: (real table, name to use inside).</summary>
        static (string table, string refName) FindRef(List<Tok> from, string name) {
            int d = 0;
            for (int i = 0; i < from.Count; i++) {
                if (from[i].P("(")) d++;
                if (from[i].P(")")) d--;
                if (d != 0 || !from[i].IsName) continue;
                bool tablePos = i == 0 || from[i - 1].Is("JOIN") || from[i - 1].P(",");
                if (!tablePos) continue;
                int j = i; while (j + 2 < from.Count && from[j + 1].P(".") && from[j + 2].IsName) j += 2;
                string table = from[j].T;
                string alias = null;
                int a = j + 1;
                if (a < from.Count && from[a].Is("AS")) a++;
                if (a < from.Count && from[a].IsName && !NotAlias.Any(from[a].Is)) alias = from[a].T;
                if (Same(alias, name) || (alias == null && Same(from[j].T, name)) || (Same(from[j].T, name) && alias != null))
                    return (table, alias ?? table);
            }
            return (null, null);
        }

        static bool Same(string a, string b) => a != null && b != null &&
            string.Equals(new Tok(a.StartsWith("[") ? TK.Quoted : TK.Word, a).Name, new Tok(b.StartsWith("[") ? TK.Quoted : TK.Word, b).Name, StringComparison.OrdinalIgnoreCase);

        static int TopIndex(List<Tok> t, int from, string w) {
            int d = 0;
            for (int i = from; i < t.Count; i++) {
                if (t[i].P("(")) d++;
                else if (t[i].P(")")) d--;
                else if (d == 0 && t[i].Is(w)) return i;
            }
            return -1;
        }

        /// <summary>
        /// UPDATE t SET c = e FROM t x JOIN ... WHERE w  becomes
        /// UPDATE t AS __mmu SET c = (SELECT e FROM t x JOIN ... WHERE x.rowid = __mmu.rowid AND (w))
        /// WHERE rowid IN (SELECT x.rowid FROM t x JOIN ... WHERE w).
        /// </summary>
        static List<Tok> RewriteUpdateFrom(List<Tok> t) {
            int set = TopIndex(t, 1, "SET");
            int from = set < 0 ? -1 : TopIndex(t, set, "FROM");
            if (from < 0) return t;
            int where = TopIndex(t, from, "WHERE");
            string target = Join(t.Skip(1).Take(set - 1));
            var fromTs = t.Skip(from + 1).Take((where < 0 ? t.Count : where) - from - 1).ToList();
            var whereTs = where < 0 ? new List<Tok>() : t.Skip(where + 1).ToList();
            var (table, refName) = FindRef(fromTs, t[set - 1].T);
            if (table == null) throw new InvalidOperationException($"UPDATE ... FROM: the target {target} is not found in the FROM clause");
            string f = Join(fromTs), w = whereTs.Count > 0 ? " AND (" + Join(whereTs) + ")" : "";
            var sets = new List<string>();
            var assign = t.Skip(set + 1).Take(from - set - 1).ToList();
            int d = 0, st = 0;
            for (int i = 0; i <= assign.Count; i++) {
                if (i < assign.Count && assign[i].P("(")) d++;
                if (i < assign.Count && assign[i].P(")")) d--;
                if (i == assign.Count || (d == 0 && assign[i].P(","))) {
                    var one = assign.Skip(st).Take(i - st).ToList();
                    int eq = one.FindIndex(x => x.P("="));
                    string col = one[eq - 1].T;
                    sets.Add($"{col} = (SELECT {Join(one.Skip(eq + 1))} FROM {f} WHERE {refName}.rowid = __mmu.rowid{w})");
                    st = i + 1;
                }
            }
            string sql = $"UPDATE {table} AS __mmu SET {string.Join(", ", sets)} WHERE __mmu.rowid IN (SELECT {refName}.rowid FROM {f}" +
                (whereTs.Count > 0 ? " WHERE " + Join(whereTs) : "") + ")";
            return new List<Tok> { new Tok(TK.Word, sql) };
        }

        /// <summary>DELETE [FROM] t FROM t x JOIN ... WHERE w becomes DELETE FROM t WHERE rowid IN (SELECT x.rowid ...).</summary>
        static List<Tok> RewriteDeleteFrom(List<Tok> t) {
            int i = 1;
            if (i < t.Count && t[i].Is("FROM")) i++;
            int from = TopIndex(t, i, "FROM");
            if (from < 0) return t;
            int where = TopIndex(t, from, "WHERE");
            var fromTs = t.Skip(from + 1).Take((where < 0 ? t.Count : where) - from - 1).ToList();
            var (table, refName) = FindRef(fromTs, t[from - 1].T);
            if (table == null) throw new InvalidOperationException("DELETE ... FROM: the target is not found in the FROM clause");
            string sql = $"DELETE FROM {table} WHERE rowid IN (SELECT {refName}.rowid FROM {Join(fromTs)}" +
                (where < 0 ? "" : " WHERE " + Join(t.Skip(where + 1))) + ")";
            return new List<Tok> { new Tok(TK.Word, sql) };
        }
    }
}
