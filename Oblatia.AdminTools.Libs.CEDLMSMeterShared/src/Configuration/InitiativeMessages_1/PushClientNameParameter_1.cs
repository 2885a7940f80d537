/*
 * Slot 1 variant of the push client name parameter. It passes the localizer and the fixed string
 * "PUSH_1" to the base, and its library key names the same slot.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1
{
    [AtLibraryKey("AT_PUSH_1_CLIENT_NAME")]
    public class PushClientNameParameter_1 : PushClientNameParameter
    {
        public PushClientNameParameter_1(ICEStringLocalizer localizer)
            : base(localizer, "PUSH_1")
        {
        }
    }
}
