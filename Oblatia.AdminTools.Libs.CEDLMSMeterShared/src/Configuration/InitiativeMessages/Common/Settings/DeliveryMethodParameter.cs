/*
 * Defines the delivery method setting for one push channel. It offers a combo box with three
 * transport choices and is tagged with a state key whose {PUSH} placeholder is filled from
 * pushNumber. This lets the same class serve every push channel, with the settings group adding it
 * only for matching meter versions.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;

/// <summary>
/// The delivery method choices are the listed TransportServiceType members; each item carries the
/// enum name, its integer value as text and a localized caption.
/// </summary>
[AtCaptionLocalizationKey("AT_PUSH_DELIVERY_METHOD_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_{PUSH}_DELIVERY_METHOD")]
public class DeliveryMethodParameter : ComboBoxCommonParameter<TransportServiceType>
{
    /// <summary>
    /// The choices appear in the order listed here. Each caption key is DELIVERY_METHOD_ followed
    /// by the enum name, so a new choice needs a matching localization entry. pushNumber affects
    /// only the tag.
    /// </summary>
    public DeliveryMethodParameter(ICEStringLocalizer localizer, string pushNumber) : base(values: [
        new ParameterItem(
                TransportServiceType.Tcp.ToString(),
                ((int)TransportServiceType.Tcp).ToString(),
                localizer["DELIVERY_METHOD_Tcp"]),
        new ParameterItem(
                TransportServiceType.Hdlc.ToString(),
                ((int)TransportServiceType.Hdlc).ToString(),
                localizer["DELIVERY_METHOD_Hdlc"]),
        new ParameterItem(
                TransportServiceType.CommunicationModule.ToString(),
                ((int)TransportServiceType.CommunicationModule).ToString(),
                localizer["DELIVERY_METHOD_CommunicationModule"])],
            tags: [CommonMethods.GetTagObis("ST_{PUSH}_DELIVERY_METHOD", null, "PUSH", pushNumber)])
    {
    }
}
