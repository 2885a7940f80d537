/*
 * Declares three registered parameter types for big-loads hours, morning maximum hours and evening
 * maximum hours. They add nothing to TariffingHoursParameter except a library key and the name
 * string each passes to its constructor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Collections;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Tarification.TariffProgram
{
    [AtLibraryKey("AT_BIG_LOADS_HOURS")]
    public class BigLoadsHoursParameter : TariffingHoursParameter
    {
        /// <summary>
        /// The name string given to the base is all that separates this type from its two siblings,
        /// apart from its library key.
        /// </summary>
        public BigLoadsHoursParameter() : base("BigLoadsHours")
        { }
    }

    [AtLibraryKey("AT_MORNING_MAX_HOURS")]
    public class MorningMaxHoursParameter : TariffingHoursParameter
    {
        public MorningMaxHoursParameter() : base("MorningMaxHours")
        { }
    }

    [AtLibraryKey("AT_EVENING_MAX_HOURS")]
    public class EveningMaxHoursParameter : TariffingHoursParameter
    {
        public EveningMaxHoursParameter() : base("EveningMaxHours")
        { }
    }
}
