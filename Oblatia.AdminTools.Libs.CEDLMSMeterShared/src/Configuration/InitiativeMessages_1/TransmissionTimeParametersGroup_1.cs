/*
 * Builds the transmission time group for push slot 1 from its delivery start and end time
 * parameters. It forwards runtime, localizer, device version and the fixed string "PUSH_1" to the
 * base, then the start parameter before the end parameter.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionTime;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1
{
    public class TransmissionTimeParametersGroup_1 : TransmissionTimeParametersGroup
    {
        public TransmissionTimeParametersGroup_1(Runtime runtime, ICEStringLocalizer localizer, 
            DeviceVersion version,
            DeliveryMessageDateTimeStartParameter_1 deliveryMessageDateTimeStartParameter,
            DeliveryMessageDateTimeEndParameter_1 deliveryMessageDateTimeEndParameter) 
            : base(runtime, localizer, version, "PUSH_1", deliveryMessageDateTimeStartParameter, deliveryMessageDateTimeEndParameter)
        {
        }
    }
}
