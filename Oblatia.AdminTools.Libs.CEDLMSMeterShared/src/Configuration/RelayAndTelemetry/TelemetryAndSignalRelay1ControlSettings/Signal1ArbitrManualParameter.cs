/*
 * Declares the manual arbitrator entry for the first signal relay, passing "ARBITR_Manual" to
 * ArbitratorParameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.Common;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay1ControlSettings
{
    [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_MANUAL")]
    public class Signal1ArbitrManualParameter : ArbitratorParameter
    {
        public Signal1ArbitrManualParameter(ICEStringLocalizer localizer)
            : base(localizer, "ARBITR_Manual")
        { }
    }
}
