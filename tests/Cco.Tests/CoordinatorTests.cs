using System.Text.Json;

namespace Cco.Tests;

/// <summary>
/// The CE841 jobs through the device library, against the coordinator stand-in.
/// </summary>
public class CoordinatorTests
{
    [Fact]
    public async Task Information_reads_version_route_status_and_mode_info()
    {
        await using var cco = await Coordinator.OpenAsync();

        Assert.Equal("ES-CE 15.03.24 01.02", await cco.Read("ST_GET_VERSION_INFORMATION"));
        Assert.Equal("EndOfNetworkAccess\n4\nIdle", await cco.Read("ST_GET_ROUTE_RUNNING_STATUS"));
        var modeInfo = (await cco.Read("ST_GET_MASTER_NODE_MODE_INFO"))!.Split('\n');
        // Only the first eight fields are compared, and the link speed is checked at index 11; the
        // fields between them are not asserted.
        Assert.Equal(["60", "120", "512", "256", "10", "202400000001", "64", "4"], modeInfo[..8]);
        Assert.Equal("100 Kbit/s", modeInfo[11]);
        // The map is detected with every argument null, so the result here must not depend on
        // them.
        Assert.Equal("NPLC_G3_EastSoft", await cco.Device.TryDetectMap(null!, null!, null!));
    }

    [Fact]
    public async Task Configuration_reads_every_value()
    {
        await using var cco = await Coordinator.OpenAsync();

        string?[] values = [
            await cco.Read("ST_GET_MASTER_NODE_ADDRESS"), await cco.Read("ST_GET_NET_PAN_ID"),
            await cco.Read("ST_GET_WHITELIST_FEATURE_G3"), await cco.Read("ST_GET_WHITELIST_FEATURE_HPLC"),
            await cco.Read("ST_GET_WHITELIST_SWITCH"), await cco.Read("ST_GET_RETRY_FLAG"),
            await cco.Read("ST_GET_MEDIA_MODE"), await cco.Read("ST_GET_NET_CHANNEL"),
            await cco.Read("ST_GET_RF_CHANNEL_FREQUENCY"), await cco.Read("ST_GET_PLC_BAND"), await cco.Read("ST_GET_HPLC_BAND"),
            await cco.Read("ST_GET_MAX_NODE_MONITORING_TIMEOUT"), await cco.Read("ST_GET_TIMEOUT_TO_RE_REGISTER")];

        // Flags read back as "True" or "False", the frequency uses a comma as decimal separator,
        // and the re-register timeout comes back as three lines.
        Assert.Equal(["202400000001", "4660", "True", "False", "True", "True", "0", "1", "868,7", "CEN-A", "2", "60", "12\n60\n30"], values);
    }

    [Fact]
    public async Task A_written_configuration_value_is_read_back()
    {
        await using var cco = await Coordinator.OpenAsync();

        Assert.True(await cco.Write("ST_SET_NET_PAN_ID", "4661"));
        // The read reports a different number from the one written, so the check below expects
        // 869,0 and not 59.
        Assert.True(await cco.Write("ST_SET_RF_CHANNEL_FREQUENCY", "59"));
        Assert.True(await cco.Write("ST_SET_PLC_BAND", "FCC"));
        Assert.True(await cco.Write("ST_SET_MASTER_NODE_ADDRESS", "123456789012"));
        // This write takes a JSON array of three strings, and the read returns them joined by
        // newlines.
        Assert.True(await cco.Write("ST_SET_TIMEOUT_TO_RE_REGISTER", JsonSerializer.Serialize(new[] { "6", "120", "40" })));
        // Written as "1", read back as "True".
        Assert.True(await cco.Write("ST_SET_WHITELIST_FEATURE_HPLC", "1"));

        Assert.Equal("4661", await cco.Read("ST_GET_NET_PAN_ID"));
        Assert.Equal("869,0", await cco.Read("ST_GET_RF_CHANNEL_FREQUENCY"));
        Assert.Equal("FCC", await cco.Read("ST_GET_PLC_BAND"));
        Assert.Equal("123456789012", await cco.Read("ST_GET_MASTER_NODE_ADDRESS"));
        Assert.Equal("6\n120\n40", await cco.Read("ST_GET_TIMEOUT_TO_RE_REGISTER"));
        Assert.Equal("True", await cco.Read("ST_GET_WHITELIST_FEATURE_HPLC"));
    }

