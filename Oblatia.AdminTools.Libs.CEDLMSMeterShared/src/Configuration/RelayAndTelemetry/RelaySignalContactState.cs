/*
 * Converts one relay's signal contact state between a combo-box index (0 for disconnected, 1 for
 * connected, plus a "-" entry in read-only mode) and JSON. The relay name passed in is parsed
 * case-insensitively into RelaySignalType on every read and write. GetValue writes a DTO for this
 * single relay. SetValue reads a DTO that covers several relays and takes this relay's state out
 * of it.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry;

[AtMeta<string>("HES_STATE_KEY", "ST_DIO_SIGNALRELAY_CONTACTS_STATE")]
public class RelaySignalContactState : CommonReadWriteParameter
{
    private string _relay;

    /// <summary>
    /// The read-only flag picks the tag that is read or written, with ST_DISCRETE_OUTPUT when
    /// read-only and the contact-state tag otherwise. The same flag also sets the access level,
    /// whether the value can be edited, and which editor is used.
    /// </summary>
    public RelaySignalContactState(ICEStringLocalizer localizer, string relay, bool isReadOnly = false)
        : base(null!, isReadOnly
            ? [CommonMethods.GetTagObis("ST_DISCRETE_OUTPUT")]
            : [CommonMethods.GetTagObis("ST_DIO_SIGNALRELAY_CONTACTS_STATE")])
    {
        Visible = true;
        ParameterAccessLevel = isReadOnly ? ParameterAccessLevel.ReadAccess : ParameterAccessLevel.ReadWriteAccess;
        State = ParameterState.Checked;
        Values = new ObservableCollection<ParameterValue>() {
            new ParameterValue {
                // Only the read-only editor has a third "-" item, at index 2, which SetValue
                // selects when it receives "-".
                Editable = !isReadOnly,
                Editor = isReadOnly ? Editor.CreateCommonComboBox(localizer["RelaySignalContactState_Disconnected"], localizer["RelaySignalContactState_Connected"], "-") : Editor.CreateCommonComboBox(localizer["RelaySignalContactState_Disconnected"], localizer["RelaySignalContactState_Connected"]),
                Value = null
            }
        };

        _relay = relay;
    }

    /// <summary>
    /// Example: with index 1 and a relay name that parses, the result is the serialized DTO with
    /// isConnected true. A null value, the "-" index 2, or an unknown relay name all give null.
    /// </summary>
    public override string GetValue()
    {
        var value = Values[0].Value?.ToString();
        if (byte.TryParse(value, out var relayState))
        {
            if (relayState is 0 or 1)
            {
                bool isConnected = relayState == 1;

                if (System.Enum.TryParse(_relay, true, out RelaySignalType relayType))
                {
                    return JsonSerializer.Serialize(new SignalRelayContactStateDTO(relayType, isConnected));
                }
            }
        }

        return null!;
    }

    public override void SetValue(string val, bool setState = true)
    {
        try
        {
            if (val == "-")
            {
                // Selects the last editor item, so with three items the index is 2. If there is no
                // editor or no item list, the value becomes null.
                Values[0].Value = Values[0].Editor?.ValidValues?.Count - 1;
                ExecState = ParameterExecutionState.ParameterExecSuccessful;
            }
            else if (val != null)
            {
                var stateDto = JsonSerializer.Deserialize<SignalRelaysContactStateDTO>(val);
                // When the DTO deserializes to null or the relay name does not parse, the value
                // and ExecState are left unchanged.
                if (stateDto != null)
                {
                    if (System.Enum.TryParse(_relay, true, out RelaySignalType relayType))
                    {
                        // A null result means the DTO has no state for this relay, so the
                        // parameter is marked not supported.
                        if (stateDto.GetRelayState(relayType) is bool connected)
                        {
                            Values[0].Value = connected ? 1 : 0;
                            ExecState = ParameterExecutionState.ParameterExecSuccessful;
                        }
                        else
                        {
                            ExecState = ParameterExecutionState.ParameterNotSupported;
                        }
                    }
                }
            }
        }
        catch
        {
            // Any exception thrown above, such as malformed JSON, ends here and marks the
            // parameter as failed.
            ExecState = ParameterExecutionState.ParameterExecError;
        }
    }
}
