/*
 * Subclass of ArbitratorParameter with no members of its own, so all behaviour comes from the base
 * class with the identifier given below.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.RelayLoadControlSettings
{
    [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_4")]
    public class ArbitrLocalLimit4Parameter : ArbitratorParameter
    {
        /// <summary>
        /// A parameterless constructor means every instance shares this one identifier.
        /// </summary>
        public ArbitrLocalLimit4Parameter() : base("ARBITR_Local_Limit4_MagneticField")
        {
        }
    }
}
