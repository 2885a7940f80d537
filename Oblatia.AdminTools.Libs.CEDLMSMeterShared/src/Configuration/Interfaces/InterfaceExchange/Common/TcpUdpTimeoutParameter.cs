/*
 * Holds one editable number for a port's TCP/UDP inactivity timeout, exchanged as text under a HES
 * state key with the port name in its PORT placeholder. SetValue stores text read from the meter
 * as a ushort in the single value slot, and GetValue gives it back as text for writing. Both fail
 * the parameter when the value does not parse.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

[AtCaptionLocalizationKey("AT_INTERFACES_TCP_UPD_TIMEOUT_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_PORT_{PORT}_TCP_UDP_INACTIVITY_TIMEOUT")]
public class TcpUdpTimeoutParameter : CommonReadWriteParameter
{
    public string Port { get; }

    public TcpUdpTimeoutParameter(string port)
        : base(null,
            new[] { CommonMethods.GetTagObis("ST_PORT_{PORT}_TCP_UDP_INACTIVITY_TIMEOUT", null, "PORT", port) })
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
                Editor = Editor.CreateCommonNumberEditorIntValue(10, 65535),
                Value = null
            }
        };
    }

    public override void SetValue(string val, bool setState = true)
    {
        // For example "65535" is stored, while "65536" overflows ushort, fails to parse, and only
        // marks the parameter failed.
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

        // A null value, as after construction, fails here, and the group stops writing the
        // remaining parameters.
        if (val is not null && ushort.TryParse(val.ToString(), out var x))
        {
            return x.ToString();
        }

        SetState(false);
        return null;
    }
}
