/*
 * Holds a single checkbox value, starting unset, that is exchanged with the device as a "True" or
 * "False" string: GetValue turns the checkbox into that string and SetValue parses a string back
 * into the checkbox.
 */
using System;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.FreezeFrameSchedule;

[AtLibraryKey("AT_FREEZE_FRAME_SCHEDULE_FLAG")]
[AtCaptionLocalizationKey("AT_FREEZE_FRAME_SCHEDULE_FLAG_CAPTION")]
public class FreezeFrameScheduleFlagParameter : CommonReadWriteParameter
{
    public FreezeFrameScheduleFlagParameter()
    {
        Visible = true;
        State = ParameterState.Disable;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        Editable = true;

        Values = new ObservableCollection<ParameterValue>
        {
            new()
            {
                Caption = "OPERAND_CBP_FREEZE_FRAME_SCHEDULE_FILTER_CAPTION",
                Editable = true,
                Editor = Editor.CreateCheckbox(),
                Value = null
            }
        };
    }

    public override string GetValue()
    {
        // Convert.ToBoolean returns false for a null value, so an untouched checkbox is sent as
        // "False" and never as null.
        return Convert.ToBoolean(Values[0].Value).ToString();
    }

    public override void SetValue(string val, bool setState=true)
    {
        // A string that fails to parse leaves the old checkbox value in place and, when setState
        // is set, only marks the parameter as failed.
        if (bool.TryParse(val, out var value))
        {
            Values[0].Value = value;
            if (setState)
                SetState(true);
        }
        else if (setState)
            SetState(false);
    }
}
