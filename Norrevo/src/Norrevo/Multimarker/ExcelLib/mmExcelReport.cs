/*
 * Fills a workbook's named data area from SQL. First it reads the one checkup by its data number.
 * Then it reads the same person's checkups up to that date, newest first, and writes headers,
 * current values and up to five history rows into a 10-row block. Finally it re-points the name at
 * that block.
 */
using mm50simple;
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Office.Interop.Excel;

namespace Norrevo.Multimarker.ExcelLib
{
  /// <summary>
  /// エクセル帳票のデータ領域（名前定義 mm50Data）に健診データを書き込む。
  /// 1行目：共通ビューの列名、2行目：その健診の値、6～10行目：同じ人の健診（日付順、最新5回まで）。
  /// アドインの参照式は HLOOKUP(列名, mm50Data, 2 または 5 + yy) で読む。
  /// </summary>
  public static class mmExcelReport
  {
    const int rowCount = 10;
    const int row経年 = 6;
    const int count経年 = 5;

    public static void doUpdateDataNamedArea( Workbook wb, string name, mm団体 dn, int mmID )
    {
      Range area = wb.Names.Item( name, Type.Missing, Type.Missing ).RefersToRange;
      Worksheet ws = area.Worksheet;

      string sql = "select * from [{table}] where [健診_健診データ番号] = @id";
      // Both queries select * from the same table, so column c means the same field in dt and
      // dt経年.
      System.Data.DataTable dt = xQuery( sql.Replace( "{table}", dn.Tables.sql共通 ), "@id", mmID );
      if( dt.Rows.Count == 0 )
      {
        throw new ApplicationException( string.Format( "健診データが見つかりません。（{0}）", mmID ) );
      }

      // 同じ人の健診のうち、この健診までの最新5回を日付順に
      string sql経年 = "select * from [{table}] where {where} and [実施年月日] <= @date order by [実施年月日] desc";
      sql経年 = sql経年.Replace( "{table}", dn.Tables.sql共通 ).Replace( "{where}", mm個人識別.sqlWhere個人識別( dn, mmID ) );
      System.Data.DataTable dt経年 = xQuery( sql経年, "@date", dt.Rows[ 0 ][ "実施年月日" ] );
      // At most five rows are used. With three rows found, n経年 is 3, and rows 9 and 10 stay empty
      // after the clear.
      int n経年 = Math.Min( count経年, dt経年.Rows.Count );

      int top = area.Row;
      int left = area.Column;
      int colCount = dt.Columns.Count;
      Range block = ws.Range[ ws.Cells[ top, left ], ws.Cells[ top + rowCount - 1, left + colCount - 1 ] ];
      // The whole block is cleared first, so values from an earlier, longer load do not remain.
      block.ClearContents( );
      for( int c = 0; c < colCount; c++ )
      {
        block.Cells[ 1, c + 1 ].Value2 = dt.Columns[ c ].ColumnName;
        block.Cells[ 2, c + 1 ].Value2 = xCellValue( dt.Rows[ 0 ][ c ] );
        for( int y = 0; y < n経年; y++ )
        {
          // dt経年 is newest first, so index n経年-1-y writes oldest to newest downward. With 3 rows,
          // y = 0 takes row 2 (the oldest) into sheet row 6, and y = 2 takes row 0, the checkup
          // itself because of <=, into row 8.
          DataRow ro = dt経年.Rows[ n経年 - 1 - y ];
          block.Cells[ row経年 + y, c + 1 ].Value2 = xCellValue( ro[ c ] );
        }
      }
      // 列が増えても全体を参照するように、名前の範囲を書き込んだ領域に合わせる
      wb.Names.Add( name, block );
    }

    static object xCellValue( object v )
    {
      // DBNull becomes null, so the cell is left empty.
      return v is DBNull ? null : v;
    }

    static System.Data.DataTable xQuery( string sql, string paramName, object value )
    {
      var dt = new System.Data.DataTable( );
      using( SqlConnection conn = mm40Database.zzzSqlConnection( ) )
      {
        var com = new SqlCommand( sql, conn );
        com.Parameters.AddWithValue( paramName, value );
        // SqlDataAdapter.Fill opens the closed connection itself and closes it again. The using
        // block then disposes it.
        new SqlDataAdapter( com ).Fill( dt );
      }
      return dt;
    }
  }
}
