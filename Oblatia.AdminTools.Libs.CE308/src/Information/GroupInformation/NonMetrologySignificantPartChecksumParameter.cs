/*
 * Read-only text parameter tagged AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER with a
 * matching caption key. Its empty constructor adds nothing beyond the base.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupInformation;

using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

[AtLibraryKey("AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER")]
[AtCaptionLocalizationKey("AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER_CAPTION")]
public class NonMetrologySignificantPartChecksumParameter : ReadOnlyTextParameter
{
	public NonMetrologySignificantPartChecksumParameter():base()
	{
	}
}
