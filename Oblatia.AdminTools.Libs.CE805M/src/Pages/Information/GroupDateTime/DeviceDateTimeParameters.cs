/*
 * Date-time row typed and captioned "Device", registered under AT_DATE_TIME_DEVICE; it keeps the
 * base's five-cell layout unchanged.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Information.GroupDateTime
{
    [AtLibraryKey("AT_DATE_TIME_DEVICE")]
    [AtCaptionLocalizationKey("Device")]
    public class DeviceDateTimeParameters : DateTimeParameter
    {
        public DeviceDateTimeParameters(Hes.Exchanger.Core.ICEStringLocalizer localizer) : base(localizer, "Device")
        {
        }
    }
}
