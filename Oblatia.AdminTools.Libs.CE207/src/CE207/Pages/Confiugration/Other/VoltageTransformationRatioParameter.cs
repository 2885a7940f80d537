using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Other;

/// <summary>
/// Коэффициент трансформации напряжения
/// </summary>
[AtLibraryKey("AT_DEVICE_KTN")]
[AtCaptionLocalizationKey("AT_DEVICE_KTN_CAPTION")]
public class VoltageTransformationRatioParameter : TransformationRatioParameter
{
}
