/*
 * Read-only text parameter marked with the AT_NOMINAL_VOLTAGE_PARAMETER library key and matching
 * caption key. The base does all the work.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupInformation;

using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

[AtLibraryKey("AT_NOMINAL_VOLTAGE_PARAMETER")]
[AtCaptionLocalizationKey("AT_NOMINAL_VOLTAGE_PARAMETER_CAPTION")]
public class NominalVoltageParameter : ReadOnlyTextParameter
{
	public NominalVoltageParameter():base()
	{
	}
}
