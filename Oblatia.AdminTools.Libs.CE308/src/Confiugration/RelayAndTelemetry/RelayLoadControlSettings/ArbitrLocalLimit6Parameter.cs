/*
 * Subclass of ArbitratorParameter with no members of its own, so all behaviour comes from the base
 * class with the identifier given below.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.RelayLoadControlSettings
{
    [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_6")]
    public class ArbitrLocalLimit6Parameter : ArbitratorParameter
    {
        /// <summary>
        /// A parameterless constructor means every instance shares this one identifier.
        /// </summary>
        public ArbitrLocalLimit6Parameter() : base("ARBITR_Local_Limit6_Temperature")
        {
        }
    }
}
