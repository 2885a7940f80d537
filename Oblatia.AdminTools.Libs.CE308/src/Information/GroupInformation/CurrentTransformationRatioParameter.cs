/*
 * Read-only text parameter tagged AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER with a matching
 * caption key. It adds nothing beyond those attributes.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupInformation;

using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

[AtLibraryKey("AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER")]
[AtCaptionLocalizationKey("AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER_CAPTION")]
public class CurrentTransformationRatioParameter : ReadOnlyTextParameter
{
	public CurrentTransformationRatioParameter():base()
	{
	}
}
