/*
 * Declares the agreed supply voltage parameter on TextBoxEditorReadOnlyParameter. It adds only its
 * library key, its caption key and the ST_AGREED_VOLTAGE_POWER_SUPPLY state key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation
{
    [AtLibraryKey("AT_AGREED_VOLTAGE_POWER_SUPPLY")]
    [AtMeta<string>("HES_STATE_KEY", "ST_AGREED_VOLTAGE_POWER_SUPPLY")]
    [AtCaptionLocalizationKey("AT_POWER_QUALITY_AGREED_VOLTAGE_POWER_SUPPLY")]
    public class AgreedVoltageParameter : TextBoxEditorReadOnlyParameter
    {
        public AgreedVoltageParameter(

            )
        {
        }
    }
}
