/*
 * Builds the transmission time group for push slot 2 from its delivery start and end time
 * parameters. It forwards runtime, localizer, device version and the fixed string "PUSH_2" to the
 * base, then the start parameter before the end parameter.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionTime;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_2
{
    public class TransmissionTimeParametersGroup_2 : TransmissionTimeParametersGroup
    {
        public TransmissionTimeParametersGroup_2(Runtime runtime, ICEStringLocalizer localizer, 
            DeviceVersion version,
            DeliveryMessageDateTimeStartParameter_2 deliveryMessageDateTimeStartParameter,
            DeliveryMessageDateTimeEndParameter_2 deliveryMessageDateTimeEndParameter) 
            : base(runtime, localizer, version, "PUSH_2", deliveryMessageDateTimeStartParameter, deliveryMessageDateTimeEndParameter)
        {
        }
    }
}
