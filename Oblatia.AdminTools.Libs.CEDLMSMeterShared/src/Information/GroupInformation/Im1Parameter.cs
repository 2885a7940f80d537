/*
 * Read-only text-box parameter that InformationGroup lists only for CE401 version symbols, storing
 * it under AT_HIGH_VOLTAGE_IM1_SERIAL_NUMBER and reading state ST_HIGH_VOLTAGE_IM1_SERIAL_NUMBER.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.SharedResources;


namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation;

[AtLibraryKey("AT_HIGH_VOLTAGE_IM1_SERIAL_NUMBER")]
[AtMeta<string>("HES_STATE_KEY", "ST_HIGH_VOLTAGE_IM1_SERIAL_NUMBER")]
[AtCaptionLocalizationKey("AT_HIGH_VOLTAGE_IM1_SERIAL_NUMBER_CAPTION")]
public class Im1Parameter : TextBoxEditorReadOnlyParameter
{
}
