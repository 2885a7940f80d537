/*
 * Read-only text parameter marked with the AT_MAXIMUM_CURRENT_PARAMETER library key and matching
 * caption key. The base does all the work.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupInformation;

using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

[AtLibraryKey("AT_MAXIMUM_CURRENT_PARAMETER")]
[AtCaptionLocalizationKey("AT_MAXIMUM_CURRENT_PARAMETER_CAPTION")]
public class MaximumCurrentParameter : ReadOnlyTextParameter
{
	public MaximumCurrentParameter():base()
	{
	}
}
