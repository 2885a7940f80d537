/*
 * Shows the start date of the last voltage interruption as read-only text.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    /// <summary>
    /// Unlike the other three interruption parameters, its library and state keys lack the
    /// more-than-10-hours qualifier, so it is not part of that event's start, end and duration set.
    /// </summary>
    [AtLibraryKey("AT_LAST_INTERRUPT_VOLTAGE_START_DATE")]
    [AtMeta<string>("HES_STATE_KEY", "ST_START_DT_LAST_ENERGY_ENTERRUPT")]
    [AtCaptionLocalizationKey("AT_LAST_INTERRUPT_VOLTAGE_START_DATE_CAPTION")]
    public class LastInterruptVoltageParameters : TextBoxEditorReadOnlyCommonParameter
    {
        /// <summary>
        /// Shares the "LAST_INTERRUPT_VOLTAGE" key with the start, end and duration parameters.
        /// </summary>
        public LastInterruptVoltageParameters() : base("LAST_INTERRUPT_VOLTAGE")
        { }
    }
}
