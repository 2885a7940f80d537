using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

/// <summary>Current Limit Parameter .</summary>
[AtLibraryKey("AT_CURRENT_LIMIT")]
[AtCaptionLocalizationKey("AT_CURRENT_LIMIT_CAPTION")]
public class CurrentLimitParameter : NumberEditorCommonParameter
{
	/// <summary>
	/// Initializes a new instance of the CurrentLimitParameter class for configuring current limit thresholds with
	/// predefined OBIS tag mapping.
	/// </summary>
	public CurrentLimitParameter()
		: base(typeof(double), 0L, 4294967295L, new DataModel.Tag[1] { CommonMethods.GetTagObis("THR_NORMAL_CURRENT_VALUE") })
	{
	}
}
