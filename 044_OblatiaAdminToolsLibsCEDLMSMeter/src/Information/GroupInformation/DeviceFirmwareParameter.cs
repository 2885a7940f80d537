using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation
{
    /// <summary>
    /// Read-only text field that shows the meter firmware.
    /// </summary>
    [AtLibraryKey("AT_FIRMWARE_PARAMETER")]
    [AtCaptionLocalizationKey("AT_FIRMWARE_PARAMETER_CAPTION")]
    public class DeviceFirmwareParameter : TextBoxEditorReadOnlyParameter
    {
        public DeviceFirmwareParameter()
        {
        }
    }
}
