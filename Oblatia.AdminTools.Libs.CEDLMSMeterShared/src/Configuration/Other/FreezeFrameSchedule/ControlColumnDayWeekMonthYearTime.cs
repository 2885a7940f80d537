namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.FreezeFrameSchedule;

/// <summary>
/// Value positions of the freeze frame schedule row (FreezeFrameScheduleParameter); an "every ..."
/// column sits right after the field it locks. CEDlmsMeterCommon's enum of the same name is an older
/// layout.
/// </summary>
public enum ControlColumnDayWeekMonthYearTime
{
    Day = 0,
    DayOfWeek = 0,
    DayValue = 1,
    DayOfMonth = 1,
    Month = 2,
    EndOfBillingPeriod = 3,
    EveryMonth = 3,
    Year = 4,
    Active = 5,
    EveryYear = 5,
    Time = 6,
}
