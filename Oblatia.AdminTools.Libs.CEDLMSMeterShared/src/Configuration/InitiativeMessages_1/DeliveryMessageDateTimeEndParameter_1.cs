/*
 * Ties the shared delivery end time parameter to push slot 1. The constructor passes the localizer
 * and the fixed string "PUSH_1" to the base, and the library key names the same slot.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionTime;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1
{
    [AtLibraryKey("AT_PUSH_1_DELIVERY_MESSAGE_TIME_END")]
    public class DeliveryMessageDateTimeEndParameter_1 : DeliveryMessageDateTimeEndParameter
    {
        public DeliveryMessageDateTimeEndParameter_1(ICEStringLocalizer localizer)
            : base(localizer, "PUSH_1")
        {
        }
    }
}
