/*
 * Slot 2 variant of the delivery method parameter. It passes the localizer and the fixed slot
 * string "PUSH_2" to the base, and its library key carries the same slot number.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_2
{
    [AtLibraryKey("AT_PUSH_2_DELIVERY_METHOD")]
    public class DeliveryMethodParameter_2 : DeliveryMethodParameter
    {
        public DeliveryMethodParameter_2(ICEStringLocalizer localizer)
            : base(localizer, "PUSH_2")
        {
        }
    }
}
