/*
 * Defines the manual arbitrator parameter, giving the base class the fixed arbitrator name
 * ARBITR_Manual.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.RelayLoadControlSettings
{
    /// <summary>
    ///  Arbitr Manual 
    /// </summary>
    [AtLibraryKey("AT_RELAY_LOAD_ARBITR_MANUAL")]
    public class ArbitrManualParameter : ArbitratorParameter
    {
        /// <summary>
        /// Callers supply only the localizer, so every instance gets the same arbitrator name.
        /// </summary>
        public ArbitrManualParameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Manual") { }
    }
}
