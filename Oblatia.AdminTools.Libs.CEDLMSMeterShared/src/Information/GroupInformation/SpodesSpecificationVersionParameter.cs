/*
 * Read-only text-box parameter persisted under AT_SPODES_SPECIFICATION_VERSION_PARAMETER and read
 * from ST_SPODES_SPECIFICATION_VERSION; InformationPage hides it for SMPM v1 symbols.
 */
using System.Text.Json.Serialization;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.SharedResources;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation;

[AtLibraryKey("AT_SPODES_SPECIFICATION_VERSION_PARAMETER")]
[AtMeta<string>("HES_STATE_KEY", "ST_SPODES_SPECIFICATION_VERSION")]
[AtCaptionLocalizationKey("AT_SPODES_SPECIFICATION_VERSION_CAPTION")]
public class SpodesSpecificationVersionParameter : TextBoxEditorReadOnlyParameter
{
}
