namespace Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupDateTime;

using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

/// <summary>
/// Date-time row tagged AT_DATE_TIME_DEVICE that uses the type string Meter for its first cell's
/// localized text.
/// </summary>
[AtLibraryKey("AT_DATE_TIME_DEVICE")]
public class DeviceDateTimeParameters : DateTimeParameter
{
	public DeviceDateTimeParameters() : base("Meter")
	{
	}
}
