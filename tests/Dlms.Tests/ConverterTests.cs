using System.Text;
using System.Text.Json;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects.Enums;
using Oblatia.Cloud.Primitives.Exchange.BillingPeriod;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters;

namespace Dlms.Tests;

/// <summary>
/// The value conversions between what the meter holds and what the pages show and write.
/// </summary>
public class ConverterTests
{
    [Fact]
    public void ClockTimeZone_ShownAndWrittenWithTheSignTurned()
    {
        IDlmsStateConverterReaderWriter clock = new ClockConverter();

        // The time zone (attribute 3) is kept with the opposite sign: -180 on the meter shows as
        // "180", and writing "180" gives -180.
        Assert.Equal("180", clock.Parse((short)-180, 3, DataType.Int16));
        Assert.Equal((short)-180, ((IDlmsStateConverterWriter)clock).Parse("180", 3, DataType.Int16));
        // Text that is not a number gives null rather than an exception.
        Assert.Null(((IDlmsStateConverterWriter)clock).Parse("three", 3, DataType.Int16));
    }

    [Fact]
    public void DataOctetString_ReadAsTextWithoutPadding()
    {
        // Trailing NUL bytes pad the octet string, and the text stops before them.
        var value = new GXByteBuffer(Encoding.ASCII.GetBytes("308000001\0\0"));

        Assert.Equal("308000001", new DataConverter().Parse(value, 2, DataType.OctetString));
    }

    [Fact]
    public void PushWindow_WrittenAsRecurringDates()
    {
        IDlmsStateConverterWriter push = new PushSetupConverter();
        var window = new MessageTransmissionDateTimeDTO(
            new MessageTransmissionDateTime(0, BillingMonthOfYear.NotSpecified, BillingDayOfMonth.LastDay, new TimeOnly(23, 0)),
            new MessageTransmissionDateTime(2025, (BillingMonthOfYear)3, (BillingDayOfMonth)15, new TimeOnly(1, 30)));

        var pair = Assert.Single((List<KeyValuePair<GXDateTime, GXDateTime>>)push.Parse(JsonSerializer.Serialize(window), 4, DataType.Array));

        // A start with year 0 and an unspecified month becomes a recurring date: year and month
        // are skipped, and the day is marked LastDay.
        Assert.Equal(DateTimeExtraInfo.LastDay, pair.Key.Extra);
        Assert.True(pair.Key.Skip.HasFlag(DateTimeSkips.Year) && pair.Key.Skip.HasFlag(DateTimeSkips.Month));
        // A fully given end keeps its exact date and time.
        Assert.Equal(new DateTime(2025, 3, 15, 1, 30, 0), pair.Value.Value.DateTime);
        Assert.Equal(ServiceType.Udp, push.Parse("UDP", 3, DataType.Enum));
    }
}
