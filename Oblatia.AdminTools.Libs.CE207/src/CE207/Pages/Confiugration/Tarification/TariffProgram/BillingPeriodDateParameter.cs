/*
 * Defines the billing-period day parameter in two registered variants that share one base class.
 * The base constructor builds two localized combo-box editors. One offers days 1 to 28 plus a
 * last-day entry, and the other offers days 1 to 28 only. It then attaches one of them to the
 * parameter's single editable value, chosen by the version string the concrete subclass passes in.
 * The value starts null, so no day is preselected until data is loaded or the user picks an entry.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Tarification.TariffProgram
{
    /// <summary>
    /// This variant passes "v2", so its editor is the 29-entry list that ends with the last-day
    /// option.
    /// </summary>
    [AtLibraryKey("AT_BILLING_PERIOD_DAY")]
    [AtCaptionLocalizationKey("AT_BILLING_PERIOD_DAY_CAPTION")]
    public class BillingPeriodDateParameter : BillingPeriodDate
    {
        public BillingPeriodDateParameter() : base("v2")
        {
        }
    }

    /// <summary>
    /// This variant passes "v4". It shares the caption key of the v2 variant, but its editor stops
    /// at day 28.
    /// </summary>
    [AtLibraryKey("AT_BILLING_PERIOD_DAY_V4")]
    [AtCaptionLocalizationKey("AT_BILLING_PERIOD_DAY_CAPTION")]
    public class BillingPeriodDateParameter_v4 : BillingPeriodDate
    {
        public BillingPeriodDateParameter_v4() : base("v4")
        {
        }
    }

    /// <summary>
    /// Shared base: a visible editor parameter with one editable value whose combo box depends on
    /// the version string.
    /// </summary>
    public abstract class BillingPeriodDate : Parameter
    {
        /// <summary>
        /// Holds 29 entries, Day_1 to Day_28 followed by DayLast, so the last-day choice sits
        /// directly after day 28.
        /// </summary>
        Editor list;
        /// <summary>
        /// Holds 28 entries, Day_1 to Day_28, with no last-day choice.
        /// </summary>
        Editor list_v4;

        /// <summary>
        /// Keeps the version string exactly as the subclass gave it. It is stored for reading only;
        /// the editor choice below compares the constructor argument directly.
        /// </summary>
        public string Version { get; }

        public BillingPeriodDate(string version)
        {
            // Both editors are built on every construction, even though only one is attached
            // below. The localized texts are fetched through Main.GetString once, here, and stored
            // in the item arrays.
            list = Editor.CreateCommonComboBox(new object[] {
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
                Main.GetString("BILLING_PERIOD_DayLast"),
            });
            list_v4 = Editor.CreateCommonComboBox(new object[] {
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
            });
            Version = version;
            Visible = true;
            ParType = ParTypes.Editor;
            State=ParStates.Normal;
            // The parameter always holds exactly one ParValue, and its Value is null so that no
            // entry is selected at start.
            Values = new ObservableCollection<ParValue>(
                new List<ParValue>(){
                    new ParValue(null)
                    {
                        // This is an exact string comparison: "v2" yields list, while "v4", "V2"
                        // or any other string yields list_v4.
                        Editable = true,
                        EditorObj = version=="v2"?list:list_v4,
                        Value = null,
                    }
                    }
            );
        }
    }
}
