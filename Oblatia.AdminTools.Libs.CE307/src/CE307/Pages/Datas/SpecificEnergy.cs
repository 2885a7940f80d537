/*
 * Registers the CE307 current specific energy page. The constructor passes Main.StringLocalizer
 * and the argument 4 to the shared base.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE307.Pages.Datas
{
    /// <summary>
    /// Tagged for the SPODES v2 and v4 versions only.
    /// </summary>
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_NODE", TreeNodesType.Measurements)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_PAGE")]
    public class SpecificEnergy : SpecificEnergyPageBase
    {
        /// <summary> Конструктор.</summary>
        public SpecificEnergy()
            : base(Main.StringLocalizer, 4)
        {
        }
    }
}
