using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.IntegrationIntervals;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.Profile;

/// <summary>
/// Интервал усреднения профилей: one of the ProfileAveragingInterval members, exchanged by name
/// (e.g. "Interval_1800"); a choice that is no member gives no value, so nothing is written.
/// </summary>
[AtLibraryKey("AT_PROFILE_CONFIG_INTERVAL")]
[AtCaptionLocalizationKey("AT_PROFILE_CONFIG_INTERVAL_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_PROFILE_AVERAGING_INTERVAL")]
public class ProfileAveragingIntervalParameter : ComboBoxCommonParameter<ProfileAveragingInterval>
{
    public ProfileAveragingIntervalParameter(ICEStringLocalizer localizer)
        : base(Enum.GetValues<ProfileAveragingInterval>()
            .Select(x => new ParameterItem(x.ToString(), ((int)x).ToString(), localizer[$"PROFILE_INTERVAL_Min_{int.Parse(x.ToString()["Interval_".Length..]) / 60}"]))
            .ToArray())
    {
    }
}
