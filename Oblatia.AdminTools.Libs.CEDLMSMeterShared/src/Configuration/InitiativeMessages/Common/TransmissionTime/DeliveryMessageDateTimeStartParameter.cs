/*
 * Defines the start point of a channel's delivery time window by fixing the base parameter's Point
 * to "Start"; its caption key comes from the class attribute.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionTime
{
    [AtCaptionLocalizationKey("DELIVERY_MESSAGE_TIME_Start")]
    public class DeliveryMessageDateTimeStartParameter : DeliveryMessageDateTimeParameter
    {
        /// <summary>
        /// Only the push number varies between channels, and it feeds the base relation key.
        /// </summary>
        public DeliveryMessageDateTimeStartParameter(ICEStringLocalizer localizer, string pushNumber) : base(localizer, pushNumber, "Start") { }
    }
}
