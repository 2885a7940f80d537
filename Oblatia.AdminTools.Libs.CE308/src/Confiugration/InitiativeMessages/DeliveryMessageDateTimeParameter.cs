/*
 * Defines a schedule parameter for a delivery message. The constructor stores the raw point, then
 * marks the parameter visible, editable, of the LimitParam type and in the UNKNOWN state. It then
 * fills Values with five entries in a fixed order. Entry 0 is a read-only text label looked up
 * through Main.GetString from the point. Entries 1 to 4 are empty editable fields for day, month,
 * year and time, each with its own editor. Every field except the label starts with a null Value,
 * and nothing in this class reads the values back.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.InitiativeMessages
{
    public abstract class DeliveryMessageDateTimeParameter : Parameter
    {
        /// <summary>
        /// Holds the point exactly as passed in, so it can be null; only the label entry swaps a
        /// null for an empty string.
        /// </summary>
        public string Point { get; }

        public DeliveryMessageDateTimeParameter(string point)
        {
            Point = point;

            // ObjectsParameter and OutputMessageParameter set these same four properties to the
            // same values, so the three row types differ only in their Values.
            Visible = true;
            State = ParStates.UNKNOWN;
            ParType = ParTypes.LimitParam;
            Editable = true;

            // Entry positions 0 to 4 follow the order below. Entry 1 is a combo box with 34
            // choices: the BILLING_PERIOD_Day_1 to Day_31 keys, then DayPrevLast, DayLast and
            // EveryDay. Entry 2 has 13 choices: MONTH_1 to MONTH_12, then MONTH_Every. Entry 3 is
            // an integer editor given the bounds 2025 and 2100. Entry 4 is a timespan editor.
            // Every combo label goes through Main.GetString when the object is built.
            ObservableCollection<ParValue> valuesATP = new()
            {
                new ParValue()
                {
                    // The null-coalescing keeps a null point away from Main.GetString. Editable is
                    // false on this entry, so the label is shown but not edited, even though the
                    // parameter as a whole is editable.
                    Value = Main.GetString(point ?? ""), EditorObj = Editor.CreateCommonTextEditor(), Editable = false
                },

                new ParValue
                    { Editable = true, EditorObj = Editor.CreateCommonComboBox(new object[] { Main.GetString("BILLING_PERIOD_Day_1"),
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
                                                    Main.GetString("BILLING_PERIOD_Day_29"),
                                                    Main.GetString("BILLING_PERIOD_Day_30"),
                                                    Main.GetString("BILLING_PERIOD_Day_31"),
                                                    Main.GetString("BILLING_PERIOD_DayPrevLast"),
                                                    Main.GetString("BILLING_PERIOD_DayLast"),
                                                    Main.GetString("BILLING_PERIOD_EveryDay")}), Value = null },

                new ParValue
                    { Editable = true, EditorObj = Editor.CreateCommonComboBox(new object[] { Main.GetString("MONTH_1"),
                                                    Main.GetString("MONTH_2"),
                                                    Main.GetString("MONTH_3"),
                                                    Main.GetString("MONTH_4"),
                                                    Main.GetString("MONTH_5"),
                                                    Main.GetString("MONTH_6"),
                                                    Main.GetString("MONTH_7"),
                                                    Main.GetString("MONTH_8"),
                                                    Main.GetString("MONTH_9"),
                                                    Main.GetString("MONTH_10"),
                                                    Main.GetString("MONTH_11"),
                                                    Main.GetString("MONTH_12"),
                                                    Main.GetString("MONTH_Every")}), Value = null },

                new ParValue
                    { Editable = true, EditorObj = Editor.CreateCommonNumberEditorIntValue(2025, 2100), Value = null },

                new ParValue
                    { Editable = true, EditorObj = Editor.CreateCommonTimespanEditor(), Value = null }
            };

            // The collection is built completely as a local first, so Values is set only once,
            // with all five entries already in place.
            Values = valuesATP;
        }
    }
}
