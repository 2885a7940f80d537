/*
 * Defines a device point parameter whose behaviour comes entirely from DevicePointCommonParameter,
 * which receives the localizer and false.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.PrimitiveNode.Converter;
using Oblatia.Cloud.Primitives.PrimitiveNode.RestrictionAttrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.DevicePoint;

/// <summary>
/// Apart from these two keys, the class adds nothing beyond that false base-constructor argument.
/// </summary>
[AtLibraryKey("AT_DEVICE_POINT")]
[AtCaptionLocalizationKey("AT_DEVICE_POINT_CAPTION")]
public class DevicePointParameter(ICEStringLocalizer localizer) : DevicePointCommonParameter(localizer, false)
{
}
