/*
 * Ties the shared transmission time group to the third push channel by passing the fixed push
 * number "PUSH_3", together with that channel's start and end delivery time parameters, to the
 * base constructor.
 */
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionTime;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    public class TransmissionTimeParametersGroup_3 : TransmissionTimeParametersGroup
    {
        public TransmissionTimeParametersGroup_3(Runtime runtime, ICEStringLocalizer localizer, DataModel.DeviceVersion version, DeliveryMessageDateTimeStartParameter_3 deliveryMessageDateTimeStartParameter, DeliveryMessageDateTimeEndParameter_3 deliveryMessageDateTimeEndParameter) : base(runtime, localizer, version, "PUSH_3", deliveryMessageDateTimeStartParameter, deliveryMessageDateTimeEndParameter) { }
    }
}
