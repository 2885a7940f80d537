/*
 * Read-only text parameter marked with the AT_FIRMWARE_PARAMETER library key and its caption key.
 * The base does all the work.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupInformation;

using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

[AtLibraryKey("AT_FIRMWARE_PARAMETER")]
[AtCaptionLocalizationKey("AT_FIRMWARE_PARAMETER_CAPTION")]
public class DeviceFirmwareParameter : ReadOnlyTextParameter
{
	public DeviceFirmwareParameter():base()
	{
	}
}
