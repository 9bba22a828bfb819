// Stand-in for mm50XpsMerge, the host application's tool that merges XPS files into one: a console
// program that joins the files its argument names, in name order, byte for byte into one file.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

static class Program
{
    // "folder/name/0/NNN_*": the .xps files of folder matching NNN_* into folder/name.xps.
    // "folder/帳票まとめ/YxX": every .xps of folder except the bundle into folder/帳票まとめ.xps (YxX, the
    // position of the tool's window, is not used).
    static int Main(string[] args)
    {
        try
        {
            string[] p = string.Join(" ", args).Trim('"').Split('/');
            bool bundle = Regex.IsMatch(p[p.Length - 1], @"^-?\d+x-?\d+$");
            int n = bundle ? 2 : 3;
            if (p.Length <= n) { throw new ArgumentException("引数が正しくありません。" + string.Join(" ", args)); }
            string folder = string.Join("/", p, 0, p.Length - n);
            string dest = Path.Combine(folder, p[p.Length - n] + ".xps");
            string[] files = Directory.GetFiles(folder, bundle ? "*.xps" : p[p.Length - 1] + ".xps")
                .Where(f => Path.GetFileName(f) != Path.GetFileName(dest)).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            if (files.Length == 0) { throw new FileNotFoundException("まとめるXPSファイルがありません。" + folder); }
            using (var o = File.Create(dest))
            {
                foreach (string f in files)
                {
                    using (var i = File.OpenRead(f)) { i.CopyTo(o); }
                }
            }
            return 0;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
    }
}
