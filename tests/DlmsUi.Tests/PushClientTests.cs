using Oblatia.AdminTools.DataModel;

namespace DlmsUi.Tests;

/// <summary>
/// The client of push setup 1 (0.0.25.9.0.255 attribute 9) on the initiative messages page 1, SPODES v4, against the
/// DLMS meter stand-in of the type: the page lists the clients in the order of ConnectionTypes (public client 0x10,
/// reader 0x20, configurator 0x30, initiative 0x40).
/// </summary>
public class PushClientTests
{
    [Theory, InlineData("CE210"), InlineData("CE401")]
    public async Task The_client_stays_the_meters_after_another_field_is_written_and_a_chosen_client_reads_back(string device)
    {
        var (host, meter, stand) = await VersionHost.OpenDlms(device);
        await using var _ = host;
        var page = meter.Node("AT_LIB_NODE_INITIATIVE_MESSAGES_1");
        var client = meter.Parameter(page, "AT_PUSH_1_CLIENT_NAME");
        await meter.Exchange(page, DeviceActionType.Read);

        meter.Parameter(page, "AT_PUSH_1_TRANSMISSION_REPETITIONS_NUMBER").Values[0].Value = 5;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write)).ResultCode);
        Assert.Equal((sbyte)0x40, stand.Meter.Objects.Find("0.0.25.9.0.255").Get(9));

        client.Values[0].Value = 2;
        await meter.Exchange(page, DeviceActionType.Write, client);
        client.Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, client);

        Assert.Equal(2, client.Values[0].Value);
        Assert.Equal((sbyte)0x30, stand.Meter.Objects.Find("0.0.25.9.0.255").Get(9));
    }
}
