/*
 * Represents the protocol selected on one port as a single combo-box value, mapped to the
 * IecLocalPortProtocol enum in both directions. SetValue accepts a member name or number from the
 * device and stores its integer value. GetValue converts that integer back through the enum to
 * text for writing, so the UI side holds numbers while the exchanged text comes from enum parsing.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Hes.Exchanger.Core;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common
{
    [AtCaptionLocalizationKey("AT_INTERFACES_PROTOCOL_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_PORT_{PORT}_PROTOCOL")]
    public class ProtocolParameter : CommonReadWriteParameter
    {
        public string Port { get; }

        public ProtocolParameter(ICEStringLocalizer local, string port) : base(null, new Tag[] { CommonMethods.GetTagObis("ST_PORT_{PORT}_PROTOCOL", null, "PORT", port) })
        {
            Port = port;
            Visible = true;
            ParameterAccessLevel = ParameterAccessLevel.Operator;
            State = ParameterState.NotSelected;
            // The same relation key string is set by ActiveComPortParameter.
            RelationKey = "PROTOCOL_PROFILE";

            Values = new ObservableCollection<ParameterValue>
        {
            new ParameterValue
            {
                Editable = true,
                Editor = Editor.CreateCommonComboBox(
                   [
                        local["AT_PROTOCOL_DlmsSpodes"],
                        local["AT_PROTOCOL_Auto"]
                   ]),
                Value = null,
            },
        };
        }

        public override void SetValue(string val, bool setState = true)
        {
            // Enum.TryParse takes either a member name or digits. A null or unknown name keeps the
            // old value and marks the parameter failed.
            if (Enum.TryParse(val, out IecLocalPortProtocol enumValue))
            {
                Values[0].Value = (int)enumValue;
                SetState(true);
                return;
            }
            SetState(false);
        }

        public override string? GetValue()
        {
            object? value = Values[0].Value;

            // The boxed int is turned into text and back into the enum, so a stored 2 returns the
            // name of the member with value 2.
            if (value != null && Enum.TryParse(value.ToString(), out IecLocalPortProtocol enumValue))
            {
                return enumValue.ToString();
            }
            SetState(false);
            return null;
        }
    }
}
