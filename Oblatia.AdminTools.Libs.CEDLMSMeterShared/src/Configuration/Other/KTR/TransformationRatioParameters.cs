/*
 * Defines the current and voltage transformation-ratio parameters, which differ only in the upper
 * bound of their number editor and in the state key each one's attributes give it. Each holds a
 * single value that is converted to and from ushort text when it is exchanged with the device.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using System;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.KTR;

[AtLibraryKey("AT_DEVICE_KTT")]
[AtCaptionLocalizationKey("AT_DEVICE_KTT_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_CURRENT_TRANSFORMATION_RATIO")]
public class CurrentTransformationRatioParameter : TransformationRatioCommonParameter
{
    /// <summary>
    /// Passes isCurrent true, so the editor accepts 1 to 2000. Passes readOnly false, so the value
    /// is editable.
    /// </summary>
    public CurrentTransformationRatioParameter()
        : base(true, false)
    {
    }
}

[AtLibraryKey("AT_DEVICE_KTN")]
[AtCaptionLocalizationKey("AT_DEVICE_KTN_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_VOLTAGE_TRANSFORMATION_RATIO")]
public class VoltageTransformationRatioParameter : TransformationRatioCommonParameter
{
    /// <summary>
    /// Passes isCurrent false, which gives the editor a range of 1 to 10000.
    /// </summary>
    public VoltageTransformationRatioParameter()
        : base(false, false)
    {
    }
}

/// <summary>
/// Common kt parameter
/// </summary>
public class TransformationRatioCommonParameter : CommonReadWriteParameter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationRatioCommonParameter"/> class.
    /// 
    /// </summary>
    /// <param name="readOnly">Read only parameter</param>
    public TransformationRatioCommonParameter(bool isCurrent, bool readOnly = true)
        : base()
    {
        base.Visible = true;
        ParameterAccessLevel = readOnly ? ParameterAccessLevel.Read : ParameterAccessLevel.ReadWrite;
        // State becomes ReadWrite when readOnly is true and ReadOnly otherwise, so both
        // subclasses, which pass false, start as ReadOnly.
        State = readOnly ? ParameterState.ReadWrite : ParameterState.ReadOnly;
        Values = new ObservableCollection<ParameterValue>()
        {
            new ParameterValue(null)
            {
                Editable = !readOnly,
                Editor = Editor.CreateCommonNumberEditorIntValue(1, isCurrent ? 2000 : 10000),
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

        // ChangeType throws rather than returning null when the stored value cannot become a
        // ushort; 70000 overflows, while a stored 150 returns "150".
        return Convert.ChangeType(val, typeof(ushort))?.ToString();
    }

    /// <inheritdoc />
    public override void SetValue(string? val, bool setState = true)
    {
        ParameterExecutionState newState;
        if (val != null)
        {
            // Parsing follows the current culture, and text such as "abc" or "-1" throws instead
            // of reaching the Failed branch, so the caller receives the exception.
            var valExecute = Convert.ChangeType(val, typeof(ushort));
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

        // With setState false the value is still stored, but ExecState keeps its previous value.
        if (setState)
        {
            ExecState = newState;
        }
    }
}
