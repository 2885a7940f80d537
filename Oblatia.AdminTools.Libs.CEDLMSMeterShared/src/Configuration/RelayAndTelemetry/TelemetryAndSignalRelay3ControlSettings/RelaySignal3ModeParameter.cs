/*
 * Binds the shared RelaySignalMode parameter to signal relay 3. The relay 3 control work group
 * reads and writes this parameter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay3ControlSettings
{
    [AtLibraryKey("AT_RELAY_SIGNAL_3_OPERATION_MODE")]
    public class RelaySignal3ModeParameter : RelaySignalMode
    {
        /// <summary>
        /// Passes relay type "SIGNAL_RELAY3" and a false flag to RelaySignalMode.
        /// </summary>
        public RelaySignal3ModeParameter(ICEStringLocalizer localizer)
            : base(localizer, RelayType.SIGNAL_RELAY3.ToString().ToUpper(), false)
        {
        }
    }
}
