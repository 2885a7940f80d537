using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

/// <summary>
/// Each property returns a new instance on every access, so strategies are never shared between
/// callers.
/// </summary>
public static class ReadingStrategies
{
    public static ReadingStrategy WithTariff => new WithTariffsStrategy();
    public static ReadingStrategy WithoutTariffs => new WithoutTariffsStrategy();
    public static ReadingStrategy Profile => new ProfileStrategy();
    public static ReadingStrategy Parameters => new ParametersStrategy();
    public static ReadingStrategy PhysTypeTagsCombination => new PhysTypeTagsCombinationStrategy();

    /// <summary>
    /// Reads tariff values over a range widened by one day, then moves every stored timestamp back
    /// one day.
    /// </summary>
    public static ReadingStrategy EndOfDay_ShiftDayToPreviousAfterReading =>
        Decorated_EndOfDayShift(WithTariff);

    public static ReadingStrategy EndOfMonth_ShiftMonthToPreviousAfterReading =>
        Decorated_EndOfMonthShift(WithTariff);

    /// <summary>
    /// Widens From and To by one month each before the wrapped read; afterwards restores them and
    /// moves every stored FixDt back one month. A null bound stays null.
    /// </summary>
    public static ReadingStrategy Decorated_EndOfMonthShift(ReadingStrategy original)
    {
        return new DecoratorStrategy(original,
            //Передача с предварительным смещением значений на месяц любой вин назад для предоставления корректного диапазона для чтения
            async Task (MeasurementPageData data, IDeviceSession _, CancellationToken _) =>
            {
                data.From = data.From?.AddMonths(-1);
                data.To = data.To?.AddMonths(1);
            },
            //После чтения возврщание значений в исходные, как будто мы ничего и не делали
            async Task (MeasurementPageData data, IDeviceSession _, CancellationToken _) =>
            {
                // AddMonths clamps to month end, so 31 March minus one month is 28 or 29 February
                // and plus one gives 28 or 29 March, not the original date.
                data.From = data.From?.AddMonths(1);
                data.To = data.To?.AddMonths(-1);
                foreach (var hrdEntry in data.Store)
                {
                    // Timestamps read by the wrapped strategy are shifted here, so FixDt is one
                    // month earlier than the device reported.
                    hrdEntry.FixDt = hrdEntry.FixDt?.AddMonths(-1);
                }
            });
    }

    /// <summary>
    /// Same shape as the month shift, by one day; day arithmetic undoes itself exactly.
    /// </summary>
    public static ReadingStrategy Decorated_EndOfDayShift(ReadingStrategy original)
    {
        return new DecoratorStrategy(original,
            //Передача с предварительным смещением значений на день любой вин назад для предоставления корректного диапазона для чтения
            async Task (MeasurementPageData data, IDeviceSession _, CancellationToken _) =>
            {
                data.From = data.From?.AddDays(-1);
                data.To = data.To?.AddDays(1);
            },
            //После чтения возврщание значений в исходные, как будто мы ничего и не делали
            async Task (MeasurementPageData data, IDeviceSession _, CancellationToken _) =>
            {
                data.From = data.From?.AddDays(1);
                data.To = data.To?.AddDays(-1);
                foreach (var hrdEntry in data.Store)
                {
                    hrdEntry.FixDt = hrdEntry.FixDt?.AddDays(-1);
                }
            });
    }

    /// <summary>
    ///     Особенность, инструмента - читает вчерашние показания инструментом, сегодняшние прибор возвращает без изменений
    ///     В случае, если дата конца диапазона очерднь раз относится к сегодняшней дате, то показания вычитываются единожды с
    ///     коррекцией в на календарный день в ту или иную сторону в зависимости от таймзоны сервера и прибора
    ///     если попадет день за сегодня то будут вычитаны сегодняшние показания
    /// </summary>
    public static ReadingStrategy Decorated_CE805M_EndOfDayShift(ReadingStrategy original)
    {
        // Captured by both handlers and by every call to the returned instance, so overlapping
        // exchanges on one instance share this flag.
        var isToAdjustedToToday = false;
        return new DecoratorStrategy(original,
            //Передача с предварительным смещением значений на день любой вин назад для предоставления корректного диапазона для чтения
            async Task (MeasurementPageData data, IDeviceSession _, CancellationToken _) =>
            {
                data.From = data.From?.AddDays(-1);
                // Only the base offset of the server zone is checked; daylight saving is ignored
                // and the device zone is not consulted.
                var doNeedAdjustment = TimeZoneInfo.Local.BaseUtcOffset > TimeSpan.Zero;

                var baseDate = data.To?.Date;
                //если попадет день за сегодня то будут вычитаны сегодняшние показания
                if (baseDate >= DateTime.Today)
                {
                    // Example: today 10 June, positive offset, To becomes 11 June 00:00 and loses
                    // its time of day; the after step takes off one day, giving 10 June.
                    data.To = DateTime.Today.AddDays(doNeedAdjustment ? 1 : 0);
                    isToAdjustedToToday = true;
                }
                else
                {
                    // Example: To 5 June, positive offset, reads up to 7 June; the after step
                    // takes off two days, giving 5 June.
                    data.To = data.To?.AddDays(doNeedAdjustment ? 2 : 1);
                    isToAdjustedToToday = false;
                }
            },
            //После чтения возврщание значений в исходные, как будто мы ничего и не делали
            async Task (MeasurementPageData data, IDeviceSession _, CancellationToken _) =>
            {
                data.From = data.From?.AddDays(1);
                // These amounts match the shift before, taking the server zone offset into account.
                data.To = data.To?.AddDays((isToAdjustedToToday ? -1 : -2) + (TimeZoneInfo.Local.BaseUtcOffset > TimeSpan.Zero ? 0 : 1));
                foreach (var hrdEntry in data.Store)
                {
                    hrdEntry.FixDt = hrdEntry.FixDt?.AddDays(-1);
                }
            });
    }
}
