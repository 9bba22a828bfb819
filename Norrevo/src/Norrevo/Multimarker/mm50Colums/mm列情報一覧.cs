/*
 * Lists the columns of a 団体's shared view. mm50列情報一覧 queries the view for zero rows so that only
 * the schema comes back. For each column it stores the name, whether the type is string, and the
 * name of its _判定値 companion column or "". mm列情報一覧 only holds the result.
 */
using mm50simple;
using System.Collections.Generic;
using System.Data;

namespace Norrevo.Multimarker.mm50Colums
{
  /// <summary>
  /// 団体の列情報一覧
  /// </summary>
  public class mm列情報一覧
  {
    public readonly mm50列情報一覧 列情報;

    public mm列情報一覧( mm団体 dn )
    {
      列情報 = new mm50列情報一覧( dn );
    }
  }

  public class mm50列情報一覧
  {
    /// <summary>
    /// 共通ビューの全列。判定値の列は「列名_判定値」の名前で隣にある。
    /// </summary>
    public readonly Dictionary<string, mm50列情報> 列一覧_共通ビュー = new Dictionary<string, mm50列情報>( );

    internal mm50列情報一覧( mm団体 dn )
    {
      DataTable dt = mm40Database.doSqlQuery( "select * from [" + dn.Tables.sql共通 + "] where 1 = 0" );
      foreach( DataColumn c in dt.Columns )
      {
        string s判定値 = c.ColumnName + "_判定値";
        // E.g. columns A and A_判定値 give A the value "A_判定値". A_判定値 is listed too, with "" unless
        // A_判定値_判定値 exists.
        列一覧_共通ビュー[ c.ColumnName ] = new mm50列情報( c.ColumnName, c.DataType == typeof( string ), dt.Columns.Contains( s判定値 ) ? s判定値 : "" );
      }
    }
  }

  public class mm50列情報
  {
    public readonly string 列名;
    /// <summary>
    /// 判定値の列名。なければ""
    /// </summary>
    public readonly string 列名_判定値;
    readonly bool xText;

    internal mm50列情報( string colName, bool text, string col判定値 )
    {
      列名 = colName;
      xText = text;
      列名_判定値 = col判定値;
    }

    public bool is判定値付き => 列名_判定値 != "";

    public bool isText( )
    {
      return xText;
    }
  }
}
