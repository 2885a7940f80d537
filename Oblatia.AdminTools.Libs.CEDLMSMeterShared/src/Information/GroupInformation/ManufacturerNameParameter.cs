/*
 * Read-only text-box parameter persisted under AT_MANUFACTURER_NAME_PARAMETER and read from
 * ST_MANUFACTURER_NAME; InformationPage hides it for SMPM v1 symbols, as it is not in that page's
 * list.
 */
using System.Text.Json.Serialization;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.SharedResources;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation;

[AtLibraryKey("AT_MANUFACTURER_NAME_PARAMETER")]
[AtMeta<string>("HES_STATE_KEY", "ST_MANUFACTURER_NAME")]
[AtCaptionLocalizationKey("AT_MANUFACTURER_NAME_PARAMETER_CAPTION")]
public class ManufacturerNameParameter : TextBoxEditorReadOnlyParameter
{
}
