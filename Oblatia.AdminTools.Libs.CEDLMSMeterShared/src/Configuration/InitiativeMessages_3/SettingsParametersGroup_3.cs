/*
 * Assembles the settings group for push slot 3 from four slot 3 parameters: output message port
 * setting, message reason, client name and delivery method. The constructor passes them to the
 * base in that order, after runtime, localizer, device version and the fixed string "PUSH_3".
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    public class SettingsParametersGroup_3 : SettingsParametersGroup
    {
        /// <summary>
        /// Each parameter is typed as its _3 class, so the compiler rejects a parameter built for
        /// another slot.
        /// </summary>
        public SettingsParametersGroup_3(Runtime runtime, ICEStringLocalizer localizer,
            DeviceVersion version, 
            InitiativeMessagesSettingParameter_3 initiativeMessagesSettingParameter, 
            OutPutMessageReasonParameter_3 outPutMessageReasonParameter,
            PushClientNameParameter_3 pushClientNameParameter,
            DeliveryMethodParameter_3 deliveryMethodParameter)

            : base(runtime, localizer, version, "PUSH_3", 
                initiativeMessagesSettingParameter, 
                outPutMessageReasonParameter,
                pushClientNameParameter, 
                deliveryMethodParameter)
        {
        }
    }
}
