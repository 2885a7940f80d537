/*
 * Holds the switch for using transformation ratios as a single checkbox value, which is exchanged
 * with the device as the text of a bool.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using System;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.KTR;

[AtLibraryKey("AT_DEVICE_USING_KTR")]
[AtCaptionLocalizationKey("AT_DEVICE_USING_KTR_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_ENERGY_SETTINGS_TRANSFORMATION_COEFFICIENTS")]
public class UseTransformationRatiosParameter : CommonReadWriteParameter
{
    public UseTransformationRatiosParameter()
        : base()
    {
        base.Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        // Access is ReadWrite, but State starts as ReadOnly, and the groups' Action exchanges only
        // parameters whose State is ReadWrite.
        State = ParameterState.ReadOnly;

        Values = new ObservableCollection<ParameterValue>()
        {
            new ParameterValue(null)
            {
                Editable = true,
                Editor = Editor.CreateCheckbox(),
                Value = null
            }
        };
    }

  
    /// <inheritdoc />
    public override string? GetValue()
    {
        var val = Values[0].Value;
        if (val == null)
        {
            return null;
        }

        // A stored true returns "True", and a value that cannot convert to bool throws.
        return Convert.ChangeType(val, typeof(bool))?.ToString();
    }

    /// <inheritdoc />
    public override void SetValue(string? val, bool setState = true)
    {
        ParameterExecutionState newState;
        if (val != null)
        {
            // Conversion from text follows bool parsing, which accepts "true" or "false" in any
            // letter case; "1" or other text throws rather than reaching the Failed branch.
            var valExecute = Convert.ChangeType(val, typeof(bool));
            if (valExecute != null)
            {
                Values[0].Value = valExecute;
                newState = ParameterExecutionState.Successful;
            }
            else
            {
                newState = ParameterExecutionState.Failed;
            }
        }
        else
        {
            newState = ParameterExecutionState.Failed;
        }

        // With setState false the value is stored, but ExecState is left as it was.
        if (setState)
        {
            ExecState = newState;
        }
    }
}
