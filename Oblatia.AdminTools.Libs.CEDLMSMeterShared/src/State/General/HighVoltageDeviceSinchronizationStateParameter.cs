using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    /// <summary>
    /// Network synchronisation regime 0..3 of the high-voltage device, set from the synchronisation
    /// block read of its group (the shared "MM_STATE" key).
    /// </summary>
    [AtLibraryKey("AT_HIGH_VOLTAGE_DEVICE_SINCHRONIZATION_STATE")]
    [AtCaptionLocalizationKey("AT_HIGH_VOLTAGE_DEVICE_SINCHRONIZATION_STATE_CAPTION")]
    public class HighVoltageDeviceSinchronizationStateParameter : ComboBoxReadOnlyCommonParameter
    {
        /// <summary>
        /// All four items have an empty name, so only the value strings "0" to "3" tell them apart.
        /// Their order follows the regime number.
        /// </summary>
        public HighVoltageDeviceSinchronizationStateParameter(ICEStringLocalizer localizer)
            : base(new ParameterItem[]
            {
                new ParameterItem("", "0", localizer["NetworkSinchronizationNone"]),
                new ParameterItem("", "1", localizer["NetworkSinchronizationPhaseA"]),
                new ParameterItem("", "2", localizer["NetworkSinchronizationPhaseB"]),
                new ParameterItem("", "3", localizer["NetworkSinchronizationPhaseC"])
            })
        {
            // This class has no HES_STATE_KEY attribute, so this shared key is its only binding
            // shown here.
            RelationKey = "MM_STATE";
        }
    }
}
