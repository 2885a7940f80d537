/*
 * Declares three text-box parameters, for maximum current, nominal current and nominal voltage,
 * all on TextBoxEditorReadOnlyParameter. Each has an empty constructor, so the three types differ
 * only in the library key, caption key and HES_STATE_KEY value in their attributes.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation
{
    [AtLibraryKey("AT_MAXIMUM_CURRENT_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_MAXIMUM_CURRENT")]
    [AtCaptionLocalizationKey("AT_MAXIMUM_CURRENT_PARAMETER_CAPTION")]
    public class MaximumCurrentParameter : TextBoxEditorReadOnlyParameter
    {
        public MaximumCurrentParameter()
        {
        }
    }

    [AtLibraryKey("AT_NOMINAL_CURRENT_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_NOMINAL_CURRENT")]
    [AtCaptionLocalizationKey("AT_NOMINAL_CURRENT_PARAMETER_CAPTION")]
    public class NominalCurrentParameter : TextBoxEditorReadOnlyParameter
    {
        public NominalCurrentParameter()
        {
        }
    }

    [AtLibraryKey("AT_NOMINAL_VOLTAGE_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_NOMINAL_VOLTAGE")]
    [AtCaptionLocalizationKey("AT_NOMINAL_VOLTAGE_PARAMETER_CAPTION")]
    public class NominalVoltageParameter : TextBoxEditorReadOnlyParameter
    {
        public NominalVoltageParameter()
        {

        }
    }
}
