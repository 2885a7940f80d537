/*
 * Defines three hour-range parameters that differ only in the name they pass to a shared abstract
 * base. The base builds a row of four values. The first is a read-only text cell showing the
 * localized name, and the second is a mode combo with disable, around-the-clock and on-interval
 * entries. The third and fourth are interval combos that share one 24-entry editor instance. Every
 * editable value starts as null, and the parameter starts visible and synchronized.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE210.Pages.Confiugration.Tarification.TariffProgram;

[AtLibraryKey("AT_BIG_LOADS_HOURS")]
public class BigLoadsHoursParameter : TariffingHoursParameter
{
    /// <summary>
    /// The name passed here is also the localization key for the label cell, so renaming it changes
    /// the displayed caption.
    /// </summary>
    public BigLoadsHoursParameter()
        : base("BigLoadsHours") {}
}

[AtLibraryKey("AT_MORNING_MAX_HOURS")]
public class MorningMaxHoursParameter: TariffingHoursParameter
{
    public MorningMaxHoursParameter()
        : base("MorningMaxHours") {}
}

[AtLibraryKey("AT_EVENING_MAX_HOURS")]
public class EveningMaxHoursParameter : TariffingHoursParameter
{
    public EveningMaxHoursParameter()
        : base("EveningMaxHours") {}
}

public abstract class TariffingHoursParameter : Parameter
{
    /// <summary>
    /// One editor instance is attached to both the third and fourth values, so they offer the same
    /// 24 interval entries.
    /// </summary>
    private Editor _intervals;

    public string Name { get; }

    public TariffingHoursParameter(string name)
    {
        // The entries run from interval 0 to interval 23, giving 24 items in that order.
        _intervals = Editor.CreateCommonComboBox(
        [
            Main.GetString("CALCULATION_MAX_Interval_0"),
            Main.GetString("CALCULATION_MAX_Interval_1"),
            Main.GetString("CALCULATION_MAX_Interval_2"),
            Main.GetString("CALCULATION_MAX_Interval_3"),
            Main.GetString("CALCULATION_MAX_Interval_4"),
            Main.GetString("CALCULATION_MAX_Interval_5"),
            Main.GetString("CALCULATION_MAX_Interval_6"),
            Main.GetString("CALCULATION_MAX_Interval_7"),
            Main.GetString("CALCULATION_MAX_Interval_8"),
            Main.GetString("CALCULATION_MAX_Interval_9"),
            Main.GetString("CALCULATION_MAX_Interval_10"),
            Main.GetString("CALCULATION_MAX_Interval_11"),
            Main.GetString("CALCULATION_MAX_Interval_12"),
            Main.GetString("CALCULATION_MAX_Interval_13"),
            Main.GetString("CALCULATION_MAX_Interval_14"),
            Main.GetString("CALCULATION_MAX_Interval_15"),
            Main.GetString("CALCULATION_MAX_Interval_16"),
            Main.GetString("CALCULATION_MAX_Interval_17"),
            Main.GetString("CALCULATION_MAX_Interval_18"),
            Main.GetString("CALCULATION_MAX_Interval_19"),
            Main.GetString("CALCULATION_MAX_Interval_20"),
            Main.GetString("CALCULATION_MAX_Interval_21"),
            Main.GetString("CALCULATION_MAX_Interval_22"),
            Main.GetString("CALCULATION_MAX_Interval_23"),
        ]);
        Name = name;
        Visible = true;
        State = ParStates.Synchronized;
        ParType = ParTypes.Parameter;
        // Unlike the other parameters in this namespace, Editable is set on the parameter itself
        // as well as on its values.
        Editable = true;
        Values = new ObservableCollection<ParValue>()
        {
            new ParValue()
            {
                // A null name is swapped for an empty key before the lookup; this cell is not
                // editable, so it acts only as a caption.
                Value = Main.GetString(name ?? ""),
                EditorObj = Editor.CreateCommonTextEditor(),
                Editable = false
            },
            new ParValue()
            {
                Editable = true,
                EditorObj = Editor.CreateCommonComboBox([
                    Main.GetString("AT_CALCULATION_MAX_Disable"),
                    Main.GetString("AT_CALCULATION_MAX_AroundClock"),
                    Main.GetString("AT_CALCULATION_MAX_OnInterval")
                ]),
                Value = null
            },
            new ParValue()
            {
                Editable = true,
                EditorObj = _intervals,
                Value = null
            },
            new ParValue()
            {
                Editable = true,
                EditorObj = _intervals,
                Value = null
            }
        };
    }
}
