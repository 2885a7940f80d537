/*
 * Three tariff-hours parameters that take all their editing behaviour from TariffingHoursParameter
 * and differ only in their attribute keys and in the name passed to the base constructor. The
 * morning and evening names contain "MaxHours", so the base gives both the MAX_HOURS relation key;
 * the big-loads name does not. Only the big-loads class also carries the HES_STATE_KEY meta value.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffProgram.TariffHours
{
    [AtLibraryKey("AT_BIG_LOADS_HOURS")]
    [AtCaptionLocalizationKey("BIG_LOADS_HOURS_BigLoads")]
    [AtMeta<string>("HES_STATE_KEY", "ST_BIG_LOADS_HOURS")]
    public class BigLoadsHoursParameter : TariffingHoursParameter
    {
        public BigLoadsHoursParameter(ICEStringLocalizer localizer) :
            base(localizer, "BigLoadsHours")
        {
        }
    }

    [AtLibraryKey("AT_MORNING_MAX_HOURS")]
    [AtCaptionLocalizationKey("BIG_LOADS_HOURS_Morning")]
    public class MorningMaxHoursParameter: TariffingHoursParameter
    {
        public MorningMaxHoursParameter(ICEStringLocalizer localizer) :
            base(localizer, "MorningMaxHours")
        {
        }
    }

    [AtLibraryKey("AT_EVENING_MAX_HOURS")]
    [AtCaptionLocalizationKey("BIG_LOADS_HOURS_Evening")]
    public class EveningMaxHoursParameter : TariffingHoursParameter
    {
        public EveningMaxHoursParameter(ICEStringLocalizer localizer) :
            base(localizer, "EveningMaxHours")
        {
        }
    }
}
