/*
 * Builds Excel reference formulas and conditional colour rules for health-checkup report cells,
 * and refreshes or recolours report workbooks. The di健診データ列名 table maps each checkup item to a
 * print-setting object. Each object's mm参照式 builds the cell's value formula for an index yy, and
 * mm参照式_判定値 builds the references used for judgement colours. The doSetData項目 overloads write
 * those formulas into every cell of a range, which may be merged, and xSet判定色 replaces each cell's
 * conditional formats. Column metadata is read lazily from mmGlobals.mm列情報一覧 on the first formula
 * request, so that list must be loaded before any formula is built.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Norrevo.Multimarker.mm50Colums;
using Norrevo.Multimarker.Utils;
using Norrevo.Multimarker.ExcelLib;

namespace ExcelAddIn2007mm50Report
{
    partial class mm50EngExcelReportDesing
    {
        /// <summary>
        /// Shared colour applier: xSet判定色 passes each new format condition and its level (9 down to
        /// 4) to it.
        /// </summary>
        internal mmExcel判定色 engExcel判定色 = new mmExcel判定色();

        //ユーザが指定した、この参考Excelで使われる項目名に対する、MM側のデータベースの項目名 
        internal Dictionary<項目一覧_e, mmUsefull項目> 列名一覧_個人情報 = new Dictionary<項目一覧_e, mmUsefull項目>()
        {
            {項目一覧_e.mm個人_名前漢字, new mmUsefull項目("個人_名前漢字", "名前漢字")},
            {項目一覧_e.mm個人_性別, new mmUsefull項目("個人_性別_テキスト", "性別")},
        };

        //ユーザが指定した、この参考Excelで使われる項目名に対する、MM側のデータベースの項目名 
        internal Dictionary<mm健診データ_e, mm健診データ印字設定> di健診データ列名 = new Dictionary<mm健診データ_e, mm健診データ印字設定>()
        {
            {mm健診データ_e.mm健診日, new mm健診データ単項印字設定(mm健診データ_e.mm健診日, "実施年月日", "健診受診日")},
            {mm健診データ_e.mm腹囲, new mm健診データ単項印字設定(mm健診データ_e.mm腹囲, "腹囲") },
            {mm健診データ_e.mm体重, new mm健診データ単項印字設定(mm健診データ_e.mm体重, "体重") },
            {mm健診データ_e.mmＢＭＩ, new mm健診データ単項印字設定(mm健診データ_e.mmＢＭＩ, "ＢＭＩ") },
            {mm健診データ_e.mm空腹時血糖, new mm健診データ単項印字設定(mm健診データ_e.mm空腹時血糖, "空腹時血糖") },
            {mm健診データ_e.mmＨｂＡ１ｃ_ＮＧＳＰ, new mm健診データ単項印字設定(mm健診データ_e.mmＨｂＡ１ｃ_ＮＧＳＰ, "ＨｂＡ１ｃ_ＮＧＳＰ", "ＨｂＡ１ｃ(ＮＧＳＰ)")},
            {mm健診データ_e.mmＬＤＬ, new mm健診データ単項印字設定(mm健診データ_e.mmＬＤＬ, "ＬＤＬコレステロール") },
            {mm健診データ_e.mmＨＤＬ, new mm健診データ単項印字設定(mm健診データ_e.mmＨＤＬ, "ＨＤＬコレステロール") },
            {mm健診データ_e.mm中性脂肪, new mm健診データ単項印字設定(mm健診データ_e.mm中性脂肪, "中性脂肪") },
            {mm健診データ_e.mm収縮期血圧, new mm健診データ単項印字設定(mm健診データ_e.mm収縮期血圧, "収縮期血圧") },
            {mm健診データ_e.mm拡張期血圧, new mm健診データ単項印字設定(mm健診データ_e.mm拡張期血圧, "拡張期血圧") },
            {mm健診データ_e.mm尿酸, new mm健診データ単項印字設定(mm健診データ_e.mm尿酸, "血清尿酸", "尿酸") },
            {mm健診データ_e.mmＡＳＴ, new mm健診データ単項印字設定(mm健診データ_e.mmＡＳＴ, "ＡＳＴ")},
            {mm健診データ_e.mmＡＬＴ, new mm健診データ単項印字設定(mm健診データ_e.mmＡＬＴ, "ＡＬＴ")},
            {mm健診データ_e.mmγＧＴ, new mm健診データ単項印字設定(mm健診データ_e.mmγＧＴ, "γ－ＧＴ")},
            {mm健診データ_e.mmクレアチニン, new mm健診データ単項印字設定(mm健診データ_e.mmクレアチニン, "血清クレアチニン", "クレアチニン")},
            {mm健診データ_e.mmｅＧＦＲ, new mm健診データ単項印字設定(mm健診データ_e.mmｅＧＦＲ, "腎機能_ｅＧＦＲ", "ｅＧＦＲ")},
            {mm健診データ_e.mm尿蛋白, new mm健診データ単項印字設定(mm健診データ_e.mm尿蛋白, "尿蛋白_テキスト", "尿蛋白") },
            {mm健診データ_e.mm心電図所見, new mm健診データ単項印字設定(mm健診データ_e.mm心電図所見, "心電図所見１") },

            {mm健診データ_e.mm眼底ＨＳ, new mm健診データ複合印字設定(mm健診データ_e.mm眼底ＨＳ, "眼底ＨＳ",
                new [] {"眼底検査_シェイエ分類Ｈ_テキスト", "眼底検査_シェイエ分類Ｓ_テキスト"})},
            {mm健診データ_e.mm眼底ＫＷ, new mm健診データ単項印字設定(mm健診データ_e.mm眼底ＫＷ, "眼底検査_キースワグナー分類_テキスト", "眼底ＫＷ") },

            {mm健診データ_e.mm服薬_血圧, new mm健診データ服薬印字設定(mm健診データ_e.mm服薬_血圧, "服薬１_血圧") },
            {mm健診データ_e.mm服薬_血糖, new mm健診データ服薬印字設定(mm健診データ_e.mm服薬_血糖, "服薬２_血糖") },
            {mm健診データ_e.mm服薬_脂質, new mm健診データ服薬印字設定(mm健診データ_e.mm服薬_脂質, "服薬３_脂質") },

            {mm健診データ_e.mm既往_脳血管, new mm健診データ既往印字設定(mm健診データ_e.mm既往_脳血管, "既往歴１_脳血管") },
            {mm健診データ_e.mm既往_心疾患, new mm健診データ既往印字設定(mm健診データ_e.mm既往_心疾患, "既往歴２_心血管") },
            {mm健診データ_e.mm既往_腎不全, new mm健診データ既往印字設定(mm健診データ_e.mm既往_腎不全, "既往歴３_腎不全") },

        };


        /// <summary>
        /// Pairs a column name with the title shown for it; only the name-kanji and sex entries are
        /// registered in 列名一覧_個人情報.
        /// </summary>
        internal class mmUsefull項目
        {
            private string 列名;
            internal string Title;

            internal mmUsefull項目(string colName, string title)
            {
                this.列名 = colName;
                this.Title = title;
            }
        }

        /// <summary>
        /// Base print setting. Its default formula is empty and its default judgement list is null,
        /// so a cell given a plain base instance gets an empty formula and no colour rules.
        /// </summary>
        internal class mm健診データ印字設定
        {
            internal virtual string mm参照式(int yy)
            {
                return "";
            }
            internal virtual List<string> mm参照式_判定値(int yy)
            {
                return null;
            }

            internal mm健診データ_e mm項目ID;
            internal string Title;
            public mm健診データ印字設定()
            {
                // mm健診日 is also the enum's default value, so subclasses that do not assign an ID
                // remain "checkup date".
                this.mm項目ID = mm健診データ_e.mm健診日;
            }
            /// <summary>
            /// The item is shown by its Title wherever it is turned into text.
            /// </summary>
            public override string ToString()
            {
                return Title;
            }
        }

        /// <summary>
        /// Setting for one database column. The two-argument constructor uses the column name as
        /// the title, and the three-argument one gives a separate title, as with 実施年月日 shown as
        /// 健診受診日.
        /// </summary>
        internal class mm健診データ単項印字設定 : mm健診データ印字設定
        {
            internal mm50列情報 列情報;
            internal string 列名 { get; set; }

            internal mm健診データ単項印字設定()
            {
            }
            internal mm健診データ単項印字設定(mm健診データ_e id, string colName)
            {
                this.mm項目ID = id;
                this.列名 = colName;
                this.Title = colName;
            }
            internal mm健診データ単項印字設定(mm健診データ_e id, string colName, string title)
            {
                this.mm項目ID = id;
                this.列名 = colName;
                this.Title = title;
            }

            internal override string mm参照式(int yy)
            {
                xSet列情報一覧();
                return mmExcel参照式.get参照式(this.列情報, "", yy);
            }
            /// <summary>
            /// Returns a one-element list when the column carries a judgement column, otherwise
            /// null; xSet判定色 treats null as "leave formats alone".
            /// </summary>
            internal override List<string> mm参照式_判定値(int yy)
            {
                xSet列情報一覧();
                List<string> listResult = new List<string>();
                if (this.列情報.is判定値付き)
                {
                    var s = mmExcel参照式.get参照式_条件付き書式(this.列情報.列名_判定値, yy);
                    listResult.Add(s);
                }
                return (listResult.Count == 0) ? null : listResult;
            }

            /// <summary>
            /// Resolves the column once and caches it. A name absent from the common view makes the
            /// dictionary indexer throw KeyNotFoundException on first use.
            /// </summary>
            internal void xSet列情報一覧()
            {
                if (列情報 == null)
                {
                    this.列情報 = mmGlobals.mm列情報一覧.列情報.列一覧_共通ビュー[this.列名];
                }
            }
        }

        /// <summary>
        /// Setting that combines several columns into one cell. Only 眼底ＨＳ has a formula, and it
        /// reads the H and S grading columns in that order.
        /// </summary>
        internal class mm健診データ複合印字設定 : mm健診データ印字設定
        {
            private string[] 列名一覧 { get; set; }
            private mm50列情報[] 列情報一覧;

            internal mm健診データ複合印字設定(mm健診データ_e id, string title, string[] colNames)
            {
                this.mm項目ID = id;
                this.Title = title;
                this.列名一覧 = colNames;
            }

            internal override string mm参照式(int yy)
            {
                string sRes = "";

                xSet列情報一覧();

                switch (this.mm項目ID)
                {
                    case mm健診データ_e.mm眼底ＨＳ:
                        // The first character of each returned formula is dropped so the reference
                        // can be nested inside the IF expression built below. Indexes 0 and 1
                        // require at least two column names.
                        var s1 = mmExcel参照式.get参照式(this.列情報一覧[0], "", yy).Substring(1);
                        var s2 = mmExcel参照式.get参照式(this.列情報一覧[1], "", yy).Substring(1);
                        // Example: H value 2 and S value 1 give Ｈ2Ｓ1; an empty H gives only Ｓ1;
                        // both empty give an empty string.
                        sRes = $"=IF({s1}=\"\", \"\", \"Ｈ\" & {s1}) & IF({s2}=\"\", \"\", \"Ｓ\" & {s2})";
                        break;
                    default:
                        // Any other item ID reaching this class fails with an ApplicationException
                        // rather than producing a blank cell.
                        throw new ApplicationException("参照式を作ることができません。");
                }
                return sRes;
            }

            /// <summary>
            /// Collects one conditional-format reference per column that has a judgement column,
            /// keeping the column order. With neither column judged, it returns null.
            /// </summary>
            internal override List<string> mm参照式_判定値(int yy)
            {
                xSet列情報一覧();
                List<string> listResult = new List<string>();
                for (int i = 0; i < this.列名一覧.Length; i++)
                {
                    if (this.列情報一覧[i].is判定値付き)
                    {
                        var s = mmExcel参照式.get参照式_条件付き書式(this.列情報一覧[i].列名_判定値, yy);
                        listResult.Add(s);
                    }
                }
                return (listResult.Count == 0) ? null : listResult;
            }

            /// <summary>
            /// Builds the whole array on first call. A missing name throws before the field is
            /// assigned, so the next call retries the lookup.
            /// </summary>
            private void xSet列情報一覧()
            {
                if (列情報一覧 == null)
                {
                    this.列情報一覧 = new mm50列情報[this.列名一覧.Length];
                    for (int i = 0; i < this.列名一覧.Length; i++)
                    {
                        this.列情報一覧[i] = mmGlobals.mm列情報一覧.列情報.列一覧_共通ビュー[this.列名一覧[i]];
                    }
                }
            }
        }

        /// <summary>
        /// Medication item: the coded value is shown as text chosen by mm表示形式.
        /// </summary>
        internal class mm健診データ服薬印字設定 : mm健診データ単項印字設定
        {
            internal mm特殊印字項目スタイル mm表示形式 { get; set; }

            internal mm健診データ服薬印字設定(mm健診データ_e id, string colName)
            {
                this.mm項目ID = id;
                this.列名 = colName;
                this.Title = colName;
            }

            /// <summary>
            /// Pairs of texts for code 1 and code 2. A style not listed here, such as style既往_無し,
            /// yields empty texts, so the cell always shows nothing.
            /// </summary>
            static Dictionary<mm特殊印字項目スタイル, string[]> x表示形式_服薬中 = new Dictionary<mm特殊印字項目スタイル, string[]>()
            {
                { mm特殊印字項目スタイル.style有り_無し, new [] {"有り", "無し"}},
                { mm特殊印字項目スタイル.style有_無, new [] {"有", "無"}},
                { mm特殊印字項目スタイル.style服薬中_無し, new [] {"服薬中", "無し"}},
                { mm特殊印字項目スタイル.style薬_空白, new [] {"薬", ""}},
                { mm特殊印字項目スタイル.style治療中_無し, new [] {"治療中", "無し"}},
                { mm特殊印字項目スタイル.style治_空白, new [] {"治", ""}},
            };

            internal override string mm参照式(int yy)
            {
                xSet列情報一覧();
                // mm表示形式 is never set in the shown code, so it keeps the enum default style有り_無し
                // unless a caller assigns it.
                string s = x表示形式_服薬中.ContainsKey(this.mm表示形式) ? x表示形式_服薬中[this.mm表示形式][0] : "";
                string s無 = x表示形式_服薬中.ContainsKey(this.mm表示形式) ? x表示形式_服薬中[this.mm表示形式][1] : "";
                // Example with style薬_空白: =if(X = 1, "薬", if(X = 2, "", "")). Any value other than
                // 1 or 2 also gives an empty cell.
                string sFormat = "=if({0} = 1, \"{1}\", if({0} = 2, \"{2}\", \"\"))";
                // Uses the column-name overload. xSet列情報一覧 above still resolves the column info,
                // and that info is used by the inherited judgement method.
                var s検査値参照式 = mmExcel参照式.get参照式(this.列名, yy);
                return string.Format(sFormat, s検査値参照式.Substring(1), s, s無);
            }
        }

        /// <summary>
        /// Past-history item: same coded-value scheme as the medication setting, but with its own
        /// text table.
        /// </summary>
        internal class mm健診データ既往印字設定 : mm健診データ単項印字設定
        {
            internal mm特殊印字項目スタイル mm表示形式 { get; set; }

            internal mm健診データ既往印字設定(mm健診データ_e id, string colName)
            {
                this.mm項目ID = id;
                this.列名 = colName;
                this.Title = colName;
            }

            /// <summary>
            /// Styles missing from this table, such as the medication styles, produce empty texts.
            /// </summary>
            static Dictionary<mm特殊印字項目スタイル, string[]> x表示形式_既往歴 = new Dictionary<mm特殊印字項目スタイル, string[]>()
            {
                { mm特殊印字項目スタイル.style有り_無し, new [] {"有り", "無し"}},
                { mm特殊印字項目スタイル.style有_無, new [] {"有", "無"}},
                { mm特殊印字項目スタイル.style既往_無し, new [] {"既往", "無し"}},
                { mm特殊印字項目スタイル.style既_空白, new [] {"既", ""}},
            };

            internal override string mm参照式(int yy)
            {
                xSet列情報一覧();
                string s = x表示形式_既往歴.ContainsKey(this.mm表示形式) ? x表示形式_既往歴[this.mm表示形式][0] : "";
                string s無 = x表示形式_既往歴.ContainsKey(this.mm表示形式) ? x表示形式_既往歴[this.mm表示形式][1] : "";
                // Code 1 maps to the first text, code 2 to the second, and anything else to an
                // empty string.
                string sFormat = "=if({0} = 1, \"{1}\", if({0} = 2, \"{2}\", \"\"))";
                var s検査値参照式 = mmExcel参照式.get参照式(this.列名, yy);
                return string.Format(sFormat, s検査値参照式.Substring(1), s, s無);
            }
        }

        internal enum 項目一覧_e
        {
            mm個人_名前漢字,
            mm個人_名前カナ,
            mm個人_性別,
            mm個人_生年月日,
            mm個人_年度末年齢,
            mm個人_健診日年齢,
            mm個人番号,
            mm個人_被保険者証等記号,
            mm個人_被保険者証等番号,
            mm個人_受診券整理番号,
            mm個人_利用券整理番号,
        }

        internal enum mm健診データ_e
        {
            mm健診日,
            mm体重,
            mmＢＭＩ,
            mm腹囲,
            mm空腹時血糖,
            mmＨｂＡ１ｃ_ＮＧＳＰ,
            mmＬＤＬ,
            mmＨＤＬ,
            mm中性脂肪,
            mm収縮期血圧,
            mm拡張期血圧,
            mm尿酸,
            mmＡＳＴ,
            mmＡＬＴ,
            mmγＧＴ,
            mmクレアチニン,
            mmｅＧＦＲ,
            mm尿蛋白,
            mm眼底ＨＳ,
            mm眼底ＫＷ,
            mm心電図所見,
            mm服薬_血糖,
            mm服薬_血圧,
            mm服薬_脂質,
            mm既往_脳血管,
            mm既往_心疾患,
            mm既往_腎不全,
        }

        /// <summary>
        /// The first member, style有り_無し, is the default value of both mm表示形式 properties and appears
        /// in both text tables.
        /// </summary>
        internal enum mm特殊印字項目スタイル
        {
            style有り_無し,
            style有_無,
            style既往_無し,
            style既_空白,
            style服薬中_無し,
            style薬_空白,
            style治療中_無し,
            style治_空白,
        }

        #region public methods

        //ユーザフォームで選んだセルに、値用の参照式をセット
        internal void doSetData項目(Excel.Range ra)
        {
            // The column name is read from the current formula before the dialog opens.
            string s列名 = mmExcel参照式.get列名(ra.Formula.ToString());

            // The form is disposed after it closes; Cancel or any other result leaves the cell
            // unchanged.
            using (Form印字項目 f = new Form印字項目())
            {
                f.ShowDialog();

                // The formula is only set when the dialog returns OK.
                if (f.DialogResult == DialogResult.OK)
                {
                    mm50列情報 ci = f.mmSelectedItem;

                    // An empty format string is passed, the same value the single-cell reference
                    // path uses.
                    xSetData項目_経年対応(ra, ci, "");
                }
            }
        }

        //小計や全体合計に使うため(D2がD4やD5になる) に書式と項目名を指定して、参照式を組むcolName
        internal void doSetData項目(Excel.Range ra, string colName, string format)
        {
            mm50列情報 ci = null;
            // ContainsKey is checked first so that an unknown name produces a message naming the
            // item, instead of a bare KeyNotFoundException.
            if (mmGlobals.mm列情報一覧.列情報.列一覧_共通ビュー.ContainsKey(colName) == false)
            {
                throw new ApplicationException(string.Format("指定されたデータ項目「{0}」はマルチマーカーにありません。", colName));
            }
            ci = mmGlobals.mm列情報一覧.列情報.列一覧_共通ビュー[colName];

            xSetData項目_経年対応(ra, ci, format);
        }

        //ユーザフォームで選んだセルに、値用の参照式をセット
        internal void doSetData項目(Excel.Range ra, mm健診データ印字設定 ps)
        {
            // A single cell gets index 0, and a range of several cells numbers them from 1. For
            // example, three cells get the formulas for 1, 2 and 3, each with its own colour
            // rules.
            var listCell = ExcelUtils.getCellsWithMergeCells(ra);
            if (listCell.Count == 1)
            {
                ra.Formula = ps.mm参照式(0);
                xSet判定色(ra, ps.mm参照式_判定値(0));
            }
            else
            {
                int n = 0;
                foreach (Excel.Range ra1 in listCell)
                {
                    n++;
                    ra1.Formula = ps.mm参照式(n);
                    xSet判定色(ra1, ps.mm参照式_判定値(n));
                }
            }
            // The date format is applied to the whole range after all formulas are written.
            if (ps.mm項目ID == mm健診データ_e.mm健診日)
            {
                ra.NumberFormatLocal = "yyyy/m/d";
            }
        }
        #endregion

        #region internal methods

        /// <summary>
        /// Same cell numbering as the print-setting overload, but the formula comes straight from
        /// the column info. Colour rules are added only when the column names a judgement column,
        /// and empty means none.
        /// </summary>
        private void xSetData項目_経年対応(Excel.Range ra, mm50列情報 ci, string format)
        {
            var listCell = ExcelUtils.getCellsWithMergeCells(ra);
            if (listCell.Count == 1)
            {
                ra.Formula = mmExcel参照式.get参照式(ci, format, 0);
                if (ci.列名_判定値 != "")
                {
                    xSet判定色(ra, new List<string>()
                    {
                        mmExcel参照式.get参照式_条件付き書式(ci.列名_判定値, 0)
                    });
                }
            }
            else
            {
                int n = 0;
                foreach (Excel.Range ra1 in listCell)
                {
                    n++;
                    ra1.Formula = mmExcel参照式.get参照式(ci, format, n);
                    if (ci.列名_判定値 != "")
                    {
                        xSet判定色(ra1, new List<string>()
                        {
                            mmExcel参照式.get参照式_条件付き書式(ci.列名_判定値, n)
                        });
                    }
                }
            }
        }

        #region show pallette

        /// <summary>
        /// A null or empty list returns without touching existing formats. Otherwise all of the
        /// cell's conditional formats are deleted first, so repeated calls do not pile up rules.
        /// </summary>
        private void xSet判定色(Excel.Range ra, List<string> mm参照式_判定値)
        {
            if ((mm参照式_判定値 != null) && (mm参照式_判定値.Count > 0))
            {
                ra.FormatConditions.Delete();
                // Levels run from 9 down to 4, with one expression rule per level per reference.
                // Two references give 12 rules, added in the order A=9, B=9, A=8 … B=4.
                for (int i = 9; i >= 4; i--)
                {
                    foreach (var s1 in mm参照式_判定値)
                    {
                        string cond2 = s1 + "=" + i.ToString();
                        Debug.WriteLine("#cond2 = " + s1);
                        Excel.FormatCondition FormatCondition = (Excel.FormatCondition)ra.FormatConditions.Add
                                                               (Excel.XlFormatConditionType.xlExpression, Type.Missing,
                                                                cond2, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                        engExcel判定色.doSet判定色(FormatCondition, i);

                        // Once a rule matches, later rules for the cell are not evaluated.
                        FormatCondition.StopIfTrue = true;
                    }


                }
            }
        }

        #endregion

        #region All cell

        /// <summary>
        /// データベースを更新する。AcrobatとExcelは、通信しないようにしたため
        /// エクロバとの更新方式ではなく、Excel内で完結する更新方式に変更
        /// Excel帳票名はExcel帳票番号で判別する
        /// </summary>
        internal void doUpdateDataSheet(mm50simple.mm団体 dn, int id)
        {
            // Acts on whichever workbook is active, not on a workbook passed in by the caller.
            var workbook = Globals.ThisAddIn.Application.ActiveWorkbook;

            // The named area mm50Data receives the data for group dn and report number id.
            mmExcelReport.doUpdateDataNamedArea(workbook, "mm50Data", dn, id);
        }

        #endregion

        #region 高度化帳票　対応

        /// <summary>
        /// 2010年の高度化帳票で色だと塗っていた部分は塗ってくれなくなった。
        /// 色を塗る部分を。塗る。
        /// 色を変えることができる部分だけをマークする場合は、条件付き書式が使われている。
        /// </summary>
        internal void doChange全シート判定色(Microsoft.Office.Interop.Excel.Workbook wb)
        {
            foreach (Excel.Worksheet ws in wb.Worksheets)
            {
                // Only sheets whose names contain 帳票 are processed; all other sheets are left
                // untouched.
                if (ws.Name.Contains("帳票"))
                {
                    Excel.Range cells = null;
                    try
                    {
                        // SpecialCells throws when a sheet has no cells with conditional formats.
                        // The catch leaves cells null, and that sheet is then skipped.
                        cells
                            = ws.Cells.SpecialCells(Excel.XlCellType.xlCellTypeAllFormatConditions, Type.Missing);
                    }
                    catch (Exception)
                    {
                        //とりあえず無視しておこう
                    }

                    if (cells != null)
                    {
                        //今回のみ。条件付き書式を変更
                        foreach (Excel.Range ce in cells)
                        {
                            // Cells whose formats are already gone are skipped before doChange判定色
                            // is called.
                            if (ce.FormatConditions.Count == 0)
                            {
                                continue;
                            }

                            doChange判定色(ce);
                        }
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
