/*
 * Builds A1 addresses: each step takes (col-1)%26 as a letter, so 26 gives Z, 27 gives AA, and col
 * 0 or less gives no letters.
 */
namespace Norrevo.Multimarker.mmExcelUtils
{
  public static class mmUtils
  {
    /// <summary>
    /// 行と列（1から）をA1形式のアドレスにする。ex. (1, 28) は "AB1"
    /// </summary>
    public static string GetCellAddressA1Style( int row, int col )
    {
      string s = "";
      for( ; col > 0; col = ( col - 1 ) / 26 )
      {
        s = ( char ) ( 'A' + ( col - 1 ) % 26 ) + s;
      }
      return s + row;
    }
  }
}
