using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.RelativeSupplement;

/// <summary>
/// Active energy metering with the load disconnected: the value 0 or 1 of its bit in the two-element accounting settings
/// (ST_TWO_ELEMENT_ACCOUNTING_SETTINGS, read and written by ActivePowerBalanceControlGroup).
/// </summary>
[AtLibraryKey("AT_ACTIVE_ENERGY_METERING_WITH_LOAD_DISCONNECTED")]
[AtCaptionLocalizationKey("AT_ACTIVE_ENERGY_METERING_WITH_LOAD_DISCONNECTED_CAPTION")]
public class ActiveEnergyMeteringWithLoadDisconnectedParameter : ComboBoxCommonParameter<ActiveEnergyMeteringWithloadDisconnected>
{
    public ActiveEnergyMeteringWithLoadDisconnectedParameter(ICEStringLocalizer localizer)
        : base([new ParameterItem("0", "0", localizer["Off"]), new ParameterItem("1", "1", localizer["On"])])
    {
    }
}
