/*
 * Shows whether a relay is connected as a read-only two-entry choice: disconnected at position 0
 * and connected at position 1. GetResult parses a reply of true or false. SetValue records the
 * outcome through SetState, while Apply sets ExecState directly and also returns the parsed flag,
 * or null on an unparseable reply, so a caller can act on the relay's position.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common
{
    public class RelayState : CommonReadParameter
    {
        public RelayState(ICEStringLocalizer localizer) : base(null, null)
        {
            Visible = true;
            ParameterAccessLevel = ParameterAccessLevel.ReadOnly;
            State = ParameterState.Enabled;
            Values = new ObservableCollection<ParameterValue>()
            {
                new ParameterValue()
                {
                    Editable = false,
                    Editor = Editor.CreateCommonComboBox(new []
                    {
                        localizer[nameof(Resources.LoadRelaySwitchState_Disconnected)],
                        localizer[nameof(Resources.LoadRelaySwitchState_Connected)]
                    }),
                    Value = null,
                }
            };
        }

        public bool? Apply(string value)
        {
            bool? result = GetResult(value);
            if (result.HasValue)
            {
                // Both branches yield an int, so the stored value is 1 for true and 0 for false,
                // matching the list positions.
                Values[0].Value = result.Value ? 1 : (byte)0;
                ExecState = ParameterExecutionState.Success;
                return result.Value;
            }

            ExecState = ParameterExecutionState.Failed;
            return null;
        }

        public override void SetValue(string val, bool setState = true)
        {
            bool? result = GetResult(val);
            if (result.HasValue)
            {
                Values[0].Value = result.Value ? 1 : (byte)0;
                SetState(true);
            }
            else
            {
                SetState(false);
            }
        }

        private bool? GetResult(string val)
        {
            // bool.TryParse ignores case and surrounding whitespace, so " True " parses; any other
            // text, or null, gives null.
            if (val != null && bool.TryParse(val.ToString(), out bool result))
            {
                return result;
            }

            return null;
        }
    }
}
