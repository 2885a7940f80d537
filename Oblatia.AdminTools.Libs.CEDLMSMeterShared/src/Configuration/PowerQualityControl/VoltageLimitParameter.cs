using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

/// <summary>Voltage Limit Parameter .</summary>
[AtLibraryKey("AT_VOLTAGE_LIMIT")]
[AtCaptionLocalizationKey("AT_VOLTAGE_LIMIT_CAPTION")]
public class VoltageLimitParameter : NumberEditorCommonParameter
{
	/// <summary>
	/// Initializes a new instance of the VoltageLimitParameter class for configuring a voltage limit parameter with
	/// predefined OBIS tag mapping.
	/// </summary>
	public VoltageLimitParameter()
		: base(typeof(double), 0L, 4294967295L, new DataModel.Tag[1] { CommonMethods.GetTagObis("THR_NORAML_VOLTAGE_VALUE") })
	{
	}
}
