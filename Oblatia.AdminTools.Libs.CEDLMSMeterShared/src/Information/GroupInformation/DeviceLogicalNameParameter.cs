/*
 * Declares a read-only text field with no code of its own, tied through its attributes to a
 * library key, a meter state key and a caption key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation
{
    /// <summary>
    /// Read-only text field that shows the device logical name.
    /// </summary>
    [AtLibraryKey("AT_DEVICE_LOGICAL_NAME")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_LOGICAL_NAME")]
    [AtCaptionLocalizationKey("AT_DEVICE_LOGICAL_NAME_CAPTION")]
    public class DeviceLogicalNameParameter : TextBoxEditorReadOnlyParameter
    {
        /// <summary>
        /// Empty constructor, so the field's behaviour comes from the base editor and the
        /// attributes.
        /// </summary>
        public DeviceLogicalNameParameter()
        {
            
        }   
    }
}
