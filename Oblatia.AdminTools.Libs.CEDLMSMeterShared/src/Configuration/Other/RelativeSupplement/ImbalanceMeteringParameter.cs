using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.RelativeSupplement;

/// <summary>
/// Imbalance metering: the value 0 or 1 of its bit in the two-element accounting settings
/// (ST_TWO_ELEMENT_ACCOUNTING_SETTINGS, read and written by ActivePowerBalanceControlGroup).
/// </summary>
[AtLibraryKey("AT_UNBALANCE_METERING")]
[AtCaptionLocalizationKey("AT_UNBALANCE_METERING_CAPTION")]
public class ImbalanceMeteringParameter : ComboBoxCommonParameter<PowerImbalanceMetering>
{
    public ImbalanceMeteringParameter(ICEStringLocalizer localizer)
        : base([new ParameterItem("0", "0", localizer["UNBALANCE_METERING_Auto"]), new ParameterItem("1", "1", localizer["UNBALANCE_METERING_PhaseChannel"])])
    {
    }
}
