/*
 * Defined name of the settings-sheet cell that holds the 判定色.
 */
namespace Norrevo.Multimarker.mm50plgExcelReport
{
  public static class getShareSubModule1
  {
    /// <summary>
    /// 判定色のセル（設定シート）の名前定義
    /// </summary>
    public const string mm名称セルColor = "mm50Color";
  }
}
