/*
 * Builds a per-person report file name. It starts with the number as three digits, then optionally
 * adds the data number or a name or number read from the checkup table, then an optional template
 * index. Characters not allowed in file names are replaced by '_'.
 */
using mm50simple;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Norrevo.Multimarker.ExcelLib
{
  /// <summary>
  /// 個人ごとの帳票ファイル名（拡張子なし）。3桁の連番で始まる。ex. "001_健診太郎"、テンプレート番号付きは "001_健診太郎_0"
  /// </summary>
  public static class mm個票ファイル名
  {
    public static string getファイル名( mm団体 dn, int mmID, mmExcelReportNames.mmOutputFileName_e type, int no, int templateIndex = -1 )
    {
      // "000" pads to three digits without truncating: 12 gives "012", 1234 gives "1234".
      string name = no.ToString( "000" );
      // mm連番 has no case, so its name is the number alone. For mm連番_健診データ番号 with no 12 and mmID
      // 1234, the name is "012_1234".
      switch( type )
      {
        case mmExcelReportNames.mmOutputFileName_e.mm連番_健診データ番号:
          name += "_" + mmID;
          break;
        case mmExcelReportNames.mmOutputFileName_e.mm連番_氏名漢字:
          name += "_" + xGet個人項目( dn, mmID, "個人_名前漢字" );
          break;
        case mmExcelReportNames.mmOutputFileName_e.mm連番_氏名カナ:
          name += "_" + xGet個人項目( dn, mmID, "個人_名前カナ" );
          break;
        case mmExcelReportNames.mmOutputFileName_e.mm連番_受診券整理番号:
          name += "_" + xGet個人項目( dn, mmID, "個人_受診券整理番号" );
          break;
      }
      if( templateIndex >= 0 )
      {
        name += "_" + templateIndex;
      }
      // A '/' in a name, for example, becomes '_'.
      foreach( char c in Path.GetInvalidFileNameChars( ) )
      {
        name = name.Replace( c, '_' );
      }
      return name;
    }

    static string xGet個人項目( mm団体 dn, int mmID, string col )
    {
      string sql = "select [{col}] from [{table}] where [健診_健診データ番号] = @id";
      sql = sql.Replace( "{col}", col ).Replace( "{table}", dn.Tables.sql健診データ );
      using( SqlConnection conn = mm40Database.zzzSqlConnection( ) )
      {
        var com = new SqlCommand( sql, conn );
        com.Parameters.AddWithValue( "@id", mmID );
        conn.Open( );
        // ExecuteScalar gives null when no row matches, and that is turned into an empty string
        // here.
        return mm40Database.sqlCString( com.ExecuteScalar( ) ?? "" ).Trim( );
      }
    }
  }
}
