/*
 * Subclass of ArbitratorParameter with no members of its own; it differs from its siblings only in
 * attribute key and base identifier.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.RelayLoadControlSettings
{
    [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_2")]
    public class ArbitrLocalLimit2Parameter : ArbitratorParameter
    {
        /// <summary>
        /// Every instance gets the constant identifier, because the constructor takes no input.
        /// </summary>
        public ArbitrLocalLimit2Parameter() : base("ARBITR_Local_Limit2_I")
        {
        }
    }
}
