/*
 * Maps the first signal relay's telemetry mode between a combo-box choice and a JSON
 * RelaySignalOperationDTO. The combo box has eight localized entries, and the selected zero-based
 * index is stored in Values[0].Value. GetValue adds one to the index, parses it as a
 * RelaySignalOperation_TelemetryType and serializes a DTO in Telemetry mode. SetValue deserializes
 * such a DTO and stores its TelemetryType minus one as the index, optionally recording SuccessRead
 * or FailRead in ExecState. The state key keeps a {RELAY} placeholder for the owning group to
 * resolve.
 */
using System;
using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.Telemetry
{
    [AtCaptionLocalizationKey("AT_SIGNALRELAY_OPERATION_MODE_TELEMETRY_CAPTION")]
    [AtLibraryKey("AT_SIGNALRELAY_OPERATION_MODE")]
    [AtMeta<string>("HES_STATE_KEY", "ST_{RELAY}_TELEMETRY_MODE")]
    public class TelemetryMode: CommonReadWriteParameter
    {
        /// <summary>
        /// The tag is built from the same templated key as the metadata attribute, with the RELAY
        /// prefix resolved for Telemetry_1.
        /// </summary>
        public TelemetryMode(ICEStringLocalizer localizer)
                       : base(tags: new[] { CommonMethods.GetTagObis("ST_{RELAY}_TELEMETRY_MODE", null, "RELAY", RelayType.Telemetry_1.ToString()) })
        {
            // The parameter starts in Init, not Enabled. The groups that exchange it skip anything
            // not Enabled, so it takes part only after its state is changed elsewhere.
            State = ParameterState.Init;
            ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
            Values.Add(new ParameterValue()
            {
                Value = null,
                Editor = Editor.CreateCommonComboBox(new object[]{localizer["RELAY_SIGNAL_MODE_ClockQuartzFrequency"],
                                                                  localizer["RELAY_SIGNAL_MODE_ActiveConsumption"],
                                                                  localizer["RELAY_SIGNAL_MODE_ActiveGeneration"],
                                                                  localizer["RELAY_SIGNAL_MODE_TotalActive"],
                                                                  localizer["RELAY_SIGNAL_MODE_ReactiveConsumption"],
                                                                  localizer["RELAY_SIGNAL_MODE_ReactiveGeneration"],
                                                                  localizer["RELAY_SIGNAL_MODE_ReactiveTotal"],
                                                                  localizer["RELAY_SIGNAL_MODE_MainQuartzFrequency"]}),
                Editable = true,
            });
        }

        public override string? GetValue()
        {
            var jsonValue = Values[0].Value;
            // A null value or one that doesn't parse as an integer yields null, which the group
            // treats as a failed write.
            if (jsonValue != null && int.TryParse(jsonValue.ToString(), out var telemetryType) == true)
            {
                // For example, index 2 becomes "3". Enum.TryParse accepts any numeric string, even
                // one that no member defines, so this step mainly guards against non-numeric text.
                if (Enum.TryParse((telemetryType + 1).ToString(), out RelaySignalOperation_TelemetryType operation) == true)
                {
                    var dto = new RelaySignalOperationDTO(RelaySignalOperation_Mode.Telemetry, operation);
                    if (dto != null)
                    {
                        return JsonSerializer.Serialize<RelaySignalOperationDTO>(dto);
                    }
                    return null;
                }
                return null;
            }
            return null;
        }


        /// <summary>
        /// This is the inverse of GetValue. The text is expected to be the JSON of a
        /// RelaySignalOperationDTO, and malformed JSON makes the deserializer throw.
        /// </summary>
        public override void SetValue(string val, bool setState = true)
        {
            ParameterExecutionState parameterExecutionState;
            string value = val?.ToString();
            if (value != null)
            {
                // The JSON literal "null" deserializes to null and is reported as FailRead.
                RelaySignalOperationDTO? dto = JsonSerializer.Deserialize<RelaySignalOperationDTO>(value);
                if (dto != null)
                {
                    // For example, TelemetryType 3 stores index 2, which selects the third combo
                    // entry.
                    this.Values[0].Value = (int)dto.TelemetryType - 1;
                    parameterExecutionState = ParameterExecutionState.SuccessRead;
                }
                else
                {
                    parameterExecutionState = ParameterExecutionState.FailRead;
                }
            }
            else
            {
                parameterExecutionState = ParameterExecutionState.FailRead;
            }
            // Passing setState false updates the value but leaves the previous ExecState
            // untouched.
            if (setState)
            {
                this.ExecState = parameterExecutionState;
            }
        }
    }
}
