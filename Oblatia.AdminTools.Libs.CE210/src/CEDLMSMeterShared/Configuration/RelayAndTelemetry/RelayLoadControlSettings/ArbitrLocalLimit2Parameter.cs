/*
 * Defines the local limit 2 arbitrator parameter, giving the base class the fixed arbitrator name
 * ARBITR_Local_Limit2_I.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.RelayLoadControlSettings
{
    /// <summary>
    ///ARBITR_Local_Limit2_I
    /// </summary>
    [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_2")]
    public class ArbitrLocalLimit2Parameter : ArbitratorParameter
    {
        /// <summary>
        /// Callers supply only the localizer, so every instance gets the same arbitrator name.
        /// </summary>
        public ArbitrLocalLimit2Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit2_I") { }
    }
}
