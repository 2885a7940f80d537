using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.TiltSensorFunctionality;

/// <summary>
/// Tilt sensor: the angle limit and the state of event blocking, exchanged by state key.
/// </summary>
public class TiltSensorFunctionalityParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer,
    TiltSensorAngelMaxParameter tiltSensorAngelMaxParameter,
    TiltSensorBlokingEventsCurrentStateParameter tiltSensorBlokingEventsCurrentStateParameter)
    : OtherGroupCommon(runtime, version, localizer, localizer["DeviceTiltSensor"], tiltSensorAngelMaxParameter, tiltSensorBlokingEventsCurrentStateParameter)
{
}
