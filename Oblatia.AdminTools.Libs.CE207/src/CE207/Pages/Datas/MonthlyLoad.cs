/*
 * Data page for monthly load parameters; it adds nothing to its base beyond the localizer and
 * attributes.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas
{
    /// <summary>
    /// Only SPODES v2 and v4 are listed, matching the other DATA_OTHER pages.
    /// </summary>
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS", Oblatia.AdminTools.DataModel.TreeNodesType.Data)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS_PAGE")]
    public class MonthlyLoad : MonthlyLoadPageBase
    {
        /// <summary>
        /// Main.StringLocalizer must be assigned before this constructor runs.
        /// </summary>
        public MonthlyLoad() : base(Main.StringLocalizer!)
        { }
    }
}
