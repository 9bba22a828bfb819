// Stand-in for Microsoft Excel's interop assembly (not Excel itself): in-memory workbook model, no formula evaluation.
// This file: Application (no process, no window) and the Workbooks collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>The application object; <c>new Application()</c> starts nothing, it only holds workbooks.</summary>
    public class Application
    {
        internal readonly List<Workbook> books = new List<Workbook>();
        internal int bookCounter;
        internal readonly Dictionary<string, int> templateCounters = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        Workbook active;

        public Application() { Workbooks = new Workbooks(this); }

        public Workbooks Workbooks { get; }
        public Application Parent => this;
        public string Version { get; set; } = "16.0";
        public string Name => "Microsoft Excel";
        public bool Visible { get; set; }
        public bool ScreenUpdating { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        public XlMousePointer Cursor { get; set; } = XlMousePointer.xlDefault;

        public Workbook ActiveWorkbook
        {
            get => active != null && books.Contains(active) ? active : books.LastOrDefault();
            internal set => active = value;
        }

        public Worksheet ActiveSheet => ActiveWorkbook?.ActiveSheet;
        public Sheets Worksheets => ActiveWorkbook?.Worksheets;
        public Sheets Sheets => ActiveWorkbook?.Sheets;

        /// <summary>The active cell of the active sheet (null without a workbook). A host sets it with Range.Select()/Activate().</summary>
        public Range ActiveCell => ActiveSheet?.ActiveCellRange;

        /// <summary>The selection of the active sheet (a Range, or null without a workbook).</summary>
        public object Selection => ActiveSheet?.SelectionRange;

        /// <summary>Closes every workbook without saving.</summary>
        public void Quit()
        {
            foreach (var wb in books.ToList()) wb.Close(false);
        }
    }

    /// <summary>The open workbooks, 1-based.</summary>
    public class Workbooks : IEnumerable<Workbook>
    {
        readonly Application app;
        internal Workbooks(Application app) { this.app = app; }

        public Application Application => app;
        public Application Parent => app;
        public int Count => app.books.Count;

        [System.Runtime.CompilerServices.IndexerName("_Default")] public Workbook this[object Index] => Item(Index);

        public Workbook Item(object Index)
        {
            if (Index is string s)
                return app.books.FirstOrDefault(b => string.Equals(b.Name, s, StringComparison.OrdinalIgnoreCase))
                    ?? throw Xl.Error("Workbook not found: " + s);
            int i = Xl.ToInt(Index);
            if (i < 1 || i > app.books.Count) throw Xl.Error("Workbook index out of range: " + i);
            return app.books[i - 1];
        }

        /// <summary>A new workbook with one sheet "Sheet1", or (Template = a file path) a new unsaved workbook from that file.</summary>
        public Workbook Add(object Template = null)
        {
            if (Template is string path) return OpenFile(path, asTemplateCopy: true);
            var wb = new Workbook(app);
            wb.SetIdentity(null, "Book" + (++app.bookCounter), XlFileFormat.xlOpenXMLWorkbook);
            wb.sheets.Add(new Worksheet(wb, "Sheet1"));
            return Register(wb);
        }

        /// <summary>Loads a workbook file. A template (.xltx/.xltm) opens as a new unsaved copy unless Editable is true.
        /// Opening a path that is already open returns that workbook.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null,
            object Delimiter = null, object Editable = null, object Notify = null, object Converter = null, object AddToMru = null,
            object Local = null, object CorruptLoad = null)
        {
            string ext = Path.GetExtension(Xl.IoPath(Filename)).ToLowerInvariant();
            bool template = ext == ".xltx" || ext == ".xltm";
            bool editable = Editable is bool e && e;
            if (!(template && !editable))
            {
                string full = Path.GetFullPath(Xl.IoPath(Filename));
                var open = app.books.FirstOrDefault(b => b.ioPath != null && string.Equals(b.ioPath, full, StringComparison.Ordinal));
                if (open != null) { open.Activate(); return open; }
            }
            return OpenFile(Filename, template && !editable);
        }

        Workbook OpenFile(string filename, bool asTemplateCopy)
        {
            string io = Xl.IoPath(filename);
            if (!File.Exists(io)) throw Xl.Error("File not found: " + filename);
            var wb = new Workbook(app);
            Ooxml.Load(wb, io);
            if (asTemplateCopy)
            {
                string stem = Path.GetFileNameWithoutExtension(io);
                app.templateCounters.TryGetValue(stem, out int n);
                app.templateCounters[stem] = ++n;
                wb.SetIdentity(null, stem + n, XlFileFormat.xlOpenXMLWorkbook);
            }
            else wb.SetIdentity(filename, null, Workbook.FormatFromExtension(io));
            return Register(wb);
        }

        Workbook Register(Workbook wb)
        {
            app.books.Add(wb);
            if (wb.sheets.Count > 0 && wb.ActiveSheet == null) wb.ActiveSheet = wb.sheets[0];
            wb.Activate();
            return wb;
        }

        /// <summary>Closes every workbook without saving.</summary>
        public void Close() => app.Quit();

        public IEnumerator<Workbook> GetEnumerator() => app.books.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
