// Stand-in for Microsoft Excel's interop assembly (not Excel itself): in-memory workbook model, no formula evaluation.
// This file: Workbook, the Sheets collection, Names and Name (workbook-level and sheet-level defined names).
using System;
using System.Collections;
using System.Collections.Generic;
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
            Names = new Names(this);
        }

        /// <summary>File name with extension ("Book1" / "tmpl1" while unsaved).</summary>
        public string Name { get; private set; }
        /// <summary>Full path as the caller gave it to Open/SaveAs (the Name while unsaved).</summary>
        public string FullName { get; private set; }
        public XlFileFormat FileFormat { get; private set; }
        public Sheets Worksheets { get; }
        public Sheets Sheets => Worksheets;
        /// <summary>All defined names: workbook-level ones and every sheet's ("Sheet!name").</summary>
        public Names Names { get; }

        internal Worksheet ActiveSheet
        {
            get => activeSheet != null && sheets.Contains(activeSheet) ? activeSheet : sheets.FirstOrDefault();
            set => activeSheet = value;
        }

        internal void SetIdentity(string fullName, string unsavedName, XlFileFormat format)
        {
            FileFormat = format;
            if (fullName == null) { Name = FullName = unsavedName; ioPath = null; return; }
            string io = Xl.IoPath(fullName);
            FullName = System.IO.Path.IsPathRooted(io) ? fullName : System.IO.Path.GetFullPath(io);
            Name = FullName.Substring(FullName.LastIndexOfAny(new[] { '/', '\\' }) + 1);
            ioPath = System.IO.Path.GetFullPath(io);
        }

        internal static XlFileFormat FormatFromExtension(string path)
            => System.IO.Path.GetExtension(path).ToLowerInvariant() == ".xltx" ? XlFileFormat.xlOpenXMLTemplate : XlFileFormat.xlOpenXMLWorkbook;

        internal void Activate() => app.ActiveWorkbook = this;

        public void Save()
        {
            if (ioPath == null) throw Xl.Error("Workbook '" + Name + "' has no file yet; use SaveAs.");
            Ooxml.Save(this, ioPath, FileFormat);
        }

        /// <summary>Writes the workbook to Filename in FileFormat and makes that its identity.</summary>
        public void SaveAs(object Filename, object FileFormat)
        {
            SetIdentity(Filename.ToString(), null, (XlFileFormat)Xl.ToInt(FileFormat));
            Save();
        }

        /// <summary>Writes a copy to Filename; the workbook keeps its own name and path.</summary>
        public void SaveCopyAs(object Filename)
        {
            string io = System.IO.Path.GetFullPath(Xl.IoPath(Filename.ToString()));
            Ooxml.Save(this, io, FormatFromExtension(io));
        }

        /// <summary>Removes the workbook from Application.Workbooks without saving.</summary>
        public void Close(object SaveChanges = null) => app.books.Remove(this);

        internal Worksheet SheetByName(string name)
            => sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Resolves a reference text ("=データ!$A$1:$C$3") to a range; null if it is no reference.</summary>
        internal Range ResolveReference(string text)
        {
            Worksheet ws = SheetByName(Xl.SplitSheet(text.TrimStart('='), out string addr));
            return ws != null && Xl.TryParseArea(addr, out Rect r) ? new Range(ws, r) : null;
        }

        /// <summary>After a sheet is renamed, references "Old!" in defined names become "New!" (as Excel does).</summary>
        internal void RenameReferences(string oldName, string newName)
        {
            var rx = new Regex(@"(?<![\p{L}\p{N}_.])" + Regex.Escape(oldName) + "!");
            foreach (var n in names) n.RefersTo = rx.Replace(n.RefersTo, (newName + "!").Replace("$", "$$"));
        }
    }

    /// <summary>A workbook's sheets (or a selected subset of them), 1-based.</summary>
    public class Sheets : IEnumerable<Worksheet>
    {
        readonly Workbook wb;
        readonly List<Worksheet> subset;
        internal Sheets(Workbook wb, List<Worksheet> subset) { this.wb = wb; this.subset = subset; }
        List<Worksheet> L => subset ?? wb.sheets;

        public int Count => L.Count;

        [IndexerName("_Default")] public Worksheet this[int Index] => Index >= 1 && Index <= L.Count ? L[Index - 1] : throw Xl.Error("Sheet index out of range: " + Index);
        /// <summary>By name (case-insensitive).</summary>
        [IndexerName("_Default")] public Worksheet this[string Index]
            => L.FirstOrDefault(x => string.Equals(x.Name, Index, StringComparison.OrdinalIgnoreCase)) ?? throw Xl.Error("Sheet not found: " + Index);
        /// <summary>Several sheets by name, e.g. <c>wb.Sheets[new[] {"a", "b"}]</c>.</summary>
        [IndexerName("_Default")] public Sheets this[string[] Index] => new Sheets(wb, Index.Select(n => this[n]).ToList());

        /// <summary>Inserts a new empty sheet "SheetN" after After (default: before the active sheet) and makes it active.</summary>
        public Worksheet Add(object After = null)
        {
            int pos = After is Worksheet a ? wb.sheets.IndexOf(a) + 1 : Math.Max(0, wb.sheets.IndexOf(wb.ActiveSheet));
            int i = 1;
            while (wb.SheetByName("Sheet" + i) != null) i++;
            var ws = new Worksheet(wb, "Sheet" + i);
            wb.sheets.Insert(pos, ws);
            ws.Activate();
            return ws;
        }

        /// <summary>Selecting a group of sheets activates the first of them.</summary>
        public void Select() { if (L.Count > 0) L[0].Activate(); }

        public IEnumerator<Worksheet> GetEnumerator() => L.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A defined name. Sheet-level names show as "Sheet!name".</summary>
    public interface Name
    {
        string Name { get; }
        /// <summary>The range the name refers to; throws if it refers to no range.</summary>
        Range RefersToRange { get; }
        void Delete();
    }

    internal sealed class NameItem : Name
    {
        internal readonly Workbook Book;
        internal readonly Worksheet Scope;
        internal readonly string Bare;
        /// <summary>The definition, e.g. "=データ!$A$1:$Z$10".</summary>
        internal string RefersTo;
        internal NameItem(Workbook wb, Worksheet scope, string bare, string refersTo)
        {
            Book = wb; Scope = scope; Bare = bare; RefersTo = refersTo;
        }

        public string Name => Scope == null ? Bare : Scope.Name + "!" + Bare;
        public Range RefersToRange
            => Book.ResolveReference(RefersTo) ?? throw Xl.Error("Name '" + Name + "' does not refer to a range: " + RefersTo);
        public void Delete() => Book.names.Remove(this);
    }

    /// <summary>A workbook's defined names.</summary>
    public class Names : IEnumerable<Name>
    {
        readonly Workbook wb;
        internal Names(Workbook wb) { this.wb = wb; }

        /// <summary>By name ("mm50Data", "Sheet!mm50Data"); throws if there is none.</summary>
        public Name Item(object Index, object IndexLocal = null, object RefersTo = null)
            => wb.names.FirstOrDefault(n => string.Equals(n.Name, Index as string, StringComparison.OrdinalIgnoreCase))
                ?? throw Xl.Error("No such name: " + Index);

        /// <summary>Adds (or redefines) a name. RefersTo is a reference text ("=データ!$A$1:$Z$10") or a Range.
        /// "Sheet!name" makes a sheet-level name.</summary>
        public Name Add(object Name, object RefersTo)
        {
            string sheetName = Xl.SplitSheet(Name.ToString(), out string bare);
            Worksheet sc = sheetName == null ? null : wb.SheetByName(sheetName) ?? throw Xl.Error("No sheet " + sheetName);
            string def = RefersTo is Range r ? "=" + r.Sheet.Name + "!" + Xl.Address(r.Areas[0]) : RefersTo.ToString();
            var item = wb.names.FirstOrDefault(n => n.Scope == sc && string.Equals(n.Bare, bare, StringComparison.OrdinalIgnoreCase));
            if (item == null) wb.names.Add(item = new NameItem(wb, sc, bare, def));
            else item.RefersTo = def;
            return item;
        }

        public IEnumerator<Name> GetEnumerator() => wb.names.Cast<Name>().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
