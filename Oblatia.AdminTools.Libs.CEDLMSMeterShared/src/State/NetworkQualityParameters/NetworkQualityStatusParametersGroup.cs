/*
 * Puts the day and current network quality status parameters into one captioned section. The
 * constructor only forwards the runtime, the device version, the localizer, the localized caption
 * and both parameters, day parameter first, to StateGroupCommon. No exchange logic is defined
 * here, so any behaviour beyond construction comes from StateGroupCommon.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.NetworkQualityParameters
{
    public class NetworkQualityStatusParametersGroup : StateGroupCommon
    {
        public NetworkQualityStatusParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer,
            NetworkQualityStatusForDayParameter networkQualityStatusForDayParameter,
            NetworkQualityStatusParameter networkQualityStatusParameter) : base(runtime, version, localizer, localizer[nameof(Resources.AT_NETWORK_QUALITY_STATUS_CAPTION)], new CommonOperationParameter[]
        {
            networkQualityStatusForDayParameter,
            networkQualityStatusParameter
        })
        {
        }
    }
}
