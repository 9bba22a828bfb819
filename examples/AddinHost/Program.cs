// Example host of the design add-in: does Excel's part and no more. It opens the workbook named on the
// command line in the Excel stand-in, starts ThisAddIn, creates Ribbon1 and raises Load, then reads the user's
// clicks from stdin, one a line:
//   <control name or label> [<gallery item>] [<sheet>!<cells>]   select the cells (if given), then click
//   print <sheet>                                                 the sheet's non-empty cells and their format conditions
//   show <group>                                                  shows a hidden group (group1, 実験中: 参照式を修正)
using System;
using System.Linq;
using ExcelAddIn2007mm50Report;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var app = new Excel.Application();
        if (args.Length > 0) { app.Workbooks.Open(System.IO.Path.GetFullPath(args[0])); }
        new ThisAddIn(app);
        Globals.Factory = new Microsoft.Office.Tools.Excel.ApplicationFactory();
        var ribbon = new Ribbon1();
        ribbon.PerformLoad();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            try
            {
                if (w.Count == 0) { continue; }
                if (w[0] == "print")
                {
                    var ws = (Excel.Worksheet)app.ActiveWorkbook.Worksheets[w[1]];
                    foreach (Excel.Range c in ws.UsedRange)
                    {
                        var fc = c.FormatConditions.Select(f => $" [{f.Formula1} {f.Interior.Color}]");
                        if ((string)c.Formula != "" || fc.Any()) { Console.WriteLine($"{c.get_Address(false, false)}\t{c.Formula}{string.Concat(fc)}"); }
                    }
                    continue;
                }
                if (w[0] == "show")
                {
                    ribbon.FindControl<RibbonGroup>(w[1]).Visible = true;
                    continue;
                }
                var sel = w.Find(s => s.Contains("!"));
                if (sel != null)
                {
                    w.Remove(sel);
                    var p = sel.Split('!');
                    ((Excel.Worksheet)app.ActiveWorkbook.Worksheets[p[0]]).Range[p[1]].Select();
                }
                var ct = ribbon.FindControl<RibbonClickableControl>(w[0]);
                if (ct == null) { Console.WriteLine($"no control {w[0]}"); continue; }
                bool done = w.Count > 1 ? ((RibbonGallery)ct).PerformClick(w[1]) : ct.PerformClick();
                Console.WriteLine(done ? $"clicked {w[0]}" : $"{w[0]} is disabled");
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex.Message);
            }
        }
    }
}
