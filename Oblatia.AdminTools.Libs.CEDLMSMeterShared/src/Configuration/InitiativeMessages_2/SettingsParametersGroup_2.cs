/*
 * Assembles the settings group for push slot 2 from four slot 2 parameters: output message port
 * setting, message reason, client name and delivery method. The constructor passes them to the
 * base in that order, after runtime, localizer, device version and the fixed string "PUSH_2".
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_2
{
    public class SettingsParametersGroup_2 : SettingsParametersGroup
    {
        /// <summary>
        /// Each parameter is typed as its _2 class, so the compiler rejects a parameter built for
        /// another slot.
        /// </summary>
        public SettingsParametersGroup_2(Runtime runtime, ICEStringLocalizer localizer,
            DeviceVersion version, 
            InitiativeMessagesSettingParameter_2 initiativeMessagesSettingParameter, 
            OutPutMessageReasonParameter_2 outPutMessageReasonParameter,
            PushClientNameParameter_2 pushClientNameParameter,
            DeliveryMethodParameter_2 deliveryMethodParameter)

            : base(runtime, localizer, version, "PUSH_2", 
                initiativeMessagesSettingParameter, 
                outPutMessageReasonParameter,
                pushClientNameParameter, 
                deliveryMethodParameter)
        {
        }
    }
}
