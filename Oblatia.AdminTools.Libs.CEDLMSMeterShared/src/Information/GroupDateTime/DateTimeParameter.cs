/*
 * Defines the common row type used by the date-time group, plus its three rows for host, meter and
 * delta. The three rows differ only in their attribute keys and the type string they pass down.
 * Each row is visible and allowed, has a read-only access level, and starts with five empty,
 * non-editable value slots that DateTimeGroup fills by index.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupDateTime
{
    public abstract class DateTimeParameter : CommonOperationParameter
    {
        /// <summary>
        /// Holds the type string given by the subclass; in each subclass shown it equals that
        /// class's caption localization key.
        /// </summary>
        public string DateTimeType { get; }

        public DateTimeParameter(ICEStringLocalizer localizer, string type)
            : base(null, null)
        {
            DateTimeType = type;

            Visible = true;
            State = ParameterState.Allowed;
            ParameterAccessLevel = ParameterAccessLevel.ReadOnly;
            Editable = true;

            // The slot order must match DateTimeGroup.ParValueCaptions and the indexes Handle
            // writes. Slot 0 is the zone offset text, slot 1 the local date-time with a date-time
            // editor, slot 2 the day name, slot 3 the UTC time and slot 4 the UTC day name. Adding
            // or reordering slots shifts every one of those indexes.
            var values = new ObservableCollection<ParameterValue>
            {
                new ParameterValue()
                    {
                        Editable = false,
                        Editor = Editor.CreateCommonTextEditor(),
                        Value = null
                    },
                    new ParameterValue()
                    {
                        Editable = false,
                        Editor = Editor.CreateCommonDateTimeEditor(),
                        Value = null
                    },
                    new ParameterValue()
                    {
                        Editable = false,
                        Editor = Editor.CreateCommonTextEditor(),
                        Value = null
                    },
                    new ParameterValue()
                    {
                        Editable = false,
                        Editor = Editor.CreateCommonTextEditor(),
                        Value = null
                    },
                    new ParameterValue()
                    {
                        Editable = false,
                        Editor = Editor.CreateCommonTextEditor(),
                        Value = null
                    },
            };
            Values = values;
        }
    }


    [AtLibraryKey("AT_DATE_TIME_HOST")]
    [AtCaptionLocalizationKey("CurrnetHost")]
    public class HostDateTimeParameters : DateTimeParameter
    {
        public HostDateTimeParameters(ICEStringLocalizer localizer)
        : base(localizer, "CurrnetHost")
        {
        }
    }

    [AtLibraryKey("AT_DATE_TIME_DEVICE")]
    [AtCaptionLocalizationKey("Meter")]
    public class DeviceDateTimeParameters : DateTimeParameter
    {
        public DeviceDateTimeParameters(ICEStringLocalizer localizer)
        : base(localizer, "Meter")
        {
        }
    }

    [AtLibraryKey("AT_DATE_TIME_DELTA")]
    [AtCaptionLocalizationKey("TimeDelta")]
    public class DeviceDateTimeDeltaParameters : DateTimeParameter
    {
        public DeviceDateTimeDeltaParameters(ICEStringLocalizer localizer)
            : base(localizer, "TimeDelta")
        {
        }
    }

}
