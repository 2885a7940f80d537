using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Other;

/// <summary>
/// Коэффициент трансформации тока
/// </summary>
[AtLibraryKey("AT_DEVICE_KTT")]
[AtCaptionLocalizationKey("AT_DEVICE_KTT_CAPTION")]
public class CurrentTransformationRatioParameter : TransformationRatioParameter
{
}
