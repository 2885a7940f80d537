/*
 * Builds the timestamps at which readings are expected for a data type and time range.
 * GetFixationTimes picks the rule by data type and throws ArgumentException for any other type;
 * month and day ends are the next boundary shifted back by offset, while stepped times are aligned
 * in the offset's local time and returned as UTC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.UspdProtocol.UspdLayer.Helper;

public static class ReadingTime
{
    public static List<DateTime> GetFixationTimes(DataType dataType, DateTime start, DateTime end,
            TimeSpan offset, PeriodType period, int periodValue)
    {
        return dataType switch
        {
            DataType.CumulativeEndOfMonth => 
                GetDateEndMonth(start, end, offset),
            DataType.CumulativeEndOfDay => 
                GetDateEndDay(start, end, offset),
            DataType.CurrentValues =>
                [UspdTypeConverter.USPD_BEGIN_DATE],
            DataType.CommercialProfile or DataType.NetworkParameters =>
                GetDatesByStep(start, end, offset, period, periodValue),
            _ => throw new ArgumentException($"{LocalizationHelper.Get("Error_InvalidData")} {dataType}"),
        };
    }

    private static List<DateTime> GetDateEndMonth(DateTime start, DateTime end, TimeSpan offset)
    {
        // Months are counted as Year*12+Month so the range is inclusive: a start in January and an
        // end in March of the same year give count 3.
        int startDateMonth = start.Year * 12 + start.Month;
        int endDateMonth = end.Year * 12 + end.Month;

        int count = endDateMonth - startDateMonth + 1;
        return Enumerable.Range(0, count)
            .Select(i =>
            {
                var date = start.AddMonths(i);
                // Each entry is the first day of the following month minus offset; with an offset
                // of 3 hours, January yields January 31 at 21:00.
                var firstOfMonth = new DateTime(date.Year, date.Month, 1).AddMonths(1);
                return firstOfMonth.Add(-offset);
            })
            .ToList();
    }

    private static List<DateTime> GetDateEndDay(DateTime start, DateTime end, TimeSpan offset)
    {
        var totalDays = (end.Date - start.Date).Days + 1;

        return Enumerable.Range(0, totalDays)
            .Select(i =>
            {
                var date = start.AddDays(i);
                var day = new DateTime(date.Year, date.Month, date.Day).AddDays(1);
                return day.Add(-offset);
            })
            .ToList();
    }

    private static List<DateTime> GetDatesByStep(DateTime start, DateTime end, TimeSpan offset,
        PeriodType period, int periodValue)
    {
        var step = period switch
        {
            PeriodType.Seconds => periodValue,
            PeriodType.Minutes => periodValue * 60,
            _ => throw new ArgumentException($"{LocalizationHelper.Get("Error_InvalidData")} {period}")
        };

        var localStart = new DateTimeOffset(start).ToOffset(offset);

        var startWithoutSeconds = localStart.AddSeconds(-start.Second);
        var elapsedSeconds = (int)(startWithoutSeconds - startWithoutSeconds.Date).TotalSeconds;
        // Rounds up to the next multiple of step since local midnight: with step 1800, local
        // 10:17:45 becomes 10:17:00, elapsed 37020, mod 1020, plus 780 gives 10:30.
        var mod = elapsedSeconds % step;
        var addSeconds = (step - mod) % step;
        var localRoundedStart = startWithoutSeconds.AddSeconds(addSeconds);
        
        var roundedStart = localRoundedStart.UtcDateTime;

        // Points run from the rounded start while they do not pass end: from 07:30 to 09:00 with
        // step 1800, 5400/1800+1 gives 4 times.
        var count = (int)((end - roundedStart).TotalSeconds / step) + 1;

        return Enumerable.Range(0, count)
            .Select(i => roundedStart.AddSeconds(i * step))
            .ToList();
    }
}
