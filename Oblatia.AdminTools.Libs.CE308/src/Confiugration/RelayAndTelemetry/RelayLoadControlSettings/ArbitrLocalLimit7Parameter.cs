/*
 * Subclass of ArbitratorParameter with no members of its own; it is tagged with a library key and
 * supplies a single identifier.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.RelayLoadControlSettings
{
    [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_7")]
    public class ArbitrLocalLimit7Parameter : ArbitratorParameter
    {
        /// <summary>
        /// The identifier passed here is the only value this type gives its base class.
        /// </summary>
        public ArbitrLocalLimit7Parameter() : base("ARBITR_Local_RegisterMonitor")
        {
        }
    }
}
