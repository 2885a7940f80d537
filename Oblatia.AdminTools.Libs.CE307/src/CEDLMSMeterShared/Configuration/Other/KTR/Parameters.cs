/*
 * Declares two parameterless parameter types that reuse the shared transformation-ratio base and
 * differ only in their attribute keys and the isCurrentTransformationRatio flag.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Types;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.KTR;

/// <summary>
/// Current variant: passes true for the ratio flag.
/// </summary>
[AtLibraryKey("AT_DEVICE_KTT")]
[AtCaptionLocalizationKey("AT_DEVICE_KTT_CAPTION")]
public class CurrentTransformationRatioParameter() : TransformationRatioCommonParameter(isCurrentTransformationRatio: true, weCounting: false);
    
/// <summary>
/// Voltage variant: passes false for the ratio flag, and weCounting stays false here too.
/// </summary>
[AtLibraryKey("AT_DEVICE_KTN")]
[AtCaptionLocalizationKey("AT_DEVICE_KTN_CAPTION")]
public class VoltageTransformationRatioParameter() : TransformationRatioCommonParameter(isCurrentTransformationRatio: false, weCounting: false);
