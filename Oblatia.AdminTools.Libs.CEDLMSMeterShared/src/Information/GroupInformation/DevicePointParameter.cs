/*
 * Declares the device point parameter on DevicePointCommonParameter. It passes the localizer and
 * true to the base and attaches the ST_DEVICE_POINT_DATA state key as metadata.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;


namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation
{
    [AtLibraryKey("AT_DEVICE_POINT_READONLY")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_POINT_DATA")]
    [AtCaptionLocalizationKey("AT_DEVICE_POINT_CAPTION")]
    public class DevicePointParameter : DevicePointCommonParameter
    {
        public DevicePointParameter(ICEStringLocalizer localizer)
            : base(localizer, true)
        {
        }
    }
}
