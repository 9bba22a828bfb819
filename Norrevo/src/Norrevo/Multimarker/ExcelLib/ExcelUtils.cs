/*
 * Small Excel interop helpers. One lists a selection's cells with each merged block counted once.
 * The others test whether a sheet or name exists, and switch the report-design add-in's load
 * behaviour in the current user's registry.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace Norrevo.Multimarker.ExcelLib
{
  public static class ExcelUtils
  {
    /// <summary>
    /// 選択範囲のセル。結合セルは左上のセル1つとして数える。
    /// </summary>
    public static List<Range> getCellsWithMergeCells( Range ra )
    {
      var list = new List<Range>( );
      var done = new HashSet<string>( );
      foreach( Range ce in ra )
      {
        // A merged cell stands for its whole merge area through the area's top-left cell.
        Range top = ( bool ) ce.MergeCells ? ce.MergeArea.Cells[ 1, 1 ] : ce;
        // HashSet.Add returns false for an address already seen. So if A1:B1 is merged, selecting
        // A1:C1 gives A1 and C1.
        if( done.Add( top.Address ) )
        {
          list.Add( top );
        }
      }
      return list;
    }
  }

  public static class Util
  {
    const string regAddin = @"Software\Microsoft\Office\Excel\Addins\ExcelAddIn2007mm50Report";

    public static bool ExistWorkSheet( Workbook wb, string name )
    {
      foreach( Worksheet ws in wb.Worksheets )
      {
        if( ws.Name == name )
        {
          return true;
        }
      }
      return false;
    }

    public static bool ExistName( Workbook wb, string name )
    {
      foreach( Name n in wb.Names )
      {
        if( n.Name == name )
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// エクセルがアドインを探すレジストリで、帳票デザイン用のアドインを読み込む(3)／読み込まない(2)にする。
    /// </summary>
    public static void doEnableAddin( bool enable )
    {
      // CreateSubKey opens the key, or creates it if it does not exist yet.
      using( var k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regAddin ) )
      {
        k.SetValue( "LoadBehavior", enable ? 3 : 2, Microsoft.Win32.RegistryValueKind.DWord );
      }
    }
  }
}
