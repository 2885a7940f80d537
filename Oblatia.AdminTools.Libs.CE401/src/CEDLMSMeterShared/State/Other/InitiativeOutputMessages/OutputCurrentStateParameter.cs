/*
 * A read-only state parameter that shows the meter's current alarm register as localized text.
 * SetValue deserialises the JSON into an AlarmRegister. GetLocalValue then turns each alarm into
 * one localized line, and the lines are joined with newlines.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.Json;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Other.InitiativeOutputMessages
{
    [AtLibraryKey("AT_STATE_OUPUT_CURRENT_STATUS")]
    [AtCaptionLocalizationKey("AT_STATE_OUPUT_CURRENT_STATUS_CAPTION")]
    public class OutputCurrentStateParameter: CommonReadParameter
    {
        ICEStringLocalizer _localizer;
        public OutputCurrentStateParameter(ICEStringLocalizer localizer)
        {
            Visible = true;
            State = ParStates.NotEvaluated;
            ParType = ParTypes.ReadWrite;
            Editable = false;
            Values = new ObservableCollection<ParValue>
            {
                //1
                new ParValue
                {
                    Editable=true,
                    EditorObj = Oblatia.AdminTools.DataModel.Editor.CreateCommonTextEditor(), 
                    Value=null
                }                
            };
            _localizer = localizer;
        }
        public override void SetValue(string? val, bool setState = true)
        {
            // Text that deserialises to null, such as the JSON literal null, falls through to
            // Error. System.Text.Json throws on malformed text, and the caller's catch handles
            // that.
            if (val is { } json &&
                System.Text.Json.JsonSerializer.Deserialize<AlarmRegister>(json) is AlarmRegister register)
            {
                Values[0].Value = GetLocalValue(register);
                ExecState = ParExecStates.Complete;
                return;
            }
            ExecState = ParExecStates.Error;
        }

        private string GetLocalValue(AlarmRegister? alarms)
        {
            // An empty register gives an empty string, so the field clears instead of keeping old
            // alarms.
            if (alarms == null || !alarms.Alarms.Any())
                return string.Empty;

            List<string> mess = new List<string>();
            foreach (var alarm in alarms.Alarms)
            {
                // Each alarm's string form is added after INITIATIVE_MESSAGE_ to make the
                // localization key.
                mess.Add(_localizer[$"INITIATIVE_MESSAGE_" + alarm]);
                
            }
            // One line per alarm, in the order the register lists them.
            return string.Join("\n", mess);
        }
       
    }
}
