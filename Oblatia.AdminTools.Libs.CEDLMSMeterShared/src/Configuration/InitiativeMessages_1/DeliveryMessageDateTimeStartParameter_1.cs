/*
 * Slot 1 variant of the delivery start time parameter. It adds no behaviour of its own: it only
 * fixes the string "PUSH_1" that goes to the base with the localizer, which matches the PUSH_1 in
 * its library key.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionTime;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1
{
    [AtLibraryKey("AT_PUSH_1_DELIVERY_MESSAGE_TIME_START")]
    public class DeliveryMessageDateTimeStartParameter_1 : DeliveryMessageDateTimeStartParameter
    {
        public DeliveryMessageDateTimeStartParameter_1(ICEStringLocalizer localizer)
            : base(localizer, "PUSH_1")
        {
        }
    }
}
