// Stand-in for Microsoft Excel's interop assembly (not Excel itself): in-memory workbook model, no formula evaluation.
// This file: Workbook, the Sheets collection, Names and Name (workbook-level and sheet-level defined names).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>A workbook: ordered sheets and defined names, opened from and saved to plain OOXML files.</summary>
    public class Workbook
    {
        internal readonly Application app;
        internal readonly List<Worksheet> sheets = new List<Worksheet>();
        internal readonly List<NameItem> names = new List<NameItem>();
        internal string ioPath;
        Worksheet activeSheet;

        internal Workbook(Application app)
        {
            this.app = app;
            Worksheets = new Sheets(this, null);
            Names = new Names(this, null);
        }

        public Application Application => app;
        public Application Parent => app;
        /// <summary>File name with extension ("Book1" / "tmpl1" while unsaved).</summary>
        public string Name { get; private set; }
        /// <summary>Full path as the caller gave it to Open/SaveAs (the Name while unsaved).</summary>
        public string FullName { get; private set; }
        /// <summary>Folder part of FullName ("" while unsaved).</summary>
        public string Path { get; private set; }
        public XlFileFormat FileFormat { get; private set; }
        public Sheets Worksheets { get; }
        public Sheets Sheets => Worksheets;
        /// <summary>All defined names: workbook-level ones and every sheet's ("Sheet!name").</summary>
        public Names Names { get; }

        public Worksheet ActiveSheet
        {
            get => activeSheet != null && sheets.Contains(activeSheet) ? activeSheet : sheets.FirstOrDefault();
            internal set => activeSheet = value;
        }

        internal void SetIdentity(string fullName, string unsavedName, XlFileFormat format)
        {
            FileFormat = format;
            if (fullName == null) { Name = FullName = unsavedName; Path = ""; ioPath = null; return; }
            string io = Xl.IoPath(fullName);
            FullName = System.IO.Path.IsPathRooted(io) ? fullName : System.IO.Path.GetFullPath(io);
            int cut = FullName.LastIndexOfAny(new[] { '/', '\\' });
            Name = FullName.Substring(cut + 1);
            Path = cut > 0 ? FullName.Substring(0, cut) : "";
            ioPath = System.IO.Path.GetFullPath(io);
        }

        internal static XlFileFormat FormatFromExtension(string path)
        {
            switch (System.IO.Path.GetExtension(path).ToLowerInvariant())
            {
                case ".xltx": return XlFileFormat.xlOpenXMLTemplate;
                case ".xltm": return XlFileFormat.xlOpenXMLTemplateMacroEnabled;
                case ".xlsm": return XlFileFormat.xlOpenXMLWorkbookMacroEnabled;
                default: return XlFileFormat.xlOpenXMLWorkbook;
            }
        }

        public void Activate() => app.ActiveWorkbook = this;

        public void Save()
        {
            if (ioPath == null) throw Xl.Error("Workbook '" + Name + "' has no file yet; use SaveAs.");
            Ooxml.Save(this, ioPath, FileFormat);
        }

        /// <summary>Writes the workbook to Filename and makes that its identity; the format follows FileFormat or the extension.</summary>
        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null,
            object Local = null)
        {
            string file = Xl.IsMissing(Filename) ? FullName : Filename.ToString();
            var fmt = Xl.IsMissing(FileFormat) ? FormatFromExtension(Xl.IoPath(file)) : (XlFileFormat)Xl.ToInt(FileFormat);
            SetIdentity(file, null, fmt);
            Save();
        }

        /// <summary>Writes a copy to Filename; the workbook keeps its own name and path.</summary>
        public void SaveCopyAs(object Filename = null)
        {
            string io = System.IO.Path.GetFullPath(Xl.IoPath(Filename.ToString()));
            Ooxml.Save(this, io, FormatFromExtension(io));
        }

        /// <summary>Removes the workbook from Application.Workbooks; SaveChanges true saves first (to Filename if given).</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is bool b && b)
            {
                if (!Xl.IsMissing(Filename)) SaveAs(Filename); else Save();
            }
            app.books.Remove(this);
        }

        internal Worksheet SheetByName(string name)
            => sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Resolves a reference text ("=データ!$A$1:$C$3", "$A$1", "'a b'!A1,B2") to a range; null if it is no reference.</summary>
        internal Range ResolveReference(string text, Worksheet defaultSheet)
        {
            if (string.IsNullOrEmpty(text)) return null;
            text = text.TrimStart('=').Trim();
            Worksheet ws = null;
            var areas = new List<Rect>();
            foreach (string part in SplitTopLevel(text, ','))
            {
                string sheetName = Xl.SplitSheet(part.Trim(), out string addr);
                Worksheet s = sheetName == null ? (ws ?? defaultSheet ?? ActiveSheet) : SheetByName(sheetName);
                if (s == null || (ws != null && s != ws) || !Xl.TryParseArea(addr, out Rect r)) return null;
                ws = s;
                areas.Add(r);
            }
            return ws == null ? null : new Range(ws, areas);
        }

        static IEnumerable<string> SplitTopLevel(string s, char sep)
        {
            int start = 0; bool q = false;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\'') q = !q;
                else if (s[i] == sep && !q) { yield return s.Substring(start, i - start); start = i + 1; }
            }
            yield return s.Substring(start);
        }

        /// <summary>After a sheet is renamed, references "Old!" in names and formulas become "New!" (as Excel does).</summary>
        internal void RenameReferences(string oldName, string newName)
        {
            var rx = new Regex(@"(?<![\p{L}\p{N}_.'])" + Regex.Escape(Xl.QuoteSheet(oldName)) + "!");
            string rep = Xl.QuoteSheet(newName) + "!";
            foreach (var n in names) n.RefersTo = rx.Replace(n.RefersTo, rep.Replace("$", "$$"));
            foreach (var s in sheets)
                foreach (var c in s.cells.Values)
                    if (c.Formula != null) c.Formula = rx.Replace(c.Formula, rep.Replace("$", "$$"));
        }
    }

    /// <summary>A workbook's sheets (or a selected subset of them), 1-based.</summary>
    public class Sheets : IEnumerable<Worksheet>
    {
        readonly Workbook wb;
        readonly List<Worksheet> subset;
        internal Sheets(Workbook wb, List<Worksheet> subset) { this.wb = wb; this.subset = subset; }
        List<Worksheet> L => subset ?? wb.sheets;

        public Workbook Parent => wb;
        public Application Application => wb.app;
        public int Count => L.Count;

        [IndexerName("_Default")] public Worksheet this[int Index] => Item(Index);
        [IndexerName("_Default")] public Worksheet this[string Index] => Item(Index);
        [IndexerName("_Default")] public Worksheet this[object Index] => Item(Index);
        /// <summary>Several sheets by name, e.g. <c>wb.Sheets[new[] {"a", "b"}]</c>.</summary>
        [IndexerName("_Default")] public Sheets this[string[] Index] => new Sheets(wb, Index.Select(n => Item(n)).ToList());

        /// <summary>By 1-based index or by name (case-insensitive).</summary>
        public Worksheet Item(object Index)
        {
            if (Index is string s)
                return L.FirstOrDefault(x => string.Equals(x.Name, s, StringComparison.OrdinalIgnoreCase))
                    ?? throw Xl.Error("Sheet not found: " + s);
            int i = Xl.ToInt(Index);
            if (i < 1 || i > L.Count) throw Xl.Error("Sheet index out of range: " + i);
            return L[i - 1];
        }

        /// <summary>Inserts Count new empty sheets "SheetN" before Before / after After (default: before the active sheet); returns the last one, now active.</summary>
        public Worksheet Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int n = Xl.IsMissing(Count) ? 1 : Xl.ToInt(Count);
            int pos = Before is Worksheet b ? wb.sheets.IndexOf(b)
                : After is Worksheet a ? wb.sheets.IndexOf(a) + 1
                : Math.Max(0, wb.sheets.IndexOf(wb.ActiveSheet));
            Worksheet last = null;
            for (int k = 0; k < n; k++)
            {
                int i = 1;
                while (wb.SheetByName("Sheet" + i) != null) i++;
                last = new Worksheet(wb, "Sheet" + i);
                wb.sheets.Insert(pos++, last);
            }
            last?.Activate();
            return last;
        }

        /// <summary>Selecting a group of sheets activates the first of them.</summary>
        public void Select(object Replace = null) { if (L.Count > 0) L[0].Activate(); }

        public IEnumerator<Worksheet> GetEnumerator() => L.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A defined name. Sheet-level names show as "Sheet!name".</summary>
    public interface Name
    {
        string Name { get; set; }
        /// <summary>The definition, e.g. "=データ!$A$1:$Z$10".</summary>
        string RefersTo { get; set; }
        /// <summary>The range the name refers to; throws if it refers to no range.</summary>
        Range RefersToRange { get; }
        bool Visible { get; set; }
        void Delete();
    }

    internal sealed class NameItem : Name
    {
        internal readonly Workbook Book;
        internal Worksheet Scope;
        internal string Bare;
        internal NameItem(Workbook wb, Worksheet scope, string bare, string refersTo)
        {
            Book = wb; Scope = scope; Bare = bare; RefersTo = refersTo;
        }

        public string Name
        {
            get => Scope == null ? Bare : Xl.QuoteSheet(Scope.Name) + "!" + Bare;
            set { Xl.SplitSheet(value, out string rest); Bare = rest; }
        }
        public string RefersTo { get; set; }
        public bool Visible { get; set; } = true;
        public Range RefersToRange
            => Book.ResolveReference(RefersTo, Scope) ?? throw Xl.Error("Name '" + Name + "' does not refer to a range: " + RefersTo);
        public void Delete() => Book.names.Remove(this);
    }

    /// <summary>Defined names: a workbook's (all of them) or a worksheet's (its sheet-level names only).</summary>
    public class Names : IEnumerable<Name>
    {
        readonly Workbook wb;
        readonly Worksheet scope;
        internal Names(Workbook wb, Worksheet scope) { this.wb = wb; this.scope = scope; }
        IEnumerable<NameItem> Items => scope == null ? wb.names : wb.names.Where(n => n.Scope == scope);

        public object Parent => (object)scope ?? wb;
        public int Count => Items.Count();

        /// <summary>By 1-based index or by name ("mm50Data", "Sheet!mm50Data"); throws if there is none.</summary>
        public Name Item(object Index = null, object IndexLocal = null, object RefersTo = null)
            => Find(Index, IndexLocal, RefersTo) ?? throw Xl.Error("No such name: " + (Index ?? IndexLocal ?? RefersTo));

        internal NameItem Find(object index, object indexLocal = null, object refersTo = null)
        {
            if (Xl.IsMissing(index)) index = indexLocal;
            if (Xl.IsMissing(index)) return null;
            if (!(index is string s)) return Items.Skip(Xl.ToInt(index) - 1).FirstOrDefault();
            var all = Items.ToList();
            var cmp = StringComparison.OrdinalIgnoreCase;
            return all.FirstOrDefault(n => string.Equals(n.Name, s, cmp))
                ?? all.FirstOrDefault(n => n.Scope == null && string.Equals(n.Bare, s, cmp))
                ?? all.FirstOrDefault(n => n.Scope != null && n.Scope == (scope ?? wb.ActiveSheet) && string.Equals(n.Bare, s, cmp));
        }

        /// <summary>Adds (or redefines) a name. RefersTo is a formula text ("=データ!$A$1:$Z$10") or a Range.
        /// "Sheet!name", or adding through Worksheet.Names, makes a sheet-level name.</summary>
        public Name Add(object Name = null, object RefersTo = null, object Visible = null, object MacroType = null,
            object ShortcutKey = null, object Category = null, object NameLocal = null, object RefersToLocal = null,
            object CategoryLocal = null, object RefersToR1C1 = null, object RefersToR1C1Local = null)
        {
            string full = (Xl.IsMissing(Name) ? NameLocal : Name)?.ToString() ?? throw Xl.Error("Name is required.");
            string sheetName = Xl.SplitSheet(full, out string bare);
            Worksheet sc = sheetName != null ? wb.SheetByName(sheetName) ?? throw Xl.Error("No sheet " + sheetName) : scope;
            string def = DefinitionText(Xl.IsMissing(RefersTo) ? RefersToLocal : RefersTo);
            var item = wb.names.FirstOrDefault(n => n.Scope == sc && string.Equals(n.Bare, bare, StringComparison.OrdinalIgnoreCase));
            if (item == null) wb.names.Add(item = new NameItem(wb, sc, bare, def));
            else item.RefersTo = def;
            if (Visible is bool v) item.Visible = v;
            return item;
        }

        internal static string DefinitionText(object refersTo)
        {
            switch (refersTo)
            {
                case Range r:
                    return "=" + string.Join(",", r.Areas.Select(a => Xl.QuoteSheet(r.Sheet.Name) + "!" + Xl.Address(a)));
                case string s:
                    return s.StartsWith("=") ? s : "=" + s;
                case null: return "=";
                default: return "=" + Xl.Text(Xl.Normalize(refersTo));
            }
        }

        public IEnumerator<Name> GetEnumerator() => Items.Cast<Name>().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
