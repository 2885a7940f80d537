/*
 * Declares four read-only text parameters for daily and monthly active power figures. Each is tied
 * to its HES state key only through its AtMeta attribute. All four pass null for both base
 * constructor arguments, so none of them receives an OBIS tag list. That differs from the breach
 * and reactive power factor maximum parameters, which resolve tags from the device version. The
 * classes share no state and depend on no call order.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.NetworkQualityParameters
{
    [AtLibraryKey("AT_DAILY_ACTIVE_POWER_BY_DAY_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "PHT_PmaxDay")]
    [AtCaptionLocalizationKey("AT_DAILY_ACTIVE_POWER_BY_DAY_PARAMETER_CAPTION")]
    public class DailyActivePowerByDayParameter : TextBoxEditorReadOnlyCommonParameter
    {
        /// <summary>
        /// Neither a first argument nor a tag list is supplied. Any reading for this parameter must
        /// therefore come through whatever consumes its HES_STATE_KEY attribute rather than through
        /// tags.
        /// </summary>
        public DailyActivePowerByDayParameter() : base(null, null)
        {

        }
    }

    [AtLibraryKey("AT_DAILY_ACTIVE_POWER_BY_DAY_PEAK_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "PHT_PmaxDayPeak")]
    [AtCaptionLocalizationKey("AT_DAILY_ACTIVE_POWER_BY_DAY_PEAK_PARAMETER_CAPTION")]
    public class DailyActivePowerByDayPeakParameter : TextBoxEditorReadOnlyCommonParameter
    {
        public DailyActivePowerByDayPeakParameter() : base(null, null)
        {

        }
    }

    /// <summary>
    /// The state key here is a monthly average, although the class and library key speak of daily
    /// power.
    /// </summary>
    [AtLibraryKey("AT_DAILY_ACTIVE_POWER_AVG_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "PHT_PavgMonth")]
    [AtCaptionLocalizationKey("AT_DAILY_ACTIVE_POWER_AVG_PARAMETER_CAPTION")]
    public class DailyActivePowerAvgParameter : TextBoxEditorReadOnlyCommonParameter
    {
        public DailyActivePowerAvgParameter() : base(null, null)
        {

        }
    }

    [AtLibraryKey("AT_DAILY_ACTIVE_POWER_AVG_PEAK_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "PHT_PavgMonthPeak")]
    [AtCaptionLocalizationKey("AT_DAILY_ACTIVE_POWER_AVG_PEAK_PARAMETER_CAPTION")]
    public class DailyActivePowerAvgPeakParameter : TextBoxEditorReadOnlyCommonParameter
    {
        public DailyActivePowerAvgPeakParameter() : base(null, null)
        {

        }
    }
}
