/*
 * Subclass of ArbitratorParameter with no members of its own; it is tagged with a library key and
 * passes one fixed identifier.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.RelayLoadControlSettings
{
    [AtLibraryKey("AT_RELAY_LOAD_ARBITR_MANUAL")]
    public class ArbitrManualParameter : ArbitratorParameter
    {
        /// <summary>
        /// With no arguments, every instance gets this same constant identifier.
        /// </summary>
        public ArbitrManualParameter() : base("ARBITR_Manual")
        {
        }
    }
}
