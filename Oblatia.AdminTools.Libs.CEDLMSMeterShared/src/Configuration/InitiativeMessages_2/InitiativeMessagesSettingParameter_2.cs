/*
 * Slot 2 variant of the setting parameter, keyed as the output message port. Unlike most slot
 * parameters it also needs the device version, which it forwards to the base with the localizer
 * and the fixed string "PUSH_2".
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_2
{
    [AtLibraryKey("AT_PUSH_2_OUTPUT_MESSAGE_PORT")]
    public class InitiativeMessagesSettingParameter_2 : InitiativeMessagesSettingParameter
    {
        public InitiativeMessagesSettingParameter_2(
            ICEStringLocalizer localizer,
            DeviceVersion version)
            : base(localizer, version, "PUSH_2")
        {
        }
    }
}
