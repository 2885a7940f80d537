/*
 * Holds a checkbox for whether writing is allowed without the button on one port, exchanged as
 * JSON. SetValue parses a document that covers several interfaces and keeps only this port's
 * permission. GetValue serializes a DTO for this port alone. In both directions the port name must
 * parse as a Port enum member, or the parameter fails.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

[AtCaptionLocalizationKey("ST_WRITE_WITHOUT_BUTTON_BLOCK")]
[AtMeta<string>("HES_STATE_KEY", "ST_WRITE_WITHOUT_BUTTON_BLOCK")]
public class WriteWithoutButtonLockParameter : CommonReadWriteParameter
{
    public string Port { get; }

    public WriteWithoutButtonLockParameter(string port)
        : base(null, null)
    {
        Port = port;
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        State = ParameterState.Unknown;

        Values = new ObservableCollection<ParameterValue>
        {
            new ParameterValue
            {
                Editable = true,
                Editor = Editor.CreateCheckbox(),
                Value = null
            }
        };
    }

    public override void SetValue(string val, bool setState = true)
    {
        if (val is not null)
        {
            // Malformed JSON makes the deserializer throw. The group's Read then marks this
            // parameter failed and rethrows.
            var envelope = JsonSerializer.Deserialize<BlockWritingWithoutPressingDstpButtonDTO>(val);

            if (envelope is not null && Enum.TryParse<Port>(Port, out var pt))
            {
                var perm = envelope.GetInterfacePermission(pt);
                if (perm is not null)
                {
                    Values[0].Value = perm;
                    SetState(true);
                    return;
                }

                // A valid document with no entry for this port counts as absent, not as a failure.
                SetStateAbsent();
                return;
            }
        }

        SetState(false);
    }

    public override string? GetValue()
    {
        var val = Values[0].Value;
        // Parsing ignores case, so a bool or the text "true"/"False" works. For example, true on
        // port Local becomes a serialized DTO built from Local and true.
        if (val is not null && bool.TryParse(val.ToString(), out var allow) &&
            Enum.TryParse<Port>(Port, out var pt))
        {
            var item = new BlockWritingWithoutPressingDstpButtonForInterfaceDTO(pt, allow);
            return JsonSerializer.Serialize(item);
        }

        SetState(false);
        return null;
    }
}
