/*
 * Two relay settings that keep their editor columns in Values and exchange strings with the
 * device. RelayControlMode has one combo column. Its GetValue turns the stored value into a
 * DioControlMode member name, and its SetValue accepts only such names back. RelaySignalMode has a
 * signal-mode column and, unless it is read-only, a telemetry-type column. Its GetValue packs both
 * into a JSON RelaySignalOperationDTO, and its two SetValue overloads unpack that JSON. Both
 * classes build their tag from a state key template and the relay name given to the constructor,
 * so one class serves each relay.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using System.Collections.ObjectModel;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry
{
    /// <summary>
    /// Relay control mode, exchanged with the device as the DioControlMode member name.
    /// </summary>
    [AtMeta<string>("HES_STATE_KEY", "ST_DIO_{RELAY}_CONTROL_MODE")]
    public class RelayControlMode : CommonReadWriteParameter
    {
        /// <summary>
        /// The key template and the relay name are handed to GetTagObis under the placeholder name
        /// RELAY, so each instance is tagged for its own relay.
        /// </summary>
        public RelayControlMode(ICEStringLocalizer localizer, string relay)
                    : base(tags: new[] { CommonMethods.GetTagObis("ST_DIO_{RELAY}_CONTROL_MODE", null, "RELAY", relay) })
        {
            State = ParameterState.Init;
            ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
            // Values is replaced by a one-element list, so GetValue and SetValue only ever use
            // index 0. The combo lists thirteen localized captions whose resource keys end in 0 to
            // 6 and 129 to 134.
            Values = new ObservableCollection<ParameterValue>
            {
                new ParameterValue()
                {
                    // Null until a read or a user choice fills it, and GetValue returns null while
                    // it stays null.
                    Value = null,
                    Editor = Editor.CreateCommonComboBox(new object[]{localizer["SPODES_EVENT_CONTROL_MODE_0"],
                                                                            localizer["SPODES_EVENT_CONTROL_MODE_1"],
                                                                            localizer["SPODES_EVENT_CONTROL_MODE_2"],
                                                                            localizer["SPODES_EVENT_CONTROL_MODE_3"],
                                                                            localizer["SPODES_EVENT_CONTROL_MODE_4"],
                                                                            localizer["SPODES_EVENT_CONTROL_MODE_5"],
                                                                            localizer["SPODES_EVENT_CONTROL_MODE_6"],
                                                                            localizer["SPODES_EVENT_CONTROL_MODE_129"],
                                                                            localizer["SPODES_EVENT_CONTROL_MODE_130"],
                                                                            localizer["SPODES_EVENT_CONTROL_MODE_131"],
                                                                            localizer["SPODES_EVENT_CONTROL_MODE_132"],
                                                                            localizer["SPODES_EVENT_CONTROL_MODE_133"],
                                                                            localizer["SPODES_EVENT_CONTROL_MODE_134"]}),
                    Editable = true
                },
            };
        }

        public override string GetValue()
        {
            var relayControlMode = Values[0].Value;

            // Enum.TryParse also accepts numeric text, so a stored int is mapped straight to its
            // DioControlMode value.
            if (relayControlMode != null && Enum.TryParse(relayControlMode.ToString(), out DioControlMode result))
            {
                // The member name, not the number, is what goes to the device; for a value with no
                // defined member, ToString gives back the digits.
                return result.ToString();
            }

            return null;
        }

        /// <summary>
        /// Reverse of GetValue: a member name becomes its number in column 0. The setState argument
        /// is not consulted, and the success branch calls SetState(true) in every case.
        /// </summary>
        public override void SetValue(string val, bool setState = true)
        {
            const string none = "-";
            DioControlMode first;
            // IsDefined with a string checks member names only, so numeric text from the device is
            // rejected.
            if (val != null && Enum.IsDefined(typeof(DioControlMode), val) && Enum.TryParse(val, out first))
            {
                // The member's number is stored, so GetValue's numeric parse maps it back to the
                // same name.
                Values[0].Value = (int)first;
                SetState(true);
            }
            else
            {
                // The device answers "-" for an unsupported parameter, which is reported as
                // rejected rather than as an execution error. Neither branch here calls SetState.
                ExecState = val == none ? ParameterExecutionState.RejectedNotSupporting : ParameterExecutionState.ExecutionError;
            }
        }
    }

    /// <summary>
    /// Relay signal mode, with the telemetry type as a second column, exchanged as a serialized
    /// RelaySignalOperationDTO.
    /// </summary>
    [AtCaptionLocalizationKeyAttribute("AT_SIGNALRELAY_OPERATION_MODE_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_{RELAY}_TELEMETRY_MODE")]
    public class RelaySignalMode : CommonReadWriteParameter
    {
        /// <summary>
        /// onlyRead sets the access level and the editability, and it decides whether the second,
        /// telemetry-type column is created at all.
        /// </summary>
        public RelaySignalMode(ICEStringLocalizer localizer, string relay, bool onlyRead = false)
                       : base(tags: new[] { CommonMethods.GetTagObis("ST_{RELAY}_TELEMETRY_MODE", null, "RELAY", relay) })
        {
            State = ParameterState.Init;
            ParameterAccessLevel = onlyRead ? ParameterAccessLevel.ReadOnly : ParameterAccessLevel.ReadWrite;
            Values.Add(new ParameterValue()
            {
                Value = null,
                Editor = Editor.CreateCommonComboBox(new object[]{
                                        localizer["RELAY_SIGNAL_MODE_DiscreteOutput"],
                                        localizer["RELAY_SIGNAL_MODE_Telemetry"],
                                        localizer["RELAY_SIGNAL_MODE_ByEvents"]}),
                Editable = onlyRead ? false : true,
            });
            // A read-only instance has one column. Values[1] is then missing, and GetValue would
            // throw, while SetValue checks the count.
            if (!onlyRead)
            {
                // Telemetry-type column with nine localized captions. GetValue parses its value as
                // RelaySignalOperation_TelemetryType.
                Values.Add(new ParameterValue()
                {
                    Value = null,
                    Editor = Editor.CreateCommonComboBox(new object[]{localizer["RELAY_SIGNAL_MODE_None"],
                                                                                            localizer["RELAY_SIGNAL_MODE_ClockQuartzFrequency"],
                                                                                            localizer["RELAY_SIGNAL_MODE_ActiveConsumption"],
                                                                                            localizer["RELAY_SIGNAL_MODE_ActiveGeneration"],
                                                                                            localizer["RELAY_SIGNAL_MODE_TotalActive"],
                                                                                            localizer["RELAY_SIGNAL_MODE_ReactiveConsumption"],
                                                                                            localizer["RELAY_SIGNAL_MODE_ReactiveGeneration"],
                                                                                            localizer["RELAY_SIGNAL_MODE_ReactiveTotal"],
                                                                                            localizer["RELAY_SIGNAL_MODE_MainQuartzFrequency"]}),
                    Editable = onlyRead ? false : true,
                });
            }
        }

        /// <summary>
        /// Both enum parses accept numeric text, so the ints that SetValue stores turn back into
        /// the same members before they are serialized.
        /// </summary>
        public override string GetValue()
        {
            var signalMode = Values[0].Value;
            var telemetryType = Values[1].Value;
            // Both columns must be set, otherwise nothing is written.
            if ( signalMode != null && telemetryType != null
                && Enum.TryParse(signalMode.ToString(), out RelaySignalOperation_Mode resultMode)
                && Enum.TryParse(telemetryType.ToString(), out RelaySignalOperation_TelemetryType resultType))
            {
                // JsonSerializer with default options writes the DTO, and SetValue reads that same
                // shape back.
                return JsonSerializer.Serialize(new RelaySignalOperationDTO(resultMode, resultType));
            }

            return null;
        }

        /// <summary>
        /// Takes the JSON produced by GetValue. The mode always goes to column 0, and the telemetry
        /// type is kept only when the second column exists. A null val fails the state and leaves
        /// the values untouched. As in RelayControlMode, setState is not consulted.
        /// </summary>
        public override void SetValue(string val, bool setState = true)
        {
            var dtoString = val?.ToString();
            if (dtoString != null)
            {
                // Malformed JSON throws here, and the literal "null" yields a null DTO and a
                // failed state.
                RelaySignalOperationDTO dto = JsonSerializer.Deserialize<RelaySignalOperationDTO>(dtoString);
                if (dto != null)
                {
                    Values[0].Value = (int)dto.Mode;
                    // A read-only instance has one column, so the telemetry type from the device
                    // is dropped there.
                    if (Values.Count > 1)
                    {
                        Values[1].Value = (int)dto.TelemetryType;
                    }
                    SetState(true);
                }
                else
                {
                    SetState(false);
                }
            }
            else
            {
                SetState(false);
            }
        }

        /// <summary>
        /// Generic variant that returns the deserialized object. It fills the columns only when T
        /// is RelaySignalOperationDTO. For any other T, it sets the failed state and returns
        /// default.
        /// </summary>
        public T SetValue<T>(string val, bool setState = true)
        {
            // Unlike the non-generic overload, this one hands the parsed object back to the
            // caller, so a caller can use the DTO and refresh the columns in one call.
            var dtoString = val?.ToString();
            if (dtoString != null)
            {
                // The JSON is parsed as T before T is checked, so for another T the object is
                // built and then discarded. A malformed string throws out of this method instead
                // of setting the failed state.
                T dto = JsonSerializer.Deserialize<T>(dtoString);
                // Both checks are needed: the type test limits the column update to the DTO type,
                // and the null test catches the literal JSON "null".
                if (dto != null && typeof(T) == typeof(RelaySignalOperationDTO))
                {
                    RelaySignalOperationDTO tmp = dto as RelaySignalOperationDTO;
                    if (tmp != null)
                    {
                        Values[0].Value = (int)tmp.Mode;
                        if (Values.Count > 1)
                        {
                            Values[1].Value = (int)tmp.TelemetryType;
                        }
                        SetState(true);
                        // Returns the same object whose fields filled the columns.
                        return dto;
                    }
                }
            }
            // Reached for a null val, for a null result and for any T other than
            // RelaySignalOperationDTO.
            SetState(false);
            // For a reference type T this is null, so a caller asking for RelaySignalOperationDTO
            // gets null on every failure.
            return default;
        }
    }
}
