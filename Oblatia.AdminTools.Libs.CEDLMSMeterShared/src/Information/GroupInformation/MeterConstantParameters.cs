/*
 * Declares two text-box parameters for the active and reactive energy meter constants. Both share
 * the same empty constructor and base, so the library key, caption key and state key in their
 * attributes are the only things that tell them apart.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation
{
    [AtLibraryKey("AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_METER_CONSTANT_FOR_ACTIVE_ENERGY")]
    [AtCaptionLocalizationKey("AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER_CAPTION")]
    public class MeterConstantForActiveEnergyParameter : TextBoxEditorReadOnlyParameter
    {
        public MeterConstantForActiveEnergyParameter()
        {
        }
    }

    [AtLibraryKey("AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_METER_CONSTANT_FOR_REACTIVE_ENERGY")]
    [AtCaptionLocalizationKey("AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER_CAPTION")]
    public class MeterConstantForReactiveEnergyParameter : TextBoxEditorReadOnlyParameter
    {
        public MeterConstantForReactiveEnergyParameter()
        {
        }
    }
}
