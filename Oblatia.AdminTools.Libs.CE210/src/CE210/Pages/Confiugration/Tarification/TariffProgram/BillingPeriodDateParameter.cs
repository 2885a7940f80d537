/*
 * Defines a billing-period day parameter in two variants that differ only in the version string
 * they pass to a shared base. The base builds two combo-box editors on every construction. One has
 * day entries 1 to 28 plus a last-day entry, and the other has only days 1 to 28. It then exposes
 * a single editable value whose editor is chosen by that version. Only the exact string "v2" gets
 * the longer list; any other string, including "v4", gets the 28-entry one. The value starts as
 * null, and the parameter starts visible and synchronized.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE210.Pages.Confiugration.Tarification.TariffProgram;

[AtLibraryKey("AT_BILLING_PERIOD_DAY")]
[AtCaptionLocalizationKey("AT_BILLING_PERIOD_DAY_CAPTION")]
public class BillingPeriodDateParameter : BillingPeriodDate
{
    /// <summary>
    /// Passing "v2" makes the value's editor the list that ends with the last-day entry.
    /// </summary>
    public BillingPeriodDateParameter() 
        : base("v2") {}
}

[AtLibraryKey("AT_BILLING_PERIOD_DAY_V4")]
[AtCaptionLocalizationKey("AT_BILLING_PERIOD_DAY_CAPTION")]
public class BillingPeriodDateParameter_v4 : BillingPeriodDate
{
    /// <summary>
    /// Passing "v4" falls to the else branch of the editor choice, so this variant offers no
    /// last-day entry.
    /// </summary>
    public BillingPeriodDateParameter_v4()
        : base("v4") { }
}

public abstract class BillingPeriodDate : Parameter
{
    /// <summary>
    /// Both editors are created in every constructor call, but only the one matching Version is
    /// attached to the value.
    /// </summary>
    private Editor list, list_v4;

    public string Version { get; }

    public BillingPeriodDate(string version)
    {
        // Twenty-nine entries: localized days 1 to 28, followed by the last-day entry.
        list = Editor.CreateCommonComboBox(new object[]
        {
            Main.GetString("BILLING_PERIOD_Day_1"),
            Main.GetString("BILLING_PERIOD_Day_2"),
            Main.GetString("BILLING_PERIOD_Day_3"),
            Main.GetString("BILLING_PERIOD_Day_4"),
            Main.GetString("BILLING_PERIOD_Day_5"),
            Main.GetString("BILLING_PERIOD_Day_6"),
            Main.GetString("BILLING_PERIOD_Day_7"),
            Main.GetString("BILLING_PERIOD_Day_8"),
            Main.GetString("BILLING_PERIOD_Day_9"),
            Main.GetString("BILLING_PERIOD_Day_10"),
            Main.GetString("BILLING_PERIOD_Day_11"),
            Main.GetString("BILLING_PERIOD_Day_12"),
            Main.GetString("BILLING_PERIOD_Day_13"),
            Main.GetString("BILLING_PERIOD_Day_14"),
            Main.GetString("BILLING_PERIOD_Day_15"),
            Main.GetString("BILLING_PERIOD_Day_16"),
            Main.GetString("BILLING_PERIOD_Day_17"),
            Main.GetString("BILLING_PERIOD_Day_18"),
            Main.GetString("BILLING_PERIOD_Day_19"),
            Main.GetString("BILLING_PERIOD_Day_20"),
            Main.GetString("BILLING_PERIOD_Day_21"),
            Main.GetString("BILLING_PERIOD_Day_22"),
            Main.GetString("BILLING_PERIOD_Day_23"),
            Main.GetString("BILLING_PERIOD_Day_24"),
            Main.GetString("BILLING_PERIOD_Day_25"),
            Main.GetString("BILLING_PERIOD_Day_26"),
            Main.GetString("BILLING_PERIOD_Day_27"),
            Main.GetString("BILLING_PERIOD_Day_28"),
            Main.GetString("BILLING_PERIOD_DayLast")
        });
        // The same 28 day entries in the same order, without the last-day entry.
        list_v4 = Editor.CreateCommonComboBox(new object[]
        {
            Main.GetString("BILLING_PERIOD_Day_1"),
            Main.GetString("BILLING_PERIOD_Day_2"),
            Main.GetString("BILLING_PERIOD_Day_3"),
            Main.GetString("BILLING_PERIOD_Day_4"),
            Main.GetString("BILLING_PERIOD_Day_5"),
            Main.GetString("BILLING_PERIOD_Day_6"),
            Main.GetString("BILLING_PERIOD_Day_7"),
            Main.GetString("BILLING_PERIOD_Day_8"),
            Main.GetString("BILLING_PERIOD_Day_9"),
            Main.GetString("BILLING_PERIOD_Day_10"),
            Main.GetString("BILLING_PERIOD_Day_11"),
            Main.GetString("BILLING_PERIOD_Day_12"),
            Main.GetString("BILLING_PERIOD_Day_13"),
            Main.GetString("BILLING_PERIOD_Day_14"),
            Main.GetString("BILLING_PERIOD_Day_15"),
            Main.GetString("BILLING_PERIOD_Day_16"),
            Main.GetString("BILLING_PERIOD_Day_17"),
            Main.GetString("BILLING_PERIOD_Day_18"),
            Main.GetString("BILLING_PERIOD_Day_19"),
            Main.GetString("BILLING_PERIOD_Day_20"),
            Main.GetString("BILLING_PERIOD_Day_21"),
            Main.GetString("BILLING_PERIOD_Day_22"),
            Main.GetString("BILLING_PERIOD_Day_23"),
            Main.GetString("BILLING_PERIOD_Day_24"),
            Main.GetString("BILLING_PERIOD_Day_25"),
            Main.GetString("BILLING_PERIOD_Day_26"),
            Main.GetString("BILLING_PERIOD_Day_27"),
            Main.GetString("BILLING_PERIOD_Day_28")
        });
        // Version is set once here and never reassigned, because it has only a getter.
        Version = version;
        Visible = true;
        ParType = ParTypes.Parameter;
        State = ParStates.Synchronized;
        // A single ParValue holds the chosen day, so the parameter shows one editable cell.
        Values = new ObservableCollection<ParValue>()
        {
            new ParValue()
            {
                // The comparison is exact and case-sensitive, so "V2", null or any unknown string
                // selects list_v4.
                Editable = true,
                EditorObj = version == "v2" ? list : list_v4,
                Value = null
            }
        };
    }
}
