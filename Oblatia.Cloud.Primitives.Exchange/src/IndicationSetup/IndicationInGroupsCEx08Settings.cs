/*
 * Holds three fixed lists of indication groups, one for each of the auto, button and battery modes
 * named by the fields. Each list is a public static array created when the class is first used.
 * Every reader gets the same instance, and nothing in the class copies or guards it. The auto and
 * button lists hold the same 32 groups in the same order, while the battery list keeps 3 of them.
 */
#pragma warning disable CA1819
namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;


/// <summary>
/// Настройки индикации в разделах(ы)
/// </summary>
public static class IndicationInGroupsCEx08Settings
{
    /// <summary>
    /// The first 31 entries have trailing codes that run 0x01 through 0x1F without gaps, and 0x23
    /// comes 32nd, so codes 0x20 to 0x22 have no entry. The hex notes are comments only: the array
    /// stores enum members, and the values those members carry are set by the enum, not by this
    /// list. The field is neither readonly nor copied, so assigning a new array or changing an
    /// element affects every later reader.
    /// </summary>
    public static IndicationInGroupsCEx08[] IndicationInGroupInAutoModeParameters = new IndicationInGroupsCEx08[]{
        IndicationInGroupsCEx08.CurrentMeasurings,               //0x01
        IndicationInGroupsCEx08.EnergyEndDay,                    //0x02
        IndicationInGroupsCEx08.EnergyPerDay,                    //0x03
        IndicationInGroupsCEx08.EnergyEndMonth,                  //0x04
        IndicationInGroupsCEx08.EnergyPerMonth,                  //0x05
        IndicationInGroupsCEx08.EnergyEndYear,                   //0x06
        IndicationInGroupsCEx08.EnergyPerYear,                   //0x07
        IndicationInGroupsCEx08.EnergyFixByEvents,               //0x08
        IndicationInGroupsCEx08.EnergyMonthMaxByZones,           //0x09
        IndicationInGroupsCEx08.RtcMeasurings,                   //0x0A
        IndicationInGroupsCEx08.RtcConfiguration,                //0x0B
        IndicationInGroupsCEx08.VoltageByPhases,                 //0x0C
        IndicationInGroupsCEx08.LineVolatge,                     //0x0D
        IndicationInGroupsCEx08.CurrentByPhases,                 //0x0E
        IndicationInGroupsCEx08.ActivePower,                     //0x0F
        IndicationInGroupsCEx08.ReactivePower,                   //0x10
        IndicationInGroupsCEx08.FullPower,                       //0x11
        IndicationInGroupsCEx08.ActivePowerFactor,               //0x12
        IndicationInGroupsCEx08.CurrentVoltageAngle,             //0x13
        IndicationInGroupsCEx08.PowerGridFrequency,              //0x14
        IndicationInGroupsCEx08.RelayStatus,                     //0x15
        IndicationInGroupsCEx08.ElectronicSeals,                 //0x16
        IndicationInGroupsCEx08.InterfaceSettings,               //0x17
        IndicationInGroupsCEx08.ExternalTransformerCoefficient,  //0x18
        IndicationInGroupsCEx08.TariffingSatusAndConfiguration,  //0x19
        IndicationInGroupsCEx08.CurrentDayTariffSchedule,        //0x1A
        IndicationInGroupsCEx08.DailyTariffSchedule,             //0x1B
        IndicationInGroupsCEx08.SeasonalTariffSchedule,          //0x1C
        IndicationInGroupsCEx08.SpecialCyclicalDates,            //0x1D
        IndicationInGroupsCEx08.PowerForecast,                   //0x1E
        IndicationInGroupsCEx08.PowerGridControlBoundaries,      //0x1F
        IndicationInGroupsCEx08.IntegratedSoftwareDescriptionSystem, //0x23
    };

    /// <summary>
    /// Holds the same 32 members in the same order as the auto-mode list, but in a separate array
    /// instance. Editing one list leaves the other unchanged, and a reference comparison between
    /// them is false. Nothing ties the two together, so a group added to or removed from one is not
    /// mirrored in the other.
    /// </summary>
    public static IndicationInGroupsCEx08[] IndicationInGroupInButtonModeParameters = new IndicationInGroupsCEx08[]{
        IndicationInGroupsCEx08.CurrentMeasurings,               //0x01
        IndicationInGroupsCEx08.EnergyEndDay,                    //0x02
        IndicationInGroupsCEx08.EnergyPerDay,                    //0x03
        IndicationInGroupsCEx08.EnergyEndMonth,                  //0x04
        IndicationInGroupsCEx08.EnergyPerMonth,                  //0x05
        IndicationInGroupsCEx08.EnergyEndYear,                   //0x06
        IndicationInGroupsCEx08.EnergyPerYear,                   //0x07
        IndicationInGroupsCEx08.EnergyFixByEvents,               //0x08
        IndicationInGroupsCEx08.EnergyMonthMaxByZones,           //0x09
        IndicationInGroupsCEx08.RtcMeasurings,                   //0x0A
        IndicationInGroupsCEx08.RtcConfiguration,                //0x0B
        IndicationInGroupsCEx08.VoltageByPhases,                 //0x0C
        IndicationInGroupsCEx08.LineVolatge,                     //0x0D
        IndicationInGroupsCEx08.CurrentByPhases,                 //0x0E
        IndicationInGroupsCEx08.ActivePower,                     //0x0F
        IndicationInGroupsCEx08.ReactivePower,                   //0x10
        IndicationInGroupsCEx08.FullPower,                       //0x11
        IndicationInGroupsCEx08.ActivePowerFactor,               //0x12
        IndicationInGroupsCEx08.CurrentVoltageAngle,             //0x13
        IndicationInGroupsCEx08.PowerGridFrequency,              //0x14
        IndicationInGroupsCEx08.RelayStatus,                     //0x15
        IndicationInGroupsCEx08.ElectronicSeals,                 //0x16
        IndicationInGroupsCEx08.InterfaceSettings,               //0x17
        IndicationInGroupsCEx08.ExternalTransformerCoefficient,  //0x18
        IndicationInGroupsCEx08.TariffingSatusAndConfiguration,  //0x19
        IndicationInGroupsCEx08.CurrentDayTariffSchedule,        //0x1A
        IndicationInGroupsCEx08.DailyTariffSchedule,             //0x1B
        IndicationInGroupsCEx08.SeasonalTariffSchedule,          //0x1C
        IndicationInGroupsCEx08.SpecialCyclicalDates,            //0x1D
        IndicationInGroupsCEx08.PowerForecast,                   //0x1E
        IndicationInGroupsCEx08.PowerGridControlBoundaries,      //0x1F
        IndicationInGroupsCEx08.IntegratedSoftwareDescriptionSystem,//0x23
    };

    /// <summary>
    /// Holds only 3 groups: the first entry of the other lists, the one coded 0x0A, and the last,
    /// coded 0x23. Each appears in both other lists and in the same relative order. Like the
    /// others, this is a mutable shared array, so a caller that needs a private copy must clone it
    /// before changing it.
    /// </summary>
    public static IndicationInGroupsCEx08[] IndicationInGroupInBatteryModeParameters = new IndicationInGroupsCEx08[]{
        IndicationInGroupsCEx08.CurrentMeasurings,       //0x01
        IndicationInGroupsCEx08.RtcMeasurings,          //0x0A
        IndicationInGroupsCEx08.IntegratedSoftwareDescriptionSystem,//0x23
    };
}
