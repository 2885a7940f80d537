/*
 * Binds the speed parameter to OPTO by passing that port name to the base constructor, under its
 * own OPTO library key.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

#nullable disable
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{
    [AtLibraryKey("AT_INTERFACES_OPTO_SPEED")]
    public class OptoSpeedParameter: SpeedParameter
    {
        public OptoSpeedParameter() : base("OPTO") { }
    }
}
