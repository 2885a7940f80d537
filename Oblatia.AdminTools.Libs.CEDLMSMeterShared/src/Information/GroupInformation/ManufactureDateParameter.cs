/*
 * Read-only text-box parameter that InformationGroup persists under
 * AT_DEVICE_MANUFACTURE_DATE_PARAMETER and, on a read, fills from session state
 * ST_DEVICE_MANUFACTURE_DATE.
 */
using System.Text.Json.Serialization;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.SharedResources;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation;

[AtLibraryKey("AT_DEVICE_MANUFACTURE_DATE_PARAMETER")]
[AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_MANUFACTURE_DATE")]
[AtCaptionLocalizationKey("AT_DEVICE_MANUFACTURE_DATE_PARAMETER_CAPTION")]
public class ManufactureDateParameter : TextBoxEditorReadOnlyParameter
{
}
