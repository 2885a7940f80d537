/*
 * Slot 1 variant of the delivery method parameter. It passes the localizer and the fixed slot
 * string "PUSH_1" to the base, and its library key carries the same slot number.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1
{
    [AtLibraryKey("AT_PUSH_1_DELIVERY_METHOD")]
    public class DeliveryMethodParameter_1 : DeliveryMethodParameter
    {
        public DeliveryMethodParameter_1(ICEStringLocalizer localizer)
            : base(localizer, "PUSH_1")
        {
        }
    }
}
