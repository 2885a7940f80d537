/*
 * Implements a numeric parameter for the power-quality groups, optionally paired with an enabling
 * checkbox. Without the checkbox it has a single value column holding the number. With the
 * checkbox, column 0 is the checkbox and column 1 is the number, and the checkbox decides whether
 * the number can be edited. SetValue parses the meter's string according to the declared value
 * type, and GetValue returns the number column as text. Both pick the column from the checkbox
 * flag stored by the constructor.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.AdminTools.DataModel.Common.UILib;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

public class ValueControlCommonParameter : CommonReadWriteParameter
{
    /// <summary>
    /// colIndexCheck doubles as the number column when there is no checkbox, and the column at
    /// colIndexValue exists only when the checkbox column was added.
    /// </summary>
    private int colIndexCheck = 0;
    private int colIndexValue = 1;

    /// <summary>
    /// _controlValueType selects the parser in SetValue, and _checkContolVisible selects the column
    /// layout used by SetValue and GetValue.
    /// </summary>
    private Type _controlValueType;
    private bool _checkContolVisible;

    /// <summary>
    /// min and max bound the editor: for float they become the decimal bounds of a double editor,
    /// and for any other type they are cast to long for an integer editor, so a fractional bound is
    /// truncated, for example 2.5 becomes 2.
    /// </summary>
    public ValueControlCommonParameter(

     ICEStringLocalizer localizer,
     Type valueType,
     float min,
     float max,
     bool checkContolVisible = false) :
     base(

     null,
     null)
    {
        var values = new ObservableCollection<ParameterValue>();

        if (checkContolVisible)
        {
            // Inside this branch checkContolVisible is true, so the checkbox starts with a null
            // value.
            values.Add(
                new ParameterValue
                {
                    Editable = true,
                    Visible = checkContolVisible,
                    Editor = Editor.CreateCheckbox(),
                    Value = checkContolVisible ? null : true
                });
        }

        values.Add(
            new ParameterValue
            {
                Editable = true,
                Editor = valueType == typeof(float) ?
                Editor.CreateCommonNumberEditorDoubleValue((decimal)min,(decimal)max) :
                Editor.CreateCommonNumberEditorIntValue((long)min,(long)max),
                Value = null
            });

        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        Editable = true;
        Values = values;

        if (checkContolVisible)
        {
            // Each user change of the checkbox resets the number through ControlValueChange with
            // setDefaultValue set to true.
            Values[colIndexCheck].ValueUpdated = (RefreshView, Value) =>
            {
                this.ControlValueChange(Value.Value, true);

            };
        }

        _controlValueType = valueType;
        _checkContolVisible = checkContolVisible;
    }
    /// <summary>
    /// The number is editable only when the other control's value parses as the boolean true; a
    /// null or unparsable value counts as false. With setDefaultValue, unchecking writes 0 into the
    /// number column and checking writes 1.
    /// </summary>
    private void ControlValueChange(object? valueFromOtherControl, bool setDefaultValue = false)
    {
        bool boolValue;
        Values[colIndexValue].Editable = Boolean.TryParse(valueFromOtherControl != null ? valueFromOtherControl.ToString() : null, out boolValue) && boolValue;

        if (setDefaultValue)
        {
            // при отключении алгоритма значение обнуляется
            Values[colIndexValue].Value = boolValue ? 1 : 0;
        }
    }
    /// <summary>
    /// A null string marks the parameter as failed without calling SetState. Parsing follows the
    /// value type's name: for Int32, "12" gives 12.0, while "12.5" throws and the catch sets the
    /// state to false; an unlisted type yields 0.
    /// </summary>
    public override void SetValue(string value, bool setState = true)
    {
        try
        {
            if (value == null)
            {
                ExecState = ParameterExecutionState.Fail;

                return;
            }

            double valueInDouble = _controlValueType.Name switch
            {
                nameof(Single) => Convert.ToDouble(value),
                nameof(Int32) => Convert.ToInt32(value),
                nameof(Byte) => Convert.ToByte(value),
                nameof(UInt16) => Convert.ToUInt16(value),
                _ => 0d
            };

            // With a checkbox, a nonzero reading checks it and 0 unchecks it, and editability
            // follows the checkbox; the number read from the meter is kept because setDefaultValue
            // stays false.
            if (_checkContolVisible)
            {
                Values[colIndexValue].Value = valueInDouble;
                Values[colIndexCheck].Value = valueInDouble != 0 ? true : false;

                ControlValueChange(Values[colIndexCheck].Value);
            }
            else
            {
                Values[colIndexCheck].Value = valueInDouble;
            }

            SetState(true);
        }
        catch
        {
            SetState(false);
        }
    }
    /// <summary>
    /// Returns null when the number column has no value. After SetValue the number is held as a
    /// double, so an Int32 reading of "12" comes back as "12".
    /// </summary>
    public override string? GetValue()
    {
        if (!_checkContolVisible)
        {
            return Values[colIndexCheck].Value?.ToString();
        }
        else
        {
            return Values[colIndexValue].Value?.ToString();
        }
    }
}
