/*
 * Registers the CE307 page for energy accumulated since the start of the current profile averaging
 * interval. Its only code is a constructor that hands Main.StringLocalizer to the shared base
 * class.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE307.Pages.Datas
{
    /// <summary>
    /// Tagged for the SPODES v2 and v4 versions, not SMPM v1.
    /// </summary>
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_NODE", TreeNodesType.Measurements)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_PAGE")]
    public class EnergySinceCurrentProfile : EnergySinceCurrentProfilePageBase
    {
        /// <summary> Конструктор.</summary>
        public EnergySinceCurrentProfile()
            : base(Main.StringLocalizer)
        {
        }
    }
}
