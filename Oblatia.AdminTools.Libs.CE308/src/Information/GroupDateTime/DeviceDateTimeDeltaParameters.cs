namespace Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupDateTime;

using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

/// <summary>
/// Date-time row tagged AT_DATE_TIME_DELTA whose type string, TimeDelta, becomes its first cell's
/// localized text.
/// </summary>
[AtLibraryKey("AT_DATE_TIME_DELTA")]
public class DeviceDateTimeDeltaParameters : DateTimeParameter
{
	public DeviceDateTimeDeltaParameters() : base("TimeDelta")
	{
	}
}
