/*
 * Declares the ribbon's controls as internal fields of Ribbon1, so code in the other parts of the
 * partial class can reach them. Most are plain buttons for single commands. The data-item controls
 * are a split button, menus and galleries.
 */
namespace ExcelAddIn2007mm50Report
{
    partial class Ribbon1
    {
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btStart;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton bt新規帳票;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btOpen;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btSave;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btCheck;
        /// <summary>
        /// A RibbonSplitButton has its own click action plus a drop-down of child controls.
        /// </summary>
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton spBtデータ項目設定;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu個人情報;
        /// <summary>
        /// A RibbonGallery shows a list of items to choose from, unlike a button, which runs one
        /// command.
        /// </summary>
        internal Microsoft.Office.Tools.Ribbon.RibbonGallery ga氏名;
        internal Microsoft.Office.Tools.Ribbon.RibbonGallery ga性別;
        /// <summary>
        /// Named as it stands; its role is not described here.
        /// </summary>
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGallery ga生年月日;
        internal Microsoft.Office.Tools.Ribbon.RibbonGallery ga年齢;
        internal Microsoft.Office.Tools.Ribbon.RibbonGallery ga被保険者証;
        internal Microsoft.Office.Tools.Ribbon.RibbonGallery ga番号;
        internal Microsoft.Office.Tools.Ribbon.RibbonGallery ga健診データ;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu服薬中;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu既往;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btその他項目;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btClear;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btDataImport;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btPDFOutput;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btColor;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btHelp;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btInfo;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton bt参照式を修正;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton bt経年表;
    }
}
