/*
 * Subclass of ArbitratorParameter with no members of its own, so all behaviour comes from the base
 * and depends only on the identifier below.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.RelayLoadControlSettings
{
    [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_1")]
    public class ArbitrLocalLimit1Parameter : ArbitratorParameter
    {
        /// <summary>
        /// With no arguments, every instance passes the same constant identifier.
        /// </summary>
        public ArbitrLocalLimit1Parameter() : base("ARBITR_Local_Limit1_ActivePower")
        {
        }
    }
}
