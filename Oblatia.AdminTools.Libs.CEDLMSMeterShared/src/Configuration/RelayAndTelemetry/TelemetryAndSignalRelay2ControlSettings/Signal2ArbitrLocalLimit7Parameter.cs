/*
 * Supplies the seventh local arbitrator parameter for signal relay 2, the last one passed to the
 * arbitrator group.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay2ControlSettings
{
    [AtLibraryKey("AT_RELAY_SIGNAL_2_ARBITR_LOCAL_7")]
    public class Signal2ArbitrLocalLimit7Parameter : ArbitratorParameter
    {
        /// <summary>
        /// Its identifier is "ARBITR_Local_RegisterMonitor", not a limit-7 name. The relay 3
        /// seventh parameter passes the same string.
        /// </summary>
        public Signal2ArbitrLocalLimit7Parameter(ICEStringLocalizer localizer)
            : base(localizer, ("ARBITR_Local_RegisterMonitor"))
        {
        }
    }
}
