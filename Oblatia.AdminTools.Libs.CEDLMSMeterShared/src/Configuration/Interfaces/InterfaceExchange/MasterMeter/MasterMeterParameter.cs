/*
 * Models the master meter setting as three combo-box values (mode, master port and slave port)
 * exchanged as one JSON-serialized MasterMeterDTO. SetValue unpacks the DTO from device text into
 * the three values as integers. GetValue checks that all three are set and are defined members of
 * their enums before packing them back into JSON. Any missing or undefined value marks the
 * parameter failed, and nothing is returned for sending.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Cloud.Primitives.Exchange.MasterMeter;
using Oblatia.Hes.Exchanger.Core;
using System.Collections.ObjectModel;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.MasterMeter
{
    [AtLibraryKey("AT_MASTER_METER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_MASTER_METER")]
    public class MasterMeterParameter : CommonReadWriteParameter
    {
        public MasterMeterParameter(ICEStringLocalizer localizer) : base()
        {
            Visible = true;
            State = ParameterState.NotSelected;
            ParameterAccessLevel = ParameterAccessLevel.Operator;
            // Editability is set on the parameter itself here, not on each ParameterValue as in
            // the port parameters.
            Editable = true;

            Values = new ObservableCollection<ParameterValue>
            {
                new ParameterValue
                {
                    // Index 0 holds the mode, and indexes 1 and 2 hold the master and slave ports
                    // with identical port choices. This order matches the one GetValue and
                    // SetValue use.
                    Editor = Editor.CreateCommonComboBox(
                            [
                                localizer["MASTER_METER_MODE_OFF"],
                                localizer["MASTER_METER_MODE_ON"],
                             ]),
                        Value = null,
                },
                new ParameterValue
                {
                    Editor = Editor.CreateCommonComboBox(
                           [
                                localizer["PORT_OPTO"],
                                localizer["PORT_COM1"],
                                localizer["PORT_COM2"]
                             ]),
                        Value = null,
                },
                new ParameterValue
                {
                    Editor = Editor.CreateCommonComboBox(
                           [
                                localizer["PORT_OPTO"],
                                localizer["PORT_COM1"],
                                localizer["PORT_COM2"]
                             ]),
                        Value = null,
                },
            };
        }

        public override string? GetValue()
        {
            var masterModeValue = Values?[0].Value;
            var masterPortValue = Values?[1].Value;
            var slavePortValue = Values?[2].Value;

            // All three values must be present and defined: mode 1, master 0 and slave 2 serialize
            // into a DTO when those members exist. A null slave port, or a number outside its
            // enum, returns null and fails the state.
            if (masterModeValue is not null
                && masterPortValue is not null
                && slavePortValue is not null
                && Enum.IsDefined(typeof(MasterMode), masterModeValue)
                && Enum.IsDefined(typeof(Port), masterPortValue)
                && Enum.IsDefined(typeof(Port), slavePortValue))
            {
                var result = JsonSerializer.Serialize(new MasterMeterDTO((MasterMode)masterModeValue, (Port)masterPortValue, (Port)slavePortValue));

                if (result is null)
                {
                    SetState(false);
                }
                return result;
            }
            SetState(false);
            return null;
        }

        public override void SetValue(string val, bool setState = true)
        {
            string? json = (val == null) ? null : val.ToString();

            if (json is string)
            {
                // The JSON null yields a null DTO and a failed state. Malformed text makes the
                // deserializer throw, which MasterMeterParameterGroup.Action catches, marks as
                // failed and rethrows.
                var dto = JsonSerializer.Deserialize<MasterMeterDTO>(json);

                if (dto != null)
                {
                    // Members are stored as ints, which is what GetValue checks with
                    // Enum.IsDefined and casts back.
                    Values[0].Value = (int) dto.MasterMode;
                    Values[1].Value = (int) dto.MasterPort;
                    Values[2].Value = (int) dto.SlavePort;
                    SetState(true);
                    return;
                }
            }
            SetState(false);
        }
    }
}
