/*
 * Subclass of ArbitratorParameter with no members of its own; the library key and base identifier
 * are the only values that set it apart.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.RelayLoadControlSettings
{
    [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_5")]
    public class ArbitrLocalLimit5Parameter : ArbitratorParameter
    {
        /// <summary>
        /// Every instance passes the same fixed identifier, because the constructor takes no
        /// arguments.
        /// </summary>
        public ArbitrLocalLimit5Parameter() : base("ARBITR_Local_Limit5_I_Balances")
        {
        }
    }
}
