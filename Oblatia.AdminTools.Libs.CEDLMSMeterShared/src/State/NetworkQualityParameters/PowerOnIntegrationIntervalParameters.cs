/*
 * Declares three two-column parameters holding the minimum and maximum of active, reactive and
 * full power over the integration interval. Each one passes a pair of HES symbols to
 * TwoColumnCommonParameter. The first symbol fills column 0 and the second fills column 1. That
 * order matters, because PowerOnIntegrationIntervalParametersGroup captions column 0 as the
 * minimum and column 1 as the maximum.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.NetworkQualityParameters
{
    [AtLibraryKey("AT_POWER_ACTIVE_ON_INTEGRATION_INTERVAL")]
    [AtCaptionLocalizationKey("PHT_PowerActive")]
    public class PowerActiveOnIntegrationIntervalParameter : TwoColumnCommonParameter
    {
        /// <summary>
        /// The minimum symbol comes first so it lands under the group's min caption, and the
        /// maximum comes second.
        /// </summary>
        public PowerActiveOnIntegrationIntervalParameter(ICEStringLocalizer localizer) : base(localizer, "PHT_PminPeriod", "PHT_PmaxPeriod")
        {

        }
    }
    [AtLibraryKey("AT_POWER_REACTIVE_ON_INTEGRATION_INTERVAL")]
    [AtCaptionLocalizationKey("PHT_PowerReactive")]
    public class PowerReactiveOnIntegrationIntervalParameter : TwoColumnCommonParameter
    {
        public PowerReactiveOnIntegrationIntervalParameter(ICEStringLocalizer localizer) : base(localizer, "PHT_QminPeriod", "PHT_QmaxPeriod")
        {

        }
    }
    [AtLibraryKey("AT_POWER_FULL_ON_INTEGRATION_INTERVAL")]
    [AtCaptionLocalizationKey("PHT_PowerFull")]
    public class PowerFullOnIntegrationIntervalParameter : TwoColumnCommonParameter
    {
        public PowerFullOnIntegrationIntervalParameter(ICEStringLocalizer localizer) : base(localizer, "PHT_SminPeriod", "PHT_SmaxPeriod")
        {

        }
    }
}
