// Stand-in for the VSTO runtime (not the runtime): plain objects, no Office UI.
// The add-in's generated Globals.Factory is of this type; the host creates one and hands it over.
namespace Microsoft.Office.Tools.Excel
{
    public class ApplicationFactory
    {
        private readonly Microsoft.Office.Tools.Ribbon.RibbonFactory ribbonFactory = new Microsoft.Office.Tools.Ribbon.RibbonFactory();

        /// <summary>The one ribbon factory of this application; Ribbon1's constructor passes it to RibbonBase.</summary>
        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory()
        {
            return this.ribbonFactory;
        }
    }
}
