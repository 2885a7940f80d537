/*
 * Binds the shared RelaySignalContactState parameter to signal relay 3. It adds only attributes
 * and fixed constructor arguments.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay3ControlSettings
{
    [AtLibraryKey("AT_DIO_RELAY_SIGNAL_3_CONTACTSTATE_PARAMETER")]
    [AtCaptionLocalizationKey("AT_DIO_SIGNALRELAY_CONTACTSTATE_CONNECTED_CAPTION")]
    public class DIO_SIGNALRELAY3_CONTACTSTATE : RelaySignalContactState
    {
        /// <summary>
        /// ToUpper leaves the enum name as "SIGNAL_RELAY3", which becomes the relay type string.
        /// The false flag is the same one the relay 2 version passes.
        /// </summary>
        public DIO_SIGNALRELAY3_CONTACTSTATE(ICEStringLocalizer localizer)
            : base(localizer, RelayType.SIGNAL_RELAY3.ToString().ToUpper(), false)
        {
        }
    }
}
