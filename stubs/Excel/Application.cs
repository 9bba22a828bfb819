// Stand-in for Microsoft Excel's interop assembly (not Excel itself): in-memory workbook model, no formula evaluation.
// This file: Application (no process, no window) and the Workbooks collection.
using System;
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
        public string Version => "16.0";
        public bool Visible { get; set; }
        public bool ScreenUpdating { get; set; } = true;
        public XlMousePointer Cursor { get; set; } = XlMousePointer.xlDefault;

        public Workbook ActiveWorkbook
        {
            get => active != null && books.Contains(active) ? active : books.LastOrDefault();
            internal set => active = value;
        }

        public Worksheet ActiveSheet => ActiveWorkbook?.ActiveSheet;
        public Sheets Worksheets => ActiveWorkbook?.Worksheets;

        /// <summary>The active cell of the active sheet (null without a workbook). A host sets it with Range.Select().</summary>
        public Range ActiveCell => ActiveSheet?.ActiveCellRange;

        /// <summary>The selection of the active sheet (a Range, or null without a workbook).</summary>
        public object Selection => ActiveSheet?.SelectionRange;

        /// <summary>Closes every workbook without saving.</summary>
        public void Quit() => books.Clear();
    }

    /// <summary>The open workbooks, 1-based.</summary>
    public class Workbooks
    {
        readonly Application app;
        internal Workbooks(Application app) { this.app = app; }

        public int Count => app.books.Count;

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Workbook this[object Index]
        {
            get
            {
                int i = Xl.ToInt(Index);
                if (i < 1 || i > app.books.Count) throw Xl.Error("Workbook index out of range: " + i);
                return app.books[i - 1];
            }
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

        /// <summary>Loads a workbook file. A template (.xltx) opens as a new unsaved copy unless Editable is true.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null,
            object Delimiter = null, object Editable = null, object Notify = null, object Converter = null, object AddToMru = null,
            object Local = null, object CorruptLoad = null)
        {
            bool template = Path.GetExtension(Xl.IoPath(Filename)).ToLowerInvariant() == ".xltx";
            return OpenFile(Filename, template && !(Editable is bool e && e));
        }

        Workbook OpenFile(string filename, bool asTemplateCopy)
        {
            string io = Xl.IoPath(filename);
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
            wb.Activate();
            return wb;
        }
    }
}
