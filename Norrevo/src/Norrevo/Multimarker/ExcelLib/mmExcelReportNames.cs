/*
 * Defines the ways a per-person report file can be named. Each way pairs an enum value with a
 * display label and a sample name, for a picker to show.
 */
using System.Collections.Generic;

namespace Norrevo.Multimarker.ExcelLib
{
  /// <summary>
  /// 個人ごとの帳票ファイルの名前の付け方
  /// </summary>
  public static class mmExcelReportNames
  {
    public enum mmOutputFileName_e
    {
      mm連番,
      mm連番_健診データ番号,
      mm連番_氏名漢字,
      mm連番_氏名カナ,
      mm連番_受診券整理番号,
    }

    /// <summary>
    /// title is the label for the choice, and titleSample is an example of the resulting name.
    /// </summary>
    public class mmOutputFileNameInfo
    {
      public string title;
      public string titleSample;
      public mmOutputFileName_e mmType;
    }

    /// <summary>
    /// Entries follow the enum's declaration order, one per enum value.
    /// </summary>
    public static readonly List<mmOutputFileNameInfo> mmOutputFileNameInfos = new List<mmOutputFileNameInfo>
    {
      new mmOutputFileNameInfo { title = "連番", titleSample = "001", mmType = mmOutputFileName_e.mm連番 },
      new mmOutputFileNameInfo { title = "連番＋健診データ番号", titleSample = "001_1234", mmType = mmOutputFileName_e.mm連番_健診データ番号 },
      new mmOutputFileNameInfo { title = "連番＋氏名（漢字）", titleSample = "001_健診太郎", mmType = mmOutputFileName_e.mm連番_氏名漢字 },
      new mmOutputFileNameInfo { title = "連番＋氏名（カナ）", titleSample = "001_ケンシンタロウ", mmType = mmOutputFileName_e.mm連番_氏名カナ },
      new mmOutputFileNameInfo { title = "連番＋受診券整理番号", titleSample = "001_12345678901", mmType = mmOutputFileName_e.mm連番_受診券整理番号 },
    };
  }
}
