/*
 * Defines the start and end time points for initiative message delivery. Both are built by one
 * base class and differ only in the Point text and the keys in their attributes. The base
 * constructor makes the parameter readable, writable, executable and editable, with one
 * RelationKey for both points. It fills Values with five editors in a fixed order: day, month,
 * year, a checkbox and a time of day. Every value starts as null, and State starts as
 * NotImplemented.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Exceptions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionTime
{
    /// <summary>
    /// The library key and caption key differ from the End variant only by suffix, and the caption
    /// suffix matches the "Start" passed as Point.
    /// </summary>
    [AtLibraryKey("AT_PUSH_DELIVERY_MESSAGE_TIME_START")]
    [AtCaptionLocalizationKey("DELIVERY_MESSAGE_TIME_Start")]
    public class DeliveryMessageDateTimeStartParameter : DeliveryMessageDateTimeParameter
    {
        public DeliveryMessageDateTimeStartParameter(ICEStringLocalizer localizer): base(localizer, "Start")
        {
        }
    }

    /// <summary>
    /// Mirrors the Start variant, with every key and the Point ending in "End".
    /// </summary>
    [AtLibraryKey("AT_PUSH_DELIVERY_MESSAGE_TIME_END")]
    [AtCaptionLocalizationKey("DELIVERY_MESSAGE_TIME_End")]
    public class DeliveryMessageDateTimeEndParameter : DeliveryMessageDateTimeParameter
    {
        public DeliveryMessageDateTimeEndParameter(ICEStringLocalizer localizer): base(localizer, "End")
        {
        }
    }

    /// <summary>
    /// Not abstract, so it can also be built directly with any point text. The two subclasses fix
    /// that text to "Start" or "End".
    /// </summary>
    public class DeliveryMessageDateTimeParameter : CommonOperationParameter
    {
        /// <summary>
        /// Stored exactly as given, with no check. Together with the attribute keys, it is what
        /// separates the two instances, since RelationKey is the same for both.
        /// </summary>
        public string Point { get; }
        public DeliveryMessageDateTimeParameter(ICEStringLocalizer localizer, string point)
        {
            Point = point;
            Visible = true;
            // Starts as NotImplemented, and nothing in this class moves it to another state.
            State = ParStates.NotImplemented;
            ParType = ParTypes.ReadWriteExec;
            Editable = true;
            RelationKey = "AT_PUSH_DELIVERY_MESSAGE_TIME";

            // The five entries are positional: index 0 is the day, 1 the month, 2 the year, 3 the
            // checkbox and 4 the time. Inserting or reordering an entry shifts every later index.
            Values = new ObservableCollection<ParValue>()
            {
                new()
                {
                    // The day list has 34 entries: days 1 to 31, followed by DayPrevLast, DayLast
                    // and EveryDay. The month list has 13 entries, the twelve months followed by
                    // MONTH_Every. The year editor accepts integers from 2010 to 2100.
                    Editable = true,
                    EditorObj = Editor.CreateCommonComboBox(new[]
                    {
                        localizer["BILLING_PERIOD_Day_1"],
                        localizer["BILLING_PERIOD_Day_2"],
                        localizer["BILLING_PERIOD_Day_3"],
                        localizer["BILLING_PERIOD_Day_4"],
                        localizer["BILLING_PERIOD_Day_5"],
                        localizer["BILLING_PERIOD_Day_6"],
                        localizer["BILLING_PERIOD_Day_7"],
                        localizer["BILLING_PERIOD_Day_8"],
                        localizer["BILLING_PERIOD_Day_9"],
                        localizer["BILLING_PERIOD_Day_10"],
                        localizer["BILLING_PERIOD_Day_11"],
                        localizer["BILLING_PERIOD_Day_12"],
                        localizer["BILLING_PERIOD_Day_13"],
                        localizer["BILLING_PERIOD_Day_14"],
                        localizer["BILLING_PERIOD_Day_15"],
                        localizer["BILLING_PERIOD_Day_16"],
                        localizer["BILLING_PERIOD_Day_17"],
                        localizer["BILLING_PERIOD_Day_18"],
                        localizer["BILLING_PERIOD_Day_19"],
                        localizer["BILLING_PERIOD_Day_20"],
                        localizer["BILLING_PERIOD_Day_21"],
                        localizer["BILLING_PERIOD_Day_22"],
                        localizer["BILLING_PERIOD_Day_23"],
                        localizer["BILLING_PERIOD_Day_24"],
                        localizer["BILLING_PERIOD_Day_25"],
                        localizer["BILLING_PERIOD_Day_26"],
                        localizer["BILLING_PERIOD_Day_27"],
                        localizer["BILLING_PERIOD_Day_28"],
                        localizer["BILLING_PERIOD_Day_29"],
                        localizer["BILLING_PERIOD_Day_30"],
                        localizer["BILLING_PERIOD_Day_31"],
                        localizer["BILLING_PERIOD_DayPrevLast"],
                        localizer["BILLING_PERIOD_DayLast"],
                        localizer["BILLING_PERIOD_EveryDay"]
                    }),
                    Value = null,
                },
                new()
                {
                    Editable = true,
                    EditorObj = Editor.CreateCommonComboBox(new[]
                    {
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
                        localizer["MONTH_12"],
                        localizer["MONTH_Every"],

                    }),
                    Value = null,
                },
                new()
                {
                    Editable = true,
                    EditorObj = Editor.CreateCommonNumberEditorIntValue(2010, 2100),
                    Value = null,
                },
                new()
                {
                    Editable = true,
                    EditorObj = Editor.CreateCheckbox(),
                    Value = null,
                },
                new([Validators.TimeValidator(() => localizer[Resources.ERROR_MSG_TIME_FORMAT_SHORT])])
                {
                    // The time editor uses the mask "99\:99" and formats values with the .NET
                    // pattern HH\:mm, where HH is a 24-hour hour, so 14:05 displays as "14:05".
                    // The validator receives its error text as a function, so the localizer runs
                    // each time that function is called, not here.
                    Editable = true,
                    EditorObj = Editor.CreateCommonTimespanEditor("99\\:99", "{0:HH\\:mm}"),
                    Value = null,
                }
            };
        }
    }
}
