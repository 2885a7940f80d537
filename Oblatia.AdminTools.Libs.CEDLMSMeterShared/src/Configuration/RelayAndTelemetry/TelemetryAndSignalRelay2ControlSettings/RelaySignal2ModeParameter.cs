/*
 * Binds the shared RelaySignalMode parameter to signal relay 2. The relay 2 control work group
 * reads and writes this parameter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay2ControlSettings
{
    [AtLibraryKey("AT_RELAY_SIGNAL_2_OPERATION_MODE")]
    public class RelaySignal2ModeParameter : RelaySignalMode
    {
        /// <summary>
        /// Passes relay type "SIGNAL_RELAY2" and a false flag to RelaySignalMode.
        /// </summary>
        public RelaySignal2ModeParameter(ICEStringLocalizer localizer)
            : base(localizer, RelayType.SIGNAL_RELAY2.ToString().ToUpper(), false)
        {
        }
    }
}
