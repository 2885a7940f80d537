/*
 * Lets the communication speed of one port be read and written as a ten-item combo box of baud
 * rates. The constructor puts the port name into the {PORT} placeholder of the state key to form
 * the tag. SetValue parses the device text as a CommSpeed name or number and stores the integer
 * enum value as the combo index. GetValue turns the stored index back into the enum name. The
 * combo items must stay in CommSpeed value order, since the index and the enum value are the same
 * number.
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
    [AtCaptionLocalizationKey("AT_INTERFACES_COMM_SPEED_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_PORT_{PORT}_COMM_SPEED")]
    public class SpeedParameter : CommonReadWriteParameter
    {
        public string Port { get; }

        public SpeedParameter(ICEStringLocalizer local, string port) : base(null, new Tag[] { CommonMethods.GetTagObis("ST_PORT_{PORT}_COMM_SPEED", null, "PORT", port) })
        {
            Port = port;
            Visible = true;
            ParameterAccessLevel = ParameterAccessLevel.Operator;
            State = ParameterState.NotSelected;

            Values = new ObservableCollection<ParameterValue>
            {
                new ParameterValue
                {
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox(new object[]
                    {
                        local["COMM_SPEED_Baud300"],
                        local["COMM_SPEED_Baud600"],
                        local["COMM_SPEED_Baud1200"],
                        local["COMM_SPEED_Baud2400"],
                        local["COMM_SPEED_Baud4800"],
                        local["COMM_SPEED_Baud9600"],
                        local["COMM_SPEED_Baud19200"],
                        local["COMM_SPEED_Baud38400"],
                        local["COMM_SPEED_Baud57600"],
                        local["COMM_SPEED_Baud115200"],
                    }),
                    Value = null,
                },
            };
        }

        public override void SetValue(string val, bool setState = true)
        {
            // An unknown speed name from the device marks the parameter failed and keeps the
            // previous value.
            if (Enum.TryParse(val, out CommSpeed enumValue))
            {
                // The integer enum value becomes the selected position, so a CommSpeed value of 5
                // selects the sixth item in the list.
                Values[0].Value = (int) enumValue;
                SetState(true);
            }
            else
            {
                SetState(false);
            }
        }

        public override string? GetValue()
        {
            // Values[0] is the only cell, and it stays null until SetValue succeeds or the user
            // picks an item.
            object? value = Values[0].Value;

            // A numeric index that CommSpeed does not define still parses and is written out as
            // digits rather than a name.
            if (value != null && Enum.TryParse(value.ToString(), out CommSpeed enumValue))
            {
                return enumValue.ToString();
            }
            SetState(false);
            return null;
        }
    }
}
