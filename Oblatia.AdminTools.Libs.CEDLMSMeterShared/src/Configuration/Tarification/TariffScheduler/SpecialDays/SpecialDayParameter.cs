/*
 * Describes one special-day row as a parameter holding five values tagged by column: day, month,
 * year, an every-year checkbox and a daily profile number. Each row records the index it was built
 * with and gets a fresh GUID symbol. All values start null and are editable.
 */
using System;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler.SpecialDays;

public class SpecialDayParameter : CommonOperationParameter
{
    /// <summary>
    /// The index is stored as given and is not checked against any range or against other rows.
    /// </summary>
    public int Index { get; }

    public SpecialDayParameter(ICEStringLocalizer localizer, int index) : base(null!)
    {
        Index = index;
        // A new GUID is made on every construction. Two rows built with the same index still get
        // different symbols, and a row rebuilt later does not keep its old symbol.
        Symbol = Guid.NewGuid().ToString();
        Visible = true;
        State = ParameterState.Normal;
        ParameterAccessLevel = ParameterAccessLevel.Both;
        Editable = true;
        // The values are tagged with SpecialDaysColumns so they can be found by column. The month
        // combo box lists MONTH_1 to MONTH_12 in order. The year editor allows 2001–2067, and the
        // daily profile allows 1–31.
        Values = [
            new ParameterValue
            {
                // The day range is 1–31 whatever month is chosen, so the editor accepts a day such
                // as 31 with the second month.
                Tag = SpecialDaysColumns.Day,
                Editable = true,
                Editor = Editor.CreateCommonNumberEditorIntValue(1, 31),
                Value = null!
            },
            new ParameterValue
            {
                Tag = SpecialDaysColumns.Month,
                Editable = true,
                Editor = Editor.CreateCommonComboBox(
                    localizer["MONTH_1"],
                    localizer["MONTH_2"],
                    localizer["MONTH_3"],
                    localizer["MONTH_4"],
                    localizer["MONTH_5"],
                    localizer["MONTH_6"],
                    localizer["MONTH_7"],
                    localizer["MONTH_8"],
                    localizer["MONTH_9"],
                    localizer["MONTH_10"],
                    localizer["MONTH_11"],
                    localizer["MONTH_12"]),
                Value = null!
            },
            new ParameterValue
            {
                Tag = SpecialDaysColumns.Year,
                Editable = true,
                Editor = Editor.CreateCommonNumberEditorIntValue(2001, 2067),
                Value = null!
            },
            new ParameterValue
            {
                Tag = SpecialDaysColumns.EveryYear,
                Editable = true,
                Editor = Editor.CreateCheckbox(),
                Value = null!
            },
            new ParameterValue
            {
                Tag = SpecialDaysColumns.DaylyProfile,
                Editable = true,
                Editor = Editor.CreateCommonNumberEditorIntValue(1, 31),
                Value = null!
            }
        ];
    }
}
