/*
 * Read-only text-box parameter persisted under AT_SERIAL_NUMBER_PARAMETER and read from
 * ST_SERIAL_NUMBER; it is in InformationPage's SMPM v1 list, so that rule leaves it visible.
 */
using System.Text.Json.Serialization;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.SharedResources;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation;


[AtLibraryKey("AT_SERIAL_NUMBER_PARAMETER")]
[AtMeta<string>("HES_STATE_KEY", "ST_SERIAL_NUMBER")]
[AtCaptionLocalizationKey("AT_SERIAL_NUMBER_PARAMETER_CAPTION")]
public class SerialNumberParameter : TextBoxEditorReadOnlyParameter
{
}
