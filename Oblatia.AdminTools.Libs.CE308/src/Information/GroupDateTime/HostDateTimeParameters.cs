namespace Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupDateTime;

using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

/// <summary>
/// Date-time row tagged AT_DATE_TIME_HOST whose type string, CurrnetHost, keys the localized text
/// of its first cell.
/// </summary>
[AtLibraryKey("AT_DATE_TIME_HOST")]
public class HostDateTimeParameters : DateTimeParameter
{

	public HostDateTimeParameters(): base("CurrnetHost")
	{
	}
}
