/*
 * Holds one editable number, a port's HDLC intercharacter timeout, which is exchanged with the
 * meter as text under a state key built from the port name. SetValue parses text read from the
 * meter into the single value slot, and GetValue turns that slot back into text for writing. Both
 * mark the parameter failed when the text is not a ushort.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

[AtCaptionLocalizationKey("AT_INTERFACES_HDLC_INTERCHARACTER_TIMEOUT_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_PORT_{PORT}_HDLC_INTERCHARACTER_TIMEOUT")]
public class HdlcIntercharacterTimeoutParameter : CommonReadWriteParameter
{
    public string Port { get; }

    public HdlcIntercharacterTimeoutParameter(string port)
        : base(null,
            new[] { CommonMethods.GetTagObis("ST_PORT_{PORT}_HDLC_INTERCHARACTER_TIMEOUT", null, "PORT", port) })
    {
        Port = port;
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        State = ParameterState.Unknown;

        // The group code reads and writes Values[0] directly, so this collection must keep at
        // least one entry.
        Values = new ObservableCollection<ParameterValue>
        {
            new ParameterValue
            {
                Editable = true,
                Editor = Editor.CreateCommonNumberEditorIntValue(20, 6000),
                Value = null
            }
        };
    }

    public override void SetValue(string val, bool setState = true)
    {
        // For example "250" stores 250 and reports success, while "-1", "70000" or an empty string
        // only set a failed state and leave the previous value in place.
        if (ushort.TryParse(val, out var x))
        {
            Values[0].Value = x;
            SetState(true);
            return;
        }

        SetState(false);
    }

    public override string? GetValue()
    {
        var val = Values[0].Value;

        // Value may hold the ushort stored by SetValue or whatever the editor put there, so it is
        // turned into text and parsed again before being sent.
        if (val is not null && ushort.TryParse(val.ToString(), out var x))
        {
            return x.ToString();
        }

        SetState(false);
        return null;
    }
}
