/*
 * Builds an editable date-and-time parameter for the delivery time of one push channel, and serves
 * as the base for its start and end points. The constructor fills seven tagged values, each
 * starting empty: a day number, a day option list, a month list, two checkboxes, a year and a time
 * of day.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionTime
{
    public class DeliveryMessageDateTimeParameter : CommonOperationParameter
    {
        /// <summary>
        /// Holds the point name given by the subclass, which is "Start" or "End" in the shown
        /// subclasses; nothing else in the constructor depends on it.
        /// </summary>
        public string Point { get; }
        public DeliveryMessageDateTimeParameter(ICEStringLocalizer localizer, string pushNumber, string point)
        {
            Point = point;
            Visible = true;
            State = ParameterState.Inactive;
            ParameterAccessLevel = ParameterAccessLevel.NoAccess | ParameterAccessLevel.Read | ParameterAccessLevel.Write;
            Editable = true;
            // For pushNumber "PUSH_3" this yields "AT_PUSH_3_DELIVERY_MESSAGE_TIME", so the start
            // and end parameters of one channel share the key while different channels get
            // different keys.
            RelationKey = @$"AT_{pushNumber}_DELIVERY_MESSAGE_TIME";
            Values =
            [
                new ParameterValue {
                    // Each value is identified by its Tag rather than its position. Every Value
                    // starts as null, so nothing is filled in until a read sets it. The day and
                    // year number editors are given the bounds 1 to 31 and 2010 to 2100.
                    Tag = ControlColumnDayMonthYearTime.Day,
                    Editable = true,
                    Editor = Editor.CreateCommonNumberEditorIntValue (1, 31),
                    Value = null
                },
                new ParameterValue {
                    Tag = ControlColumnDayMonthYearTime.Month,
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox(new object []
                    {
                        localizer["BILLING_PERIOD_Day"],
                        localizer["BILLING_PERIOD_DayPrevLast"],
                        localizer["BILLING_PERIOD_DayLast"],
                        localizer["BILLING_PERIOD_EveryDay"]
                    }),
                    Value = null
                },
                new ParameterValue {
                    Tag = ControlColumnDayMonthYearTime.MonthFilter,
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox(new object[]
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
                    localizer["MONTH_12"]
                }),
                    Value = null
                },
                new ParameterValue {
                    Tag = ControlColumnDayMonthYearTime.DayCbc,
                    Editable = true,
                    Editor = Editor.CreateCheckbox(),
                    Value = null
                },
                new ParameterValue {
                    Tag = ControlColumnDayMonthYearTime.Year,
                    Editable = true,
                    Editor = Editor.CreateCommonNumberEditorIntValue(2010, 2100),
                    Value = null
                },
                new ParameterValue {
                    Tag = ControlColumnDayMonthYearTime.YearCbc,
                    Editable = true,
                    Editor = Editor.CreateCheckbox(),
                    Value = null
                },
                new ParameterValue(new List<ParameterValue.ValidationDelegate>{Validators.TimeValidator(()=>localizer[Resources.ERROR_MSG_TIME_FORMAT_SHORT])}) {
                    // The validator receives the error text as a lambda, so the localizer is
                    // queried only when the delegate invokes it; the editor masks input as two
                    // digit pairs and formats values as hours and minutes.
                    Tag = ControlColumnDayMonthYearTime.Time,
                    Editable = true,
                    Editor = Editor.CreateCommonTimespanEditor("99\\:99", "{0:HH\\:mm}"),
                    Value = null
                }
            ];
        }
    }
}
