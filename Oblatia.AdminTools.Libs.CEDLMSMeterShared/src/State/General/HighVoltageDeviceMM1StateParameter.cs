/*
 * Shows the first measuring module's state as read-only text; the high-voltage device group fills
 * it with the MM1 entry's description, or null when that entry is missing.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    [AtLibraryKey("AT_HIGH_VOLTAGE_DEVICE_MM1_STATE")]
    [AtCaptionLocalizationKey("AT_HIGH_VOLTAGE_DEVICE_MM1_STATE_CAPTION")]
    public class HighVoltageDeviceMM1StateParameter : TextBoxEditorReadOnlyCommonParameter
    {
        /// <summary>
        /// The shared "MM_STATE" key puts this parameter in the group's single
        /// synchronisation-block read.
        /// </summary>
        public HighVoltageDeviceMM1StateParameter() : base()
        {
            // Without this key, the group's per-parameter loop would handle it instead of the
            // shared read.
            RelationKey = "MM_STATE";
        }
    }
}
