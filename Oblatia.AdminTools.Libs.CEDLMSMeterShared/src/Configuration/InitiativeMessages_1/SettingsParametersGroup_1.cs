/*
 * Assembles the settings group for push slot 1 from four slot 1 parameters: output message port
 * setting, message reason, client name and delivery method. The constructor passes them to the
 * base in that order, after runtime, localizer, device version and the fixed string "PUSH_1".
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1
{
    public class SettingsParametersGroup_1 : SettingsParametersGroup
    {
        /// <summary>
        /// Each parameter is typed as its _1 class, so the compiler rejects a parameter built for
        /// another slot.
        /// </summary>
        public SettingsParametersGroup_1(Runtime runtime, ICEStringLocalizer localizer,
            DeviceVersion version, 
            InitiativeMessagesSettingParameter_1 initiativeMessagesSettingParameter, 
            OutPutMessageReasonParameter_1 outPutMessageReasonParameter,
            PushClientNameParameter_1 pushClientNameParameter,
            DeliveryMethodParameter_1 deliveryMethodParameter)

            : base(runtime, localizer, version, "PUSH_1", 
                initiativeMessagesSettingParameter, 
                outPutMessageReasonParameter,
                pushClientNameParameter, 
                deliveryMethodParameter)
        {
        }
    }
}
