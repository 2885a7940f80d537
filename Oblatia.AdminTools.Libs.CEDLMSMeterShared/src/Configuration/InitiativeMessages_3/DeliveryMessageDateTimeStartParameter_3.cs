/*
 * Slot 3 variant of the delivery start time parameter. It adds no behaviour of its own: it only
 * fixes the string "PUSH_3" that goes to the base with the localizer, which matches the PUSH_3 in
 * its library key.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionTime;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    [AtLibraryKey("AT_PUSH_3_DELIVERY_MESSAGE_TIME_START")]
    public class DeliveryMessageDateTimeStartParameter_3 : DeliveryMessageDateTimeStartParameter
    {
        public DeliveryMessageDateTimeStartParameter_3(ICEStringLocalizer localizer)
            : base(localizer, "PUSH_3")
        {
        }
    }
}
