/*
 * Read-only text parameter tagged AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER with a matching
 * caption key. Its empty constructor adds nothing beyond the base.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupInformation;

using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

[AtLibraryKey("AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER")]
[AtCaptionLocalizationKey("AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER_CAPTION")]
public class MeterConstantForReactiveEnergyParameter : ReadOnlyTextParameter
{
	public MeterConstantForReactiveEnergyParameter():base()
	{
	}
}