    [Fact]
    public async Task Network_pages_read_count_topology_versions_and_whitelist()
    {
        await using var cco = await Coordinator.OpenAsync();

        Assert.Equal("4\n64", await cco.Read("ST_GET_SLAVE_NODE_COUNT"));

        var topology = (await cco.Read("ST_GET_NETWORK_TOPOLOGY_FROM_ZERO"))!;
        Assert.StartsWith("Total nodes: 5,", topology);
        // Rows start at the first "Addr" and are split on ';'. Five rows match "Total nodes: 5",
        // and row 0 is the coordinator itself.
        var rows = topology[topology.IndexOf("Addr")..].Split(';', StringSplitOptions.TrimEntries);
        Assert.Equal(5, rows.Length);
        Assert.Equal("Addr: 202400000001, TEI: 1, ProxyTEI: 0, Role: Cco, Level: 0, Link: PLC", rows[0]);
        Assert.Equal("Addr: 12, TEI: 3, ProxyTEI: 2, Role: Sta, Level: 2, Link: RF", rows[2]);

        var versions = (await cco.Read("ST_GET_STA_INFO"))!;
        Assert.StartsWith("TotalCount=5,", versions);
        Assert.Contains("Addr: 202400000001, FW: 01.02, Date: 15.03.24, Manufacturer: ES, Chip: CE", versions);
        Assert.Contains("Addr: 14, FW: 01.05, Signature: abcdef12, Fixed: M, Chip: CE", versions);

        var whitelist = (await cco.Read("ST_GET_SLAVE_NODE_INFO_FROM_ZERO"))!;
        // The fourth colon-separated part is a JSON array of node addresses. The coordinator's own
        // address is not among them.
        Assert.Equal([11L, 12, 13, 14], JsonSerializer.Deserialize<long[]>(whitelist.Split(':')[3]));
    }

    [Fact]
    public async Task Whitelist_nodes_are_added_and_removed_and_read_over_two_pages()
    {
        await using var cco = await Coordinator.OpenAsync();

        // The whitelist holds 4 nodes; adding 16 and removing 1 gives 19, which must be read over
        // two pages.
        await cco.Invoke("FUNC_ADD_NODE", Enumerable.Range(21, 16).Select(x => x.ToString()), CancellationToken.None);
        await cco.Invoke("FUNC_REMOVE_NODE", new[] { "11" }, CancellationToken.None);

        var whitelist = (await cco.Read("ST_GET_SLAVE_NODE_INFO_FROM_ZERO"))!;
        // 3 remaining plus 16 added gives 19. Returned equals Total only if both pages were
        // merged.
        Assert.StartsWith("Total: 19, Returned: 19,", whitelist);
        Assert.Equal(new long[] { 12, 13, 14 }.Concat(Enumerable.Range(21, 16).Select(x => (long)x)),
            JsonSerializer.Deserialize<long[]>(whitelist.Split(':')[3]));
    }

    [Fact]
    public async Task Echo_test_succeeds_for_a_network_node_and_fails_for_another()
    {
        await using var cco = await Coordinator.OpenAsync();

        Assert.True(await cco.Invoke<bool>("FUNC_PING_ECHO", "12", 200L, CancellationToken.None));
        // A node outside the network gives false rather than an exception, and the reason goes to
        // the runtime log.
        Assert.False(await cco.Invoke<bool>("FUNC_PING_ECHO", "99", 200L, CancellationToken.None));
        Assert.Contains(cco.Runtime.Log, x => x.Message.Contains("SlaveNodeNotInNetwork"));
    }

    [Fact]
    public async Task Network_commands_run_and_parameter_initialization_clears_the_nodes()
    {
        await using var cco = await Coordinator.OpenAsync();

        Assert.True(await cco.Write("ST_START_NETWORK_REBUILDING", null));
        Assert.True(await cco.Write("ST_PING_TEST", null));
        Assert.True(await cco.Write("ST_PARAMETER_INITIALIZATION", null));
        // Initialization clears the node count to 0 while the capacity of 64 stays.
        Assert.Equal("0\n64", await cco.Read("ST_GET_SLAVE_NODE_COUNT"));
    }

    [Fact]
    public async Task Forwarded_data_comes_back_from_the_node()
    {
        await using var cco = await Coordinator.OpenAsync();

        // The payload is given as lowercase hex. Six hex digits are three bytes, and the reply
        // echoes them in uppercase.
        var result = await cco.Invoke<string>("FUNC_FORWARD_DATA", "13", null, "0102a0", CancellationToken.None);

        Assert.Equal("DataResponse: ProtocolType=0, Length=3, Payload=0102A0", result);
    }
}
