/*
 * A read-only parameter that shows the relay contact state in a combo box with three items:
 * disconnected, connected and "-". It takes input two ways. Apply deserialises a
 * RelaySignalContactStateDTO and maps RelaySignal1 to item 1 or 0. SetValue accepts "-" or a
 * boolean string. Each path sets ExecState to Complete or Error.
 */
using System.Collections.ObjectModel;
using System.Text.Json;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common
{
    public class RelaySignalContactState: CommonReadParameter
    {
        public RelaySignalContactState(ICEStringLocalizer localizer)
        {
            Visible = true;
            ParType = ParTypes.ReadWrite;
            State = ParStates.NotEvaluated;
            Values = new ObservableCollection<ParValue>()
            {
                new ParValue()
                {
                    Editable=false,
                    EditorObj = Oblatia.AdminTools.DataModel.Editor.CreateCommonComboBox(localizer["RelaySignalContactState_Disconnected"], localizer["RelaySignalContactState_Connected"], "-"),
                    Value = null,
                },
            };
        }

        public bool Apply(string? value)
        {
            if (value?.ToString() is { } json &&
                System.Text.Json.JsonSerializer.Deserialize<RelaySignalContactStateDTO>(json) is RelaySignalContactStateDTO state)
            {
                // true selects item 1 (connected) and false selects item 0 (disconnected).
                Values[0].Value = state.RelaySignal1 ? (object)1 : (object)0;
                ExecState = ParExecStates.Complete;
                return true;
            }
            // Null input or JSON that deserialises to null ends here, and the caller gets false.
            ExecState = ParExecStates.Error;
            return false;
        }
        public override void SetValue(string? val, bool setState = true)
        {
           if(val == "-")
            {
                // Selects the last item; with three items, Count - 1 is 2, the "-" entry. If
                // EditorObj or ValidValues is null, the value becomes null.
                Values[0].Value = Values[0].EditorObj?.ValidValues?.Count - 1;
                ExecState = ParExecStates.Complete;
                return;
            }
            // bool.TryParse ignores case, so "True" and "false" both work; any other text leaves
            // the value unchanged and sets Error.
            if (bool.TryParse(val, out var boolValue))
            {
                Values[0].Value = boolValue ? (object)1 : (object)0;
                ExecState = ParExecStates.Complete; 
                return;
            }
            ExecState = ParExecStates.Error;
        }
    }
}
