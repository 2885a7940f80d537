/*
 * Defines the local limit 3 arbitrator parameter, giving the base class the fixed arbitrator name
 * ARBITR_Local_Limit3_U.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.RelayLoadControlSettings
{
    /// <summary>
    ///ARBITR_Local_Limit3_U
    /// </summary>
    [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_3")]
    public class ArbitrLocalLimit3Parameter : ArbitratorParameter
    {
        /// <summary>
        /// Callers supply only the localizer, so every instance gets the same arbitrator name.
        /// </summary>
        public ArbitrLocalLimit3Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit3_U") { }
    }
}
