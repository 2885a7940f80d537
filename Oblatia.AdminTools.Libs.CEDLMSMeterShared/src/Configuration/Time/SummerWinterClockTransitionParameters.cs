/*
 * Declares the summer and winter clock-transition parameters. They differ only in their library
 * key, their caption key, the caption key they pass to ClockTransitionParameter, and the device
 * state key they attach as HES_STATE_KEY metadata.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
    [AtLibraryKey("AT_TIME_TRANSITION_SUMMER")]
    [AtCaptionLocalizationKey("DATE_TIME_TRANSITION_Summer")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_TIME_SUMMER_TIME")]
    public class SummerClockTransitionParameter : ClockTransitionParameter
    {
        /// <summary>
        /// The string passed to the base matches the AtCaptionLocalizationKey value above, and the
        /// winter type follows the same pattern.
        /// </summary>
        public SummerClockTransitionParameter(ICEStringLocalizer localizer)
            : base(localizer, "DATE_TIME_TRANSITION_Summer")
        {
        }
    }

    [AtLibraryKey("AT_TIME_TRANSITION_WINTER")]
    [AtCaptionLocalizationKey("DATE_TIME_TRANSITION_Winter")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_TIME_WINTER_TIME")]
    public class WinterClockTransitionParameter : ClockTransitionParameter
    {
        public WinterClockTransitionParameter(ICEStringLocalizer localizer)
            : base(localizer, "DATE_TIME_TRANSITION_Winter")
        {
        }
    }

}
