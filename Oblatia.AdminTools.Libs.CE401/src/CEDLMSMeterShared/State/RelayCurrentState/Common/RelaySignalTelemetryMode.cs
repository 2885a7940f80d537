/*
 * An operation parameter that shows the relay signal mode in a combo box of three localized items.
 * Apply deserialises a RelaySignalOperationDTO and stores its Mode as the selected index. It
 * returns true with Complete on success, and false with Error otherwise.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common
{
    public class RelaySignalTelemetryMode : CommonOperationParameter
    {

        public RelaySignalTelemetryMode(ICEStringLocalizer localizer)
        {
            Visible = true;
            ParType = ParTypes.ReadWrite;
            State = ParStates.NotEvaluated;
            Values = new ObservableCollection<ParValue>()
            {
                new ParValue()
                {
                    Editable=false,
                    EditorObj = Oblatia.AdminTools.DataModel.Editor.CreateCommonComboBox(localizer["RELAY_SIGNAL_MODE_DiscreteOutput"],localizer["RELAY_SIGNAL_MODE_Telemetry"],localizer["RELAY_SIGNAL_MODE_ByEvents"]),
                    Value = null,
                },
            };
        }

        public bool Apply(string? value)
        {
            if (value?.ToString() is { } json &&
                JsonSerializer.Deserialize<RelaySignalOperationDTO>(json) is RelaySignalOperationDTO state)
            {
                // The integer value of Mode is used directly as the combo index. It lines up with
                // the item order set in the constructor only if the enum numbers match that order.
                Values[0].Value = (int)state.Mode;
                ExecState = ParExecStates.Complete;
                return true;
            }
            // Reached when the input is null or deserialises to null.
            ExecState = ParExecStates.Error;
            return false;
        }

    }
}
