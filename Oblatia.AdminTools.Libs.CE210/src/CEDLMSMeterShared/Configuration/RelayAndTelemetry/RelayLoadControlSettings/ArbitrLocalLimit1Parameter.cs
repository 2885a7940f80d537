/*
 * Defines the local limit 1 arbitrator parameter, giving the base class the fixed arbitrator name
 * ARBITR_Local_Limit1_ActivePower.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.RelayLoadControlSettings
{
    /// <summary>
    ///ARBITR_Local_Limit1_ActivePower
    /// </summary>
    [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_1")]
    public class ArbitrLocalLimit1Parameter : ArbitratorParameter
    {
        /// <summary>
        /// Callers supply only the localizer, so every instance gets the same arbitrator name.
        /// </summary>
        public ArbitrLocalLimit1Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit1_ActivePower") { }
    }
}
