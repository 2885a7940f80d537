/*
 * Slot 2 variant of the push client name parameter. It passes the localizer and the fixed string
 * "PUSH_2" to the base, and its library key names the same slot.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_2
{
    [AtLibraryKey("AT_PUSH_2_CLIENT_NAME")]
    public class PushClientNameParameter_2 : PushClientNameParameter
    {
        public PushClientNameParameter_2(ICEStringLocalizer localizer)
            : base(localizer, "PUSH_2")
        {
        }
    }
}
