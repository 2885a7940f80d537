/*
 * Slot 3 variant of the push client name parameter. It passes the localizer and the fixed string
 * "PUSH_3" to the base, and its library key names the same slot.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    [AtLibraryKey("AT_PUSH_3_CLIENT_NAME")]
    public class PushClientNameParameter_3 : PushClientNameParameter
    {
        public PushClientNameParameter_3(ICEStringLocalizer localizer)
            : base(localizer, "PUSH_3")
        {
        }
    }
}
