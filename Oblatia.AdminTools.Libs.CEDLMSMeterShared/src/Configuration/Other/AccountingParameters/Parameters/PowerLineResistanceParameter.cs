/*
 * Defines a double-valued number parameter bounded from 0 to 10000 and configured entirely through
 * its base constructor.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.AccountingParameters.Parameters;

/// <summary>Power line resistance parameter class.</summary>
[AtLibraryKey("AT_POWER_LINE_RESISTANCE_PARAMETER")]
[AtCaptionLocalizationKey("AT_POWER_LINE_RESISTANCE_PARAMETER_CAPTION")]
public class PowerLineResistanceParameter : NumberEditorCommonParameter
{
	public PowerLineResistanceParameter()
		: base(typeof(double), 0L, 10000L)
	{
	}
}
