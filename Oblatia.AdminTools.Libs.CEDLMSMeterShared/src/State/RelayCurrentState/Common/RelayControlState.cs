/*
 * Displays a relay's control state as a read-only choice among switched off, switched on, switch
 * enabled and a dash. The constructor builds the state tag from a template with a RELAY
 * placeholder and the relay argument. SetValue maps the meter's reply to a position in that list.
 */
using System;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common
{
    public class RelayControlState : CommonReadParameter
    {
        public RelayControlState(ICEStringLocalizer localizer, string relay) : base(null,
            new[]
            {
                CommonMethods.GetTagObis(
                    "ST_DIO_{RELAY}_CONTROLSTATE",
                    null, "RELAY", relay),
            })
        {
            Visible = true;
            ParameterAccessLevel = ParameterAccessLevel.ReadOnly;
            State = ParameterState.Enabled;
            Values = new ObservableCollection<ParameterValue>()
            {
                new ParameterValue()
                {
                    Editable = false,
                    Editor = Editor.CreateCommonComboBox(new[]
                    {
                        localizer[nameof(Resources.LoadRelayControlState_SwitchOff)],
                        localizer[nameof(Resources.LoadRelayControlState_SwitchOn)],
                        localizer[nameof(Resources.LoadRelayControlState_SwitchEnabled)],
                        "-"

                    }),
                    Value = null,
                }
            };
        }

        public override void SetValue(string val, bool setState = true)
        {
            if (val == "-")
            {
                // A dash reply selects the last entry, which is the dash itself: with four entries
                // the value becomes 3. If the editor or its list were null, the value would become
                // null.
                Values[0].Value = Values[0].Editor?.ValidValues?.Count - 1;

                SetState(true);
                return;
            }
            // Enum.TryParse accepts a SwitchControlState member name or a numeric string, and the
            // enum's integer value is stored as the list position, so the list order must follow
            // the enum's values. Null or any other text marks the parameter failed.
            if (val != null && Enum.TryParse(val.ToString(), out SwitchControlState result))
            {
                Values[0].Value = (int)result;
                SetState(true);
            }
            else
            {
                SetState(false);
            }
        }
    }
}
