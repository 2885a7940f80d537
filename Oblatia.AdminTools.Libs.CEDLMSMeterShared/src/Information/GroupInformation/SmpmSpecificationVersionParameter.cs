/*
 * Read-only text-box parameter persisted under AT_SMPM_SPECIFICATION_VERSION_PARAMETER and read
 * from ST_SMPM_SPECIFICATION_VERSION; InformationPage hides it for every version symbol without
 * SMPM v1.
 */
using System.Text.Json.Serialization;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.SharedResources;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation;

[AtLibraryKey("AT_SMPM_SPECIFICATION_VERSION_PARAMETER")]
[AtMeta<string>("HES_STATE_KEY", "ST_SMPM_SPECIFICATION_VERSION")]
[AtCaptionLocalizationKey("AT_SMPM_SPECIFICATION_VERSION_CAPTION")]
public class SmpmSpecificationVersionParameter : TextBoxEditorReadOnlyParameter
{
}
