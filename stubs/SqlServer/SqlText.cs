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
        public bool P(string p) => K == TK.Punct && T == p;
        public bool IsName => K == TK.Word || K == TK.Quoted;
        public string Name => K == TK.Quoted ? T.Substring(1, T.Length - 2).Replace("]]", "]").Replace("\"\"", "\"") : T;
        public override string ToString() => T;
    }

    public enum StmtKind { Sql, Skip, ProcList, Error }

    public sealed class Stmt {
        public StmtKind Kind; public string Sql; public string Verb = "";
    }

    public static class SqlText {
        public const string NowExpr = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";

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
                    if (two == "<>" || two == "!=" || two == ">=" || two == "<=" || two == "||" || two == "==") i += 2; else i++;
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
            // A repeat count after GO is matched and thrown away, so the batch runs once, whereas
            // sqlcmd and SSMS run a batch followed by GO n that many times.
            var parts = Regex.Split(text, @"^[ \t]*GO[ \t]*(?:\d+)?[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            return parts.Where(p => !string.IsNullOrWhiteSpace(p));
        }

        /// <summary>Splits a batch into statements at ';' (comments and white space dropped).</summary>
        public static List<List<Tok>> Split(List<Tok> all) {
            // Only a top-level ';' ends a statement here, so T-SQL statements written one after
            // another in a batch without semicolons stay together as one statement, whereas SQL
            // Server separates them itself.
            var res = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            void End() { if (cur.Count > 0) res.Add(cur); cur = new List<Tok>(); }
            foreach (var t in all) {
                if (t.K == TK.Ws || t.K == TK.Comment) continue;
                if (t.P("(")) depth++;
                if (t.P(")")) depth--;
                if (depth == 0 && t.P(";")) { End(); continue; }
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

        public static string Join(IEnumerable<Tok> ts) => string.Join(" ", ts.Select(x => x.T));
        static string Lit(string s) => "'" + s.Replace("'", "''") + "'";

        /// <summary>Translates one T-SQL statement (tokens without white space) to SQLite.</summary>
        public static Stmt Translate(List<Tok> t, string login) {
            if (t.Count == 0) return new Stmt { Kind = StmtKind.Skip };
            string k0 = t[0].K == TK.Word ? t[0].T.ToUpperInvariant() : "";
            if (k0 == "EXEC" || k0 == "EXECUTE") { t = t.Skip(1).ToList(); k0 = t.Count > 0 ? t[0].Name.ToUpperInvariant() : ""; }
            // Any procedure whose name starts with sp_, other than the two handled below, gives
            // error 2812, whereas SQL Server runs its own system procedures.
            if (k0.StartsWith("SP_")) {
                if (k0 == "SP_STORED_PROCEDURES") return new Stmt { Kind = StmtKind.ProcList };
                if (k0 == "SP_RESET_CONNECTION") return new Stmt { Kind = StmtKind.Skip };
                return new Stmt { Kind = StmtKind.Error, Verb = "2812", Sql = $"Could not find stored procedure '{t[0].Name}'." };
            }
            bool create = k0 == "CREATE";
            bool createTable = create && t.Count > 1 && t[1].Is("TABLE");

            var o = new List<Tok>();
            for (int i = 0; i < t.Count; i++) {
                var x = t[i];
                Tok Next(int k) => i + k < t.Count ? t[i + k] : new Tok(TK.Ws, "");
                bool emptyCall = Next(1).P("(") && Next(2).P(")");
                // GETDATE() becomes a local-time text timestamp built by SQLite, not a datetime
                // value as SQL Server returns.
                if (x.Is("getdate") && emptyCall) { o.Add(new Tok(TK.Word, "(" + NowExpr + ")")); i += 2; continue; }
                if (x.Is("system_user")) { o.Add(new Tok(TK.Str, Lit(login))); continue; }
                // SUSER_SNAME is replaced only when it is called with no argument; a call with a
                // sid argument is passed on unchanged.
                if (x.Is("suser_sname") && emptyCall) { o.Add(new Tok(TK.Str, Lit(login))); i += 2; continue; }
                if (x.Is("substring") && Next(1).P("(")) { o.Add(new Tok(TK.Word, "substr")); continue; }
                // In CREATE statements every (max) is dropped, so nvarchar(max) and varbinary(max)
                // are left without a length.
                if (create && x.P("(") && Next(1).Is("max") && Next(2).P(")")) { i += 2; continue; }
                o.Add(x);
            }
            if (createTable) o = RewriteIdentity(o);
            if (k0 == "UPDATE") o = RewriteUpdateFrom(o);
            return new Stmt { Kind = StmtKind.Sql, Sql = Join(o), Verb = k0 };
        }

        /// <summary>[int] IDENTITY(1,1) becomes INTEGER PRIMARY KEY AUTOINCREMENT; other primary keys become UNIQUE.</summary>
        static List<Tok> RewriteIdentity(List<Tok> t) {
            // The seed and increment inside IDENTITY(...) are dropped, so keys start at 1 and step
            // by 1 whatever SQL Server would use. Only the first IDENTITY column in the statement
            // is rewritten.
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
            // The target must be named in the FROM clause, by table name or alias, or this throws,
            // while SQL Server also accepts an UPDATE ... FROM whose target is not listed there.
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
    }
}
