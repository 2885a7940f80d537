/*
 * Defines two read-only text parameters for the monthly voltage deviation breach duration and
 * breach count. Each one is bound at construction to the tag that CommonMethods.GetTagObis
 * resolves from its HES state key and the device version symbol. Only the duration parameter
 * changes incoming values, turning a raw seconds count into days and clock time before the base
 * setter stores it.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using System;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.NetworkQualityParameters
{
    [AtLibraryKey("AT_BREACH_DURATION_DURING_MONTH_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DEVIATIONS_VOLTAGE_DURING_MONTH_DURATION")]
    [AtCaptionLocalizationKey("VIOLATION_COUNER_RESET_Duration")]
    public class BreachDurationParameter : TextBoxEditorReadOnlyCommonParameter
    {
        /// <summary>
        /// The tag array holds one entry, resolved for this device version's symbol. The same state
        /// key also appears in the AtMeta attribute above.
        /// </summary>
        public BreachDurationParameter(DeviceVersion version) : base(null, [CommonMethods.GetTagObis("ST_DEVIATIONS_VOLTAGE_DURING_MONTH_DURATION", version.Symbol)])
        {
        }

        public override void SetValue(string val, bool setState = true)
        {
            string value = val;
            // Only text that parses as an unsigned 32-bit integer is reformatted. Null, negative,
            // fractional or non-numeric text is passed to the base setter unchanged.
            if (val != null && UInt32.TryParse(val, out UInt32 sec))
            {
                // Example: "90061" seconds is 1 day, 1 hour, 1 minute and 1 second, so it becomes
                // "01 01:01:01".
                value = TimeSpan.FromSeconds(sec).ToString(@"dd\ hh\:mm\:ss");
            }
            base.SetValue(value, setState);
        }

    }

    [AtLibraryKey("AT_BREACH_COUNT_DURING_MONTH_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DEVIATIONS_VOLTAGE_DURING_MONTH_COUNT")]
    [AtCaptionLocalizationKey("COMMAND_VIOLATION_COUNER_RESET_Count")]
    public class BreachCount : TextBoxEditorReadOnlyCommonParameter
    {
        public BreachCount(DeviceVersion version) : base(null, [CommonMethods.GetTagObis("ST_DEVIATIONS_VOLTAGE_DURING_MONTH_COUNT", version.Symbol)])
        {
        }
    }
}
