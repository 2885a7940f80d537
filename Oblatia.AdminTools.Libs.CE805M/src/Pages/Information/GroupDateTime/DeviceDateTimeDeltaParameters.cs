/*
 * Date-time row typed and captioned "TimeDelta", registered under AT_DATE_TIME_DELTA; it keeps the
 * base's five-cell layout unchanged.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Information.GroupDateTime
{
    [AtLibraryKey("AT_DATE_TIME_DELTA")]
    [AtCaptionLocalizationKey("TimeDelta")]
    public class DeviceDateTimeDeltaParameters : DateTimeParameter
    {
        public DeviceDateTimeDeltaParameters(Hes.Exchanger.Core.ICEStringLocalizer localizer) : base(localizer, "TimeDelta")
        {
        }
    }

}
