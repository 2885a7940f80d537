/*
 * Ties the shared delivery end time parameter to push slot 3. The constructor passes the localizer
 * and the fixed string "PUSH_3" to the base, and the library key names the same slot.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionTime;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    [AtLibraryKey("AT_PUSH_3_DELIVERY_MESSAGE_TIME_END")]
    public class DeliveryMessageDateTimeEndParameter_3 : DeliveryMessageDateTimeEndParameter
    {
        public DeliveryMessageDateTimeEndParameter_3(ICEStringLocalizer localizer)
            : base(localizer, "PUSH_3")
        {
        }
    }
}
