/*
 * Shows the meter's alarm register, fetched by the ST_ALARM_REGISTER state key, as read-only
 * multi-line text. SetValue turns the JSON state string into an AlarmRegister, replaces each alarm
 * with its localized message and reports Success. It reports Failed when the string is null or
 * deserializes to null.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using System.Linq;
using System.Collections.Generic;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;


namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Other
{
    [AtLibraryKey("AT_STATE_OUPUT_CURRENT_STATUS")]
    [AtMeta<string>("HES_STATE_KEY", "ST_ALARM_REGISTER")]
    [AtCaptionLocalizationKey("AT_STATE_OUPUT_CURRENT_STATUS_CAPTION")]
    public class OutputCurrentStateParameter : CommonReadParameter
    {
        private ICEStringLocalizer _localizer;

        public OutputCurrentStateParameter(ICEStringLocalizer localizer) : base(null, null)
        {
            Visible = true;
            State = ParameterState.Enabled;
            ParameterAccessLevel = ParameterAccessLevel.ReadOnly;
            Editable = false;
            // A single value slot with a text editor holds the whole localized alarm list, and
            // SetValue always writes to index 0.
            Values = new ObservableCollection<ParameterValue>()
            {
                new () { Editable = true, Editor = Editor.CreateCommonTextEditor(null, null), Value = null}
            };
            _localizer = localizer;
        }

        public override void SetValue(string val, bool setState = true)
        {
            if (val != null)
            {
                // Malformed JSON throws from the deserializer instead of reaching the Failed
                // branch; OtherGroup's Read catches it, marks the parameter Failed and rethrows.
                var currentState = JsonSerializer.Deserialize<AlarmRegister>(val);
                if (currentState != null)
                {
                    Values[0].Value = GetLocalValue(currentState);
                    ExecState = ParameterExecutionState.Success;
                    return;
                }
            }
            
            ExecState = ParameterExecutionState.Failed;
        }

        private string GetLocalValue(AlarmRegister alarms)
        {
            if (alarms == null || !alarms.Alarms.Any())
                return string.Empty;

            var values = new List<string>();
            foreach (var alarm in alarms.Alarms)
            {
                // Each alarm becomes a key through its string form, so an alarm X is looked up as
                // INITIATIVE_MESSAGE_X. Two alarms yield their two messages joined by a newline,
                // and no alarms yield an empty string.
                values.Add(_localizer[$"INITIATIVE_MESSAGE_{alarm}"]);
            }
            return string.Join("\n", values);
        }
    }
}
