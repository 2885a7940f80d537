/*
 * Holds one editable number for a port's HDLC inactivity timeout, exchanged with the meter as text
 * under a key pattern with a PORT placeholder. The text read from the meter goes through SetValue
 * into the only value slot, and GetValue produces the text to write. Both mark the parameter
 * failed when the value does not parse as a ushort.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

[AtCaptionLocalizationKey("AT_INTERFACES_HDLC_TIMEOUT_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_PORT_{PORT}_HDLC_INACTIVITY_TIMEOUT")]
public class HdlcTimeoutParameter : CommonReadWriteParameter
{
    public string Port { get; }

    public HdlcTimeoutParameter(string port)
        : base(null, new[] { CommonMethods.GetTagObis("ST_PORT_{PORT}_HDLC_INACTIVITY_TIMEOUT", null, "PORT", port) })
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
                Editor = Editor.CreateCommonNumberEditorIntValue(3, 120),
                Value = null
            }
        };
    }

    public override void SetValue(string val, bool setState = true)
    {
        // Text such as "abc" or "-5" fails here, so only the state changes and Values[0] keeps its
        // earlier content.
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

        // A null slot, for example before any read, produces null, and the group stops writing
        // when it gets null.
        if (val is not null && ushort.TryParse(val.ToString(), out var x))
        {
            return x.ToString();
        }

        SetState(false);
        return null;
    }
}
