/*
 * A read-only parameter that shows the meter's phase sequence through a three-item localized combo
 * box, storing the device reading as a byte.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    [AtLibraryKey("AT_STATE_PHASE_SEQUENCE_CONTROL")]
    [AtCaptionLocalizationKey("AT_STATE_PHASE_SEQUENCE_CONTROL")]
    public class PhaseSequenceControlParameter : CommonReadParameter
    {
        ICEStringLocalizer _localizer;
        public PhaseSequenceControlParameter(ICEStringLocalizer localizer) : base()
        {
            Visible = true;
            ParameterAccessLevel = ParameterAccessLevel.ReadOnly;
            State = ParameterState.Visible;
            Values = new ObservableCollection<ParameterValue> 
            {
                new ParameterValue() 
                { 
                    // The combo box lists not defined, direct and reverse; the first caption comes
                    // from a resource key, the other two from literal localizer keys.
                    Editable = false, 
                    Editor = Editor.CreateCommonComboBox(new object[] { localizer[Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties.Resources.PhaseSequenceControl_NotDefined], localizer["PhaseSequenceControl_Direct"], localizer["PhaseSequenceControl_Reverse"] }), Value = null
                },
            };
            _localizer = localizer;
        }

        public override void SetValue(string val, bool setState = true)
        {
            // Only text that parses as a byte is accepted: "1" stores 1 and sets Done, while null,
            // "abc" or "300" set Error and leave the previous value in place.
            if (val != null && byte.TryParse(val.ToString(), out byte value))
            {
                Values[0].Value = value;
                this.ExecState = ParameterExecutionState.Done;
            }
            else
            {
                this.ExecState = ParameterExecutionState.Error;
            }
        }
    }
}
