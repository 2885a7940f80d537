/*
 * Declares a read-only text-box parameter that InformationGroup saves under key
 * AT_DEVICE_MODEL_PARAMETER and, on a read, fills from session state ST_DEVICE_MODEL.
 */
using System.Text.Json.Serialization;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.SharedResources;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation;

[AtLibraryKey("AT_DEVICE_MODEL_PARAMETER")]
[AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_MODEL")]
[AtCaptionLocalizationKey("AT_DEVICE_MODEL_PARAMETER_CAPTION")]
public class DeviceModelParameter : TextBoxEditorReadOnlyParameter;
