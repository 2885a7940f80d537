using System.Text.Json;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PARS47;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;
using static Ce805m.Tests.Concentrator;

namespace Ce805m.Tests;

/// <summary>
/// The CE805M jobs through the device library, against the concentrator stand-in.
/// </summary>
public class JobTests
{
    [Fact]
    public async Task Login_then_information_and_the_device_version()
    {
        await using var uspd = Start();
        var device = await uspd.Open();

        Assert.Equal("CE805M", await device.ReadState("ST_DEVICE_TYPE"));
        Assert.Equal("805000123", await device.ReadState("ST_SERIAL_NUMBER"));
        Assert.Equal("4.17.2", await device.ReadState("ST_FIRMWARE"));
        Assert.Equal("2024-04-02", await device.ReadState("ST_APPLICATION_BUILD"));
        var time = (await device.ReadState("ST_DEVICE_TIME_LOCAL"))!;
        // The local time string carries the zone offset as " GMT+hh:mm ", or a bare " GMT " when
        // the offset is zero.
        Assert.Contains(Zone == TimeSpan.Zero ? " GMT " : $" GMT{(Zone < TimeSpan.Zero ? "-" : "+")}{Zone:hh\\:mm} ", time);
        Assert.Equal("Substation 7", await Invoke<Task<string>>(device, "ReadObjectId", CancellationToken.None));
        // The map is named by the major.minor part of firmware 4.17.2.
        Assert.Equal("4.17", await uspd.DetectMap());
    }

    [Fact]
    public async Task Meters_list_and_their_exchange_results()
    {
        await using var uspd = Start();
        var device = await uspd.Open();

        var count = int.Parse((await device.ReadState("ST_LAST_CONFIGURED_METER"))!);
        // The range runs through the read value inclusive, so index 3 is one past the three
        // configured meters. Its serial reads empty and it has no exchange result.
        var indexes = Enumerable.Range(0, count + 1).Select(x => (ushort)x).ToArray();
        var meters = await Items(Invoke<IAsyncEnumerable<GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>>>(device, "ReadGroupParametersSCIAsyncEnum", indexes, CancellationToken.None));
        var results = await Items(Invoke<IAsyncEnumerable<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>>(device, "DevicesExchangeResult", indexes, CancellationToken.None));

        Assert.Equal(3, count);
        Assert.Equal([0u, 1u, 2u, 3u], meters.Select(x => x.IndexDevice));
        // Serials are padded with '\0', so they are trimmed before comparing.
        Assert.Equal(["011234567", "011234568", "011234569", ""], meters.Select(x => x.Answer.Serial.TrimEnd('\0')));
        Assert.Equal(["4.1", "4.2", "1.0"], meters.Take(3).Select(x => x.Answer.VersionMjMn));
        // Index 3, which has no meter, gives no exchange result; only three come back.
        Assert.Equal([0u, 1u, 2u], results.Select(x => x.IndexDevice));
        Assert.Equal(["011234567", "011234568", "011234569"], results.Select(x => x.Answer.ManufactoryNumber));
    }

    [Fact]
    public async Task A_written_configuration_is_read_back()
    {
        await using var uspd = Start();
        var device = await uspd.Open();

        // Each write returns the value the device now holds.
        Assert.Equal((ushort)5001, await Invoke<Task<ushort>>(device, "WriteGprsServerPort", (ushort)5001, CancellationToken.None));
        Assert.Equal((ushort)120, await Invoke<Task<ushort>>(device, "WriteGsmGprsParametersSignalQualityRequestPeriod", (ushort)120, CancellationToken.None));
        var periods = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, int>>>((await device.ReadState("ST_PROF_TIME_PERIOD"))!)!;
        // Only the commercial profile count changes; every other entry is written back as read.
        periods["CommercialProfile"]["Count"] = 15;
        Assert.True(await device.WriteState("ST_PROF_TIME_PERIOD", JsonSerializer.Serialize(periods)));
        var meter = new CEAR_MWDI_PARS47_GR_CONTROL("011299999", MeterType.CE304, "2.45", "9", 1, 0,
            MeterStatus.Confirmed, 0, 0, 1, 1, 0);
        await Invoke<Task>(device, "WriteSCIParameters", new List<SingleGroupRequest<CEAR_MWDI_PARS47_GR_CONTROL>> { new(5, meter) }, CancellationToken.None);

        // A second session reads the values back, so they must have been stored on the device.
        var again = await uspd.Open();
        Assert.Equal((ushort)5001, await Invoke<Task<ushort>>(again, "ReadGprsServerPort", CancellationToken.None));
        Assert.Equal((ushort)120, await Invoke<Task<ushort>>(again, "ReadGsmGprsParametersSignalQualityRequestPeriod", CancellationToken.None));
        Assert.Contains("\"CommercialProfile\":{\"TimeUnit\":1,\"Count\":15}", await again.ReadState("ST_PROF_TIME_PERIOD"));
        // Writing index 5 moves the value to one past the highest written index.
        Assert.Equal("6", await again.ReadState("ST_LAST_CONFIGURED_METER"));
        var read = await Items(Invoke<IAsyncEnumerable<GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>>>(again, "ReadGroupParametersSCIAsyncEnum", new ushort[] { 5 }, CancellationToken.None));
        Assert.Equal(("011299999", "2.45"), (read.Single().Answer.Serial.TrimEnd('\0'), read.Single().Answer.VersionMjMn));
    }

    [Fact]
    public async Task The_access_journal_holds_the_logins()
    {
        await using var uspd = Start();
        var from = DateTime.UtcNow.AddMinutes(-1);
        // A failed login comes first, so the journal holds a failure before the success of Open.
        await Assert.ThrowsAsync<InnerUSPDErrorException>(async () => await (await uspd.Connect("admin", "wrong")).StartSession());
        var device = await uspd.Open();

        // Records are sorted by fix time, so the order of the checks does not depend on the order
        // of the read.
        var journal = (await device.ReadEvents("OLP_ACCESS", from, DateTime.UtcNow.AddMinutes(1))).Select(x => x.Value).OrderBy(x => x.FixDt).ToList();

        Assert.Equal([nameof(AccessResult.Failure), nameof(AccessResult.Success)], journal.Select(x => x.EventParameters!["Result"]));
        Assert.All(journal, x => Assert.Equal("OLP_ACCESS", x.EventTypeSymbol));
        // A range two days back holds none of these logins.
        Assert.Empty(await device.ReadEvents("OLP_ACCESS", from.AddDays(-2), from.AddDays(-1)));
    }

    [Fact]
    public async Task The_access_journal_names_the_interface_of_the_login()
    {
        await using var uspd = Start();
        var device = await uspd.Open();

        var record = (await device.ReadEvents("OLP_ACCESS", DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1))).Last().Value;

        Assert.Equal("TCP_port_5205", record.EventParameters!["PhysicalInterface"]);
    }

    [Fact]
    public async Task A_wrong_password_is_refused()
    {
        await using var uspd = Start();
        var device = await uspd.Connect("admin", "87654321");

        var refusal = await Assert.ThrowsAsync<InnerUSPDErrorException>(() => device.StartSession());

        // After a refused login, a login with the right password still succeeds.
        Assert.Equal(BscErr.ER_SESS_LOGIN, refusal.ErrorCode);
        Assert.True(await (await uspd.Connect("admin", "12345678")).StartSession());
    }
}
