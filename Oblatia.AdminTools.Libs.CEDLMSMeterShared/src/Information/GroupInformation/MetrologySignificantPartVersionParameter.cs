/*
 * Read-only text-box parameter that InformationGroup persists under
 * AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER and reads from
 * ST_METROLOGICALLY_SIGNIFICANT_PART_VERSION; InformationPage hides it for SMPM v1 symbols.
 */
using System.Text.Json.Serialization;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.SharedResources;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation;

[AtLibraryKey("AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER")]
[AtMeta<string>("HES_STATE_KEY", "ST_METROLOGICALLY_SIGNIFICANT_PART_VERSION")]
[AtCaptionLocalizationKey("AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER_CAPTION")]
public class MetrologySignificantPartVersionParameter : TextBoxEditorReadOnlyParameter
{
}
