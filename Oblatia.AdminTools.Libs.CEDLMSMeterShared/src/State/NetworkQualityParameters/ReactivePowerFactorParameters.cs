/*
 * Declares two read-only text parameters for the average and maximum reactive power factor. The
 * average has no tags and is linked only through its HES_STATE_KEY attribute. The maximum resolves
 * one OBIS tag for the current device version.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.NetworkQualityParameters
{
    [AtLibraryKey("AT_REACTIVE_POWER_FACTOR_AVG_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "PHT_tgAvg")]
    [AtCaptionLocalizationKey("AT_REACTIVE_POWER_FACTOR_AVG_PARAMETER_CAPTION")]
    public class ReactivePowerFactorAvgParameter : TextBoxEditorReadOnlyCommonParameter
    {
        public ReactivePowerFactorAvgParameter() : base(null, null)
        {

        }
    }

    [AtLibraryKey("AT_REACTIVE_POWER_FACTOR_MAX_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "PHT_tgMax")]
    [AtCaptionLocalizationKey("AT_REACTIVE_POWER_FACTOR_MAX_PARAMETER_CAPTION")]
    public class ReactivePowerFactorMaxParameter : TextBoxEditorReadOnlyCommonParameter
    {
        /// <summary>
        /// PHT_tgMax is used both as the HES state key and as the symbol for the version-specific
        /// tag lookup.
        /// </summary>
        public ReactivePowerFactorMaxParameter(DeviceVersion version) : base(null, [CommonMethods.GetTagObis("PHT_tgMax", version.Symbol)])
        {

        }
    }
}
