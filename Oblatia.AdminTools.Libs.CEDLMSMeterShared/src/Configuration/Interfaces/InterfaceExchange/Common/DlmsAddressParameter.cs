/*
 * Holds one numeric value for a port's DLMS address, tied to a state key whose {PORT} placeholder
 * is passed the port name when the tag is built. Values read from the device and values sent back
 * both go through ushort parsing. Anything non-numeric or outside 0–65535 therefore marks the
 * parameter failed.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common
{
    [AtCaptionLocalizationKey("AT_INTERFACES_DLMS_ADDRESS_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_PORT_{PORT}_ADDRESS")]
    public class DlmsAddressParameter : CommonReadWriteParameter
    {
        public string Port { get; }

        public DlmsAddressParameter(string port) : base(null, new Tag[] { CommonMethods.GetTagObis("ST_PORT_{PORT}_ADDRESS", null, "PORT", port) })
        {
            Port = port;
            Visible = true;
            // The "OPTO" port gets Admin access and a read-only editor below, while every other
            // port is operator-level and editable.
            ParameterAccessLevel = port == "OPTO" ? ParameterAccessLevel.Admin : ParameterAccessLevel.Operator;
            State = ParameterState.NotSelected;
            Values = new ObservableCollection<ParameterValue>
            {
                new ParameterValue
                {
                    Editable = port != "OPTO",
                        Editor = Editor.CreateCommonNumberEditorIntValue(16, 16381),
                        Value = null,
                },
            };
        }

        public override void SetValue(string val, bool setState = true)
        {
            var result = ushort.TryParse(val, out var intValue);

            if (result)
            {
                Values[0].Value = intValue;
                SetState(true);
                return;
            }
            SetState(false);
        }

        public override string? GetValue()
        {
            object? value = Values[0].Value;

            // The stored value is reparsed from its text, so 300 comes back as "300". Null ends in
            // a failed state and a null return.
            if (value != null && ushort.TryParse(value.ToString(), out var intValue))
            {
                return intValue.ToString();
            }
            SetState(false);
            return null;
        }
    }
}
