/*
 * Slot 3 variant of the setting parameter, keyed as the output message port. Unlike most slot
 * parameters it also needs the device version, which it forwards to the base with the localizer
 * and the fixed string "PUSH_3".
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    [AtLibraryKey("AT_PUSH_3_OUTPUT_MESSAGE_PORT")]
    public class InitiativeMessagesSettingParameter_3 : InitiativeMessagesSettingParameter
    {
        public InitiativeMessagesSettingParameter_3(
            ICEStringLocalizer localizer,
            DeviceVersion version)
            : base(localizer, version, "PUSH_3")
        {
        }
    }
}
