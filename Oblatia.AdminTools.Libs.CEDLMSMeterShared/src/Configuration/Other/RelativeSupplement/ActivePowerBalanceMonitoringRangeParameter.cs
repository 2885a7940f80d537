using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.RelativeSupplement;

/// <summary>
/// Power balance monitoring range: the value 0 or 1 of its bit in the two-element accounting settings
/// (ST_TWO_ELEMENT_ACCOUNTING_SETTINGS, read and written by ActivePowerBalanceControlGroup).
/// </summary>
[AtLibraryKey("AT_POWER_BALANCE_MONITORING_RANGE")]
[AtCaptionLocalizationKey("AT_POWER_BALANCE_MONITORING_RANGE_CAPTION")]
public class ActivePowerBalanceMonitoringRangeParameter : ComboBoxCommonParameter<PowerBalanceMonitoringRange>
{
    public ActivePowerBalanceMonitoringRangeParameter(ICEStringLocalizer localizer)
        : base([new ParameterItem("0", "0", localizer["Off"]), new ParameterItem("1", "1", localizer["On"])])
    {
    }
}
