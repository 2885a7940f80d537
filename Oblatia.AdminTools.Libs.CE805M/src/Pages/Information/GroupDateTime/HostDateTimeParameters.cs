/*
 * Date-time row typed and captioned "CurrentHost", registered under AT_DATE_TIME_HOST; it keeps
 * the base's five-cell layout unchanged.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Information.GroupDateTime
{
    [AtLibraryKey("AT_DATE_TIME_HOST")]
    [AtCaptionLocalizationKey("CurrentHost")]
    public class HostDateTimeParameters : DateTimeParameter
    {
        public HostDateTimeParameters(Hes.Exchanger.Core.ICEStringLocalizer localizer) : base(localizer, "CurrentHost")
        {
        }
    }
}
