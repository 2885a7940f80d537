/*
 * Shows, as read-only text, the end date of the last voltage interruption that lasted more than 10
 * hours.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    /// <summary>
    /// The state key in HES_STATE_KEY differs from the start-date parameter's key only by END_DT in
    /// place of START_DT, so the two keys must stay paired to describe one event.
    /// </summary>
    [AtLibraryKey("AT_LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_END_DATE")]
    [AtMeta<string>("HES_STATE_KEY", "ST_END_DT_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS")]
    [AtCaptionLocalizationKey("AT_LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_END_DATE_CAPTION")]
    public class LastInterruptVoltageEndDateParameters : TextBoxEditorReadOnlyCommonParameter
    {
        /// <summary>
        /// Shares the "LAST_INTERRUPT_VOLTAGE" key with the other interruption parameters of its
        /// group.
        /// </summary>
        public LastInterruptVoltageEndDateParameters() : base("LAST_INTERRUPT_VOLTAGE")
        { }
    }
}
