/*
 * Defines the end point of a channel's delivery time window: the base parameter with its Point
 * fixed to "End" and its caption key given by the class attribute.
 */
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionTime
{
    #region Общие
    [AtCaptionLocalizationKey("DELIVERY_MESSAGE_TIME_End")]
    public class DeliveryMessageDateTimeEndParameter : DeliveryMessageDateTimeParameter
    {
        /// <summary>
        /// The push number is passed through unchanged and is used only to build the shared
        /// relation key.
        /// </summary>
        public DeliveryMessageDateTimeEndParameter(ICEStringLocalizer localizer, string pushNumber) : base(localizer, pushNumber, "End")
        {
        }
   }
    #endregion
}
