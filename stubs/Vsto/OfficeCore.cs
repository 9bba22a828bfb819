// Stand-in for the VSTO runtime (not the runtime): plain objects, no Office UI.
// Microsoft.Office.Core holds only what the add-in names from it.
namespace Microsoft.Office.Core
{
    /// <summary>Size of a ribbon control, as the designer sets it.</summary>
    public enum RibbonControlSize
    {
        RibbonControlSizeRegular = 0,
        RibbonControlSizeLarge = 1,
    }
}
