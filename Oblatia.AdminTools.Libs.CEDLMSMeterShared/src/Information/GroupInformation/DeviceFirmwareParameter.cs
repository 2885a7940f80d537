/*
 * Declares the firmware parameter on TextBoxEditorReadOnlyParameter, identified only by its
 * library key, its caption key and the ST_FIRMWARE state key attached as metadata.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation
{
    [AtLibraryKey("AT_FIRMWARE_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_FIRMWARE")]
    [AtCaptionLocalizationKey("AT_FIRMWARE_PARAMETER_CAPTION")]
    public class DeviceFirmwareParameter : TextBoxEditorReadOnlyParameter
    {
        public DeviceFirmwareParameter()
        {
        }
    }
}
