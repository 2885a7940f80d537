/*
 * Supplies the manual arbitrator parameter for signal relay 2, the first one passed to the
 * arbitrator group.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay2ControlSettings
{
    [AtLibraryKey("AT_RELAY_SIGNAL_2_ARBITR_MANUAL")]
    public class Signal2ArbitrManualParameter : ArbitratorParameter
    {
        /// <summary>
        /// The relay 3 manual parameter uses the same "ARBITR_Manual" identifier; only the library
        /// key differs.
        /// </summary>
        public Signal2ArbitrManualParameter(ICEStringLocalizer localizer)
            : base(localizer, ("ARBITR_Manual"))
        {
        }
    }
}
