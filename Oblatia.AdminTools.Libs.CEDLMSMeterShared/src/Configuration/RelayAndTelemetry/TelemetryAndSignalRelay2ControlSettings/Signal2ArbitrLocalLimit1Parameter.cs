/*
 * Supplies the local limit 1 arbitrator parameter for signal relay 2, which the arbitrator group
 * receives second, after the manual parameter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay2ControlSettings
{
    [AtLibraryKey("AT_RELAY_SIGNAL_2_ARBITR_LOCAL_1")]
    public class Signal2ArbitrLocalLimit1Parameter : ArbitratorParameter
    {
        /// <summary>
        /// The identifier string "ARBITR_Local_Limit1_ActivePower" carries no relay number; the
        /// relay is told apart by the library key.
        /// </summary>
        public Signal2ArbitrLocalLimit1Parameter(ICEStringLocalizer localizer)
            : base(localizer, ("ARBITR_Local_Limit1_ActivePower"))
        {
        }
    }
}
