/*
 * Binds the shared RelaySignalContactState parameter to signal relay 2. It adds only attributes
 * and fixed constructor arguments.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay2ControlSettings
{
    [AtLibraryKey("AT_DIO_RELAY_SIGNAL_2_CONTACTSTATE_PARAMETER")]
    [AtCaptionLocalizationKey("AT_DIO_SIGNALRELAY_CONTACTSTATE_CONNECTED_CAPTION")]
    public class DIO_SIGNALRELAY2_CONTACTSTATE : RelaySignalContactState
    {
        /// <summary>
        /// The enum member name is already upper case, so ToUpper leaves "SIGNAL_RELAY2" as the
        /// relay type string. The false flag goes to the base as given.
        /// </summary>
        public DIO_SIGNALRELAY2_CONTACTSTATE(ICEStringLocalizer localizer)
            : base(localizer, RelayType.SIGNAL_RELAY2.ToString().ToUpper(), false)
        {
        }
    }
}
