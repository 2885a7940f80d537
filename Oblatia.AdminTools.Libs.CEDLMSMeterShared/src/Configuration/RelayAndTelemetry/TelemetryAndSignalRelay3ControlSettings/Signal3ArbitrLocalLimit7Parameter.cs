/*
 * Supplies the seventh local arbitrator parameter for signal relay 3, the last one passed to the
 * arbitrator group.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay3ControlSettings
{
    [AtLibraryKey("AT_RELAY_SIGNAL_3_ARBITR_LOCAL_7")]
    public class Signal3ArbitrLocalLimit7Parameter : ArbitratorParameter
    {
        /// <summary>
        /// The identifier "ARBITR_Local_RegisterMonitor" matches the relay 2 seventh parameter;
        /// only the library key separates them.
        /// </summary>
        public Signal3ArbitrLocalLimit7Parameter(ICEStringLocalizer localizer)
            : base(localizer, ("ARBITR_Local_RegisterMonitor"))
        {
        }
    }
}
