/*
 * Read-only text-box parameter that InformationGroup saves under AT_DEVICE_TYPE_PARAMETER and
 * fills from session state ST_DEVICE_TYPE when a read is handled.
 */
using System.Text.Json.Serialization;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.SharedResources;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation;

[AtLibraryKey("AT_DEVICE_TYPE_PARAMETER")]
[AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_TYPE")]
[AtCaptionLocalizationKey("ST_DEVICE_TYPE_CAPTION")]

public class DeviceTypeParameter : TextBoxEditorReadOnlyParameter
{
}
