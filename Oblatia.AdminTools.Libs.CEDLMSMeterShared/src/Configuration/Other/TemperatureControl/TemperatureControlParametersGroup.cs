using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.TemperatureControl;

/// <summary>
/// Temperature control settings. No device state of the DLMS drivers carries them, so the group
/// holds no parameters yet.
/// </summary>
public class TemperatureControlParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer)
    : OtherGroupCommon(runtime, version, localizer, localizer["AT_TEMPERATURE_CONTROL"])
{
}
