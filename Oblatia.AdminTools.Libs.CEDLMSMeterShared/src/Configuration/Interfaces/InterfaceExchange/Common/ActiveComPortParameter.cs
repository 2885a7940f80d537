/*
 * Exposes one editable combo-box value for the active communication profile of a single port, tied
 * to the tag built for that port and the state key in its attributes. SetValue stores an integer
 * parsed from device text and marks the parameter succeeded or failed. GetValue turns the stored
 * number back into an ActiveComProfile member name for sending.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Hes.Exchanger.Core;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common
{
    [AtCaptionLocalizationKey("AT_INTERFACES_ACTIVE_COM_PROFILE_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_ACTIVE_COM_PROFILE")]
    public class ActiveComPortParameter : CommonReadWriteParameter
    {
        public string Port { get; }

        public ActiveComPortParameter(ICEStringLocalizer local, string port) : base(null, new Tag[] { CommonMethods.GetTagObis("ST_ACTIVE_COM_PROFILE", null, "PORT", port) })
        {
            Port = port;
            Visible = true;
            ParameterAccessLevel = ParameterAccessLevel.Operator;
            State = ParameterState.NotSelected;
            // The same relation key string is set by ProtocolParameter.
            RelationKey = "PROTOCOL_PROFILE";

            Values = new ObservableCollection<ParameterValue>
            {
                new ParameterValue
                {
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox(
                       [
                             local["AT_COM_PROFILE_Hdlc"],
                             local["AT_COM_PROFILE_TcpUdp"]
                       ]),
                    Value = null,
                },
            };
        }

        public override void SetValue(string val, bool setState = true)
        {
            if (val is not null && int.TryParse(val, out var intValue))
            {
                // Only integer text is accepted: "1" stores the int 1, while null or non-numeric
                // text keeps the previous value and marks the parameter failed.
                Values[0].Value = intValue;
                SetState(true);
                return;
            }
            SetState(false);
        }

        public override string? GetValue()
        {
            object? value = Values[0].Value;

            // Enum.TryParse accepts the numeric string, so a stored 1 becomes the name of the
            // member whose value is 1. A null value returns null and marks the parameter failed.
            if (value != null && Enum.TryParse(value.ToString(), out ActiveComProfile enumValue))
            {
                return enumValue.ToString();
            }
            SetState(false);
            return null;
        }
    }
}
