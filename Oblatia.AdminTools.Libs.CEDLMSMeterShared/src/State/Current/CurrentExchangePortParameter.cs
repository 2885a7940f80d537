/*
 * Shows the meter's current exchange port as a read-only combo box with four fixed items, each
 * pairing a raw value with a localized caption.
 */
using Oblatia.AdminTools.DataModel;
using System.Text.Json;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Current;

[AtLibraryKey("AT_CURRENT_EXCHANGE_PORT")]
[AtMeta<string>("HES_STATE_KEY", "ST_CURRENT_CONNECTION_INTERFACE_PORT")]
[AtCaptionLocalizationKey("AT_CURRENT_EXCHANGE_PORT_CAPTION")]
public class CurrentExchangePortParameter(ICEStringLocalizer localizer
    ) : ComboBoxReadOnlyCommonParameter([new ParameterItem("", "OPTO", localizer["PORT_OPTO"]),
                                         new ParameterItem("", "COM1", localizer["PORT_COM1"]),
                                         new ParameterItem("", "COM2", localizer["PORT_COM2"]),
                                         new ParameterItem("", "COM3", localizer["PORT_COM3"])])
{
    /// <summary>
    /// Unwraps the JSON payload into its CommunicationChannel text before the base stores it. A
    /// null input or a JSON null literal passes through as received, and malformed JSON throws from
    /// Deserialize.
    /// </summary>
    public override void SetValue(string val, bool setState = true)
    {
        var str = val;
        if (val is not null)
        {
            var interfaceDto = JsonSerializer.Deserialize<CurrentConnectionInterfaceDTO>(val);
            if (interfaceDto is not null)
            {
                // For a channel whose text is COM2, the base receives "COM2", which matches the
                // third item's value.
                str = interfaceDto.CommunicationChannel.ToString();
            }
        }
        base.SetValue(str!, setState);
    }
}
