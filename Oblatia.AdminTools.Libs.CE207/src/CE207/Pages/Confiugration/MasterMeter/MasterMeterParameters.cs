using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.MasterMeter;

/// <summary>
/// Параметры страницы "ВС"
/// </summary>
[AtLibraryKey("AT_MASTER_METER")]
public class MasterMeterParameters : MasterMeterParameter
{
}
