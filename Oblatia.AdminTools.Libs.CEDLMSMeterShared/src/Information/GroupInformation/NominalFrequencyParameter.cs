/*
 * Declares the nominal frequency parameter. Beyond its TextBoxEditorReadOnlyParameter base, it
 * consists only of its library key, its caption key and the ST_NOMINAL_FREQUENCY state key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation
{
    [AtLibraryKey("AT_NOMINAL_FREQUENCY")]
    [AtMeta<string>("HES_STATE_KEY", "ST_NOMINAL_FREQUENCY")]
    [AtCaptionLocalizationKey("AT_NOMINAL_FREQUENCY_CAPTION")]
    public class NominalFrequencyParameter : TextBoxEditorReadOnlyParameter
    {
        public NominalFrequencyParameter()
        {

        }
    }
}
