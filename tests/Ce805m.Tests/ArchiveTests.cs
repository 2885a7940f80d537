using System.Globalization;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using static Ce805m.Tests.Concentrator;

namespace Ce805m.Tests;

/// <summary>
/// The data pages' reads (their descriptors: data type, phys type, period, meter and tariff tags)
/// through the CE805M device, from the archives of the concentrator stand-in (its zone the host's).
/// </summary>
public class ArchiveTests
{
    [Fact]
    public async Task Current_values_of_the_chosen_meters_and_tariffs()
    {
        await using var uspd = Start();
        var device = await uspd.Open();
        var before = DateTimeOffset.UtcNow.AddSeconds(-1);

        var read = await device.ReadMeasurements(
            from meter in new[] { "0", "2" } from tariff in new[] { "T0", "T1" }
            select new MeasurementDescriptor("DT_CURRENT", "PHT_WAI", new Dictionary<string, string> { ["TAG_CAT_MDI"] = meter, ["TAG_CAT_TARIFF"] = tariff }, PeriodType.Instant),
            DateTime.UtcNow, DateTime.UtcNow);

        var values = read.Select(x => Assert.Single(x.Value)).ToArray();
        Assert.All(values, x => Assert.InRange(x.Timestamp, before, DateTimeOffset.UtcNow));
        Assert.All(values, x => Assert.Equal(MeasurementStatus.VS_DATAOK_TIMEOK, x.Value.Status));
        // Meter 0 sum, T1; meter 2 sum, T1: T1 a quarter of the sum, meter 2 counting three times as fast.
        Assert.Equal([1, 0.25, 3, 0.75], values.Select(x => Math.Round(x.Value.Value / values[0].Value.Value, 3)));
    }

    [Theory]
    // An end of day or month: the unit's days or months after its date of From up to its date of To, each stamped at the
    // midnight after it. Times without Z are the unit's; its counts (perHour kWh an hour) are given as of a unit at GMT.
    [InlineData("DT_INTEGRAL", PeriodType.Days, 1, "PHT_WAI", "1", "T1", "2024-03-01T00:00", "2024-03-04T00:00",
        new[] { "2024-03-03T00:00", "2024-03-04T00:00", "2024-03-05T00:00" }, new[] { 10154.4, 10155.6, 10156.8 }, 0.05)]
    [InlineData("DT_INTEGRAL", PeriodType.Month, 1, "PHT_WRI", "2", "T0", "2023-12-01T00:00", "2024-02-01T00:00",
        new[] { "2024-02-01T00:00", "2024-03-01T00:00" }, new[] { 182109.6, 182736.0 }, 0.9)]
    [InlineData("DT_PARAMETERS", PeriodType.Minutes, 10, "PHT_U_PHASE_A", "0", null, "2024-03-01T23:30Z", "2024-03-02T00:00Z",
        new[] { "2024-03-01T23:30Z", "2024-03-01T23:40Z", "2024-03-01T23:50Z", "2024-03-02T00:00Z" }, new[] { 239.2, 241.5, 243.8, 232.3 }, 0d)]
    [InlineData("DT_INTERVAL", PeriodType.Minutes, 30, "PHT_WAI", "0", null, "2024-03-01T23:00Z", "2024-03-02T00:00Z",
        new[] { "2024-03-01T23:00Z", "2024-03-01T23:30Z", "2024-03-02T00:00Z" }, new[] { 0.05, 0.05, 0.05 }, 0d)]
    public async Task Archive_records_at_their_times(string dataType, PeriodType period, int periodValue, string physType, string meter,
        string? tariff, string from, string to, string[] times, double[] values, double perHour)
    {
        await using var uspd = Start();
        var device = await uspd.Open();
        var tags = new Dictionary<string, string> { ["TAG_CAT_MDI"] = meter };
        if (tariff != null)
            tags["TAG_CAT_TARIFF"] = tariff;

        var read = await device.ReadMeasurements([new MeasurementDescriptor(dataType, physType, tags, period, (uint)periodValue)],
            Utc(from), Utc(to));

        var records = Assert.Single(read).Value.OrderBy(x => x.Timestamp).ToArray();
        Assert.Equal(times.Select(x => new DateTimeOffset(Utc(x))), records.Select(x => x.Timestamp));
        Assert.Equal(values.Select(x => Math.Round(x - perHour * Zone.TotalHours, 3)), records.Select(x => Math.Round(x.Value.Value, 3)));
    }

    private static DateTime Utc(string time) => DateTime.Parse(time, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal)
        - (time.EndsWith('Z') ? TimeSpan.Zero : Zone);
}
