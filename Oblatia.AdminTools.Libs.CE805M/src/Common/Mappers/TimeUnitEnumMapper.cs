/*
 * Extension methods convert both ways between the driver's TimeUnit and the local
 * TimeUnitsListEnum, with one case per unit, so applying one after the other gives back the
 * starting value. Any value without a case, such as an integer cast to either enum, throws
 * ArgumentOutOfRangeException.
 */
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;


namespace Oblatia.AdminTools.Libs.CE805M.Common.Mappers;

public static class TimeUnitEnumMapper
{
    /// <summary>
    /// Maps driver units to local ones, whose names are plural; for example TimeUnit.Minute becomes
    /// Minutes.
    /// </summary>
    public static TimeUnitsListEnum ToTimeUnitsList(this TimeUnit timeUnit)
    {
        switch (timeUnit)
        {
            case TimeUnit.Aperiodic: return TimeUnitsListEnum.Aperiodic;
            case TimeUnit.Second: return TimeUnitsListEnum.Seconds;
            case TimeUnit.Minute: return TimeUnitsListEnum.Minutes;
            case TimeUnit.Hour: return TimeUnitsListEnum.Hours;
            case TimeUnit.Day: return TimeUnitsListEnum.Days;
            case TimeUnit.Mounth: return TimeUnitsListEnum.Months;
            case TimeUnit.Year: return TimeUnitsListEnum.Years;
        }
        
        // Reached only when no case matched, since every case returns.
        throw new ArgumentOutOfRangeException(nameof(timeUnit));
    }

    /// <summary>
    /// Inverse of ToTimeUnitsList; for example Hours gives TimeUnit.Hour.
    /// </summary>
    public static TimeUnit ToTimeUnitsEnum(this TimeUnitsListEnum timeUnitsListEnum)
    {
        switch (timeUnitsListEnum)
        {
             case TimeUnitsListEnum.Aperiodic: return TimeUnit.Aperiodic;
             case TimeUnitsListEnum.Seconds: return TimeUnit.Second;
             case TimeUnitsListEnum.Minutes: return TimeUnit.Minute;
             case TimeUnitsListEnum.Hours: return TimeUnit.Hour;
             case TimeUnitsListEnum.Days: return TimeUnit.Day;
             case TimeUnitsListEnum.Months: return TimeUnit.Mounth;
             case TimeUnitsListEnum.Years: return TimeUnit.Year;
        }
                
        throw new ArgumentOutOfRangeException(nameof(timeUnitsListEnum));
    }
}
