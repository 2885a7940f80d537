/*
 * Declares the device point parameter as a DevicePointCommonParameter whose constructor passes the
 * localizer and false to the base. Its attributes add library and caption keys, plus HES_STATE_KEY
 * metadata naming ST_DEVICE_POINT_DATA.
 */
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using ExchangerCore = Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.DevicePoint
{
    [AtLibraryKey("AT_DEVICE_POINT")]
    [AtCaptionLocalizationKey("AT_DEVICE_POINT_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_POINT_DATA")]
    public class DevicePointParameter : DevicePointCommonParameter
    {
        public DevicePointParameter(ExchangerCore.ICEStringLocalizer localizer) : base(localizer, false)
        {

        }
    }
}
