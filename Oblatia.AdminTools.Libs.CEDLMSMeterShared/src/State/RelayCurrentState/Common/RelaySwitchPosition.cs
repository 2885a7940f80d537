/*
 * Shows a relay's hardware switch position as a read-only choice of automatic, always on and
 * always off. SetValue parses the meter's reply as a SwitchPositionRelay member name or number and
 * stores that enum's integer value as the list position, so the list order must follow the enum's
 * values. A null or unparseable reply marks the parameter failed through SetState.
 */
using System;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common
{
    public class RelaySwitchPosition : CommonReadParameter
    {
        public RelaySwitchPosition(ICEStringLocalizer localizer) : base(null, null)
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
                        localizer[nameof(Resources.SwitchPositionRelay_Auto)],
                        localizer[nameof(Resources.SwitchPositionRelay_AlwaysOn)],
                        localizer[nameof(Resources.SwitchPositionRelay_AlwaysOff)]
                    }),
                    Value = null,
                }
            };
        }

        public override void SetValue(string val, bool setState = true)
        {
            // Enum.TryParse also accepts numeric strings that match no defined member, so such a
            // number is stored as a position even if it lies outside the three entries.
            if (val != null && Enum.TryParse(val.ToString(), out SwitchPositionRelay result))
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
