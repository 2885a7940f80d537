using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>
/// The DLMS data pages (Parameters, End of day, End of month, the load profile) read through each device's UI
/// library from a stand-in of its type, and the profile configuration row of the Other page, as the window runs them.
/// </summary>
public class DataPagesTests
{
    /// <summary>
    /// Every quantity each DLMS DATA page but the load profile offers (Current, Parameters, End of day, End of month and
    /// the other data pages), all ticked with all their tags (tariffs, phases), comes back from the meter, in each SPODES
    /// version the library offers; and every quantity the profile configuration row offers, written six at a time, reads
    /// back: the map names each one's object.
    /// </summary>
    [Theory, InlineData("CE207"), InlineData("CE208"), InlineData("CE210"), InlineData("CE307"), InlineData("CE308"), InlineData("CE310"), InlineData("CE401")]
    public async Task Every_quantity_a_data_page_offers_is_read_and_every_profile_quantity_is_configured(string device)
    {
        var missing = new List<string>();
        var offered = new[] { $"{device} (SPODES v4)" };
        foreach (var spodes in new[] { "v4", "v2" })
        {
            if (!offered.Contains($"{device} (SPODES {spodes})"))
                continue;
            var (host, meter, _) = await VersionHost.OpenDlms(device, spodes, VersionHost.DlmsStand(VersionHost.Folders[device].MeterType, spodes));
            await using var h = host;
            offered = host.Library.DeviceLibraryFs.DevVersions.Select(x => x.Symbol).ToArray();
            foreach (var node in meter.Device.DeviceData.TreeNodes.SelectMany(x => x.Flatten)
                .Where(x => x.PageObj?.Data is MeasurementPageData && x.Symbol != "AT_LIB_NODE_PROFILE"))
            {
                var data = (MeasurementPageData)node.PageObj!.Data!;
                foreach (var physType in data.PhysTypes)
                    physType.Selected = true;
                var tags = data.TagCategories.SelectMany(x => x.Tags).ToArray();
                foreach (var tag in tags)
                    tag.Selected = true;
                var result = await meter.Exchange(node, DeviceActionType.Read);
                missing.AddRange(data.PhysTypes.SelectMany(x => tags.Length == 0 ? [(x, null)] : tags.Select(t => (x, (MeasurementDataTag?)t)))
                    .Where(x => !data.Store.Any(y => y.PhysType == x.Item1 && (x.Item2 == null || y.Tags.ContainsValue(x.Item2))))
                    .Select(x => $"{spodes}\t{node.Symbol}\t{x.Item1.Symbol} {x.Item1.AdditionalIdentifier} {x.Item2?.Symbol}\t{result.ResultCode}"));
            }

            var other = meter.Node("AT_LIB_NODE_OTHER");
            var configuration = meter.Parameter(other, "AT_PROFILE_CONFIGURATION");
            var items = configuration.Values[0].Editor!.ValidValues!.OfType<ParameterItem>().ToArray();
            Assert.NotEmpty(items);
            foreach (var chunk in items.Chunk(6))
            {
                configuration.Values[0].Value = chunk.Cast<object>().ToArray();
                await meter.Exchange(other, DeviceActionType.Write, configuration);
                configuration.Values[0].Value = null;
                await meter.Exchange(other, DeviceActionType.Read, configuration);
                var read = (configuration.Values[0].Value as object[])?.OfType<ParameterItem>().Select(x => x.Value) ?? [];
                missing.AddRange(chunk.Select(x => x.Value).Except(read).Select(x => $"{spodes}\tAT_PROFILE_CONFIGURATION\t{x}"));
            }
        }
        Assert.True(missing.Count == 0, $"{device}: {missing.Count} quantities not read:\n" + string.Join("\n", missing));
    }

    /// <summary>
    /// End of day over three days gives the records of those days, End of month over two months those months, from the
    /// range asked: the page asks a day (month) more on each side and takes each record (stamped at the midnight or month
    /// start that ends the day or month) back by one, so it also shows the two days (months) before.
    /// </summary>
    [Theory, InlineData("CE208"), InlineData("CE308"), InlineData("CE401")]
    public async Task The_archives_read_the_records_of_the_range(string device)
    {
        var (host, meter, _) = await VersionHost.OpenDlms(device);
        await using var h = host;
        var today = DateTime.Today;
        var month = today.AddDays(1 - today.Day);
        foreach (var (symbol, from, to, expected) in new (string, DateTime, DateTime, DateTime[]?)[]
        {
            ("AT_LIB_NODE_END_OF_DAY", today.AddDays(-4), today.AddDays(-2), Enumerable.Range(-6, 5).Select(d => today.AddDays(d)).ToArray()),
            ("AT_LIB_NODE_END_OF_MONTH", month.AddMonths(-3), month.AddMonths(-2), null),
        })
        {
            var node = meter.Node(symbol);
            var data = (MeasurementPageData)node.PageObj!.Data!;
            (data.From, data.To) = (from, to);
            Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Read)).ResultCode);
            var days = data.Store.Where(x => x.PhysType!.Symbol == "PHT_WAI").Select(x => x.FixDt!.Value.LocalDateTime.Date).Order().ToArray();
            if (expected != null)
                Assert.Equal(expected, days);
            else
            {
                // The month pages shift by a day or by a month (as each library's first commit has it): the records of the
                // months of the range, and none of the archive's others (24 months).
                Assert.InRange(days.Length, 2, 4);
                Assert.All(days, x => Assert.InRange(x, from.AddMonths(-2), to));
            }
        }
    }

    /// <summary>
    /// Three quantities written to the profile configuration read back; the load profile over one day then reads its
    /// 30-minute records of those quantities.
    /// </summary>
    [Theory, InlineData("CE208"), InlineData("CE308"), InlineData("CE401")]
    public async Task The_load_profile_reads_the_records_of_the_range_of_the_quantities_configured(string device)
    {
        var (host, meter, _) = await VersionHost.OpenDlms(device);
        await using var h = host;
        var other = meter.Node("AT_LIB_NODE_OTHER");
        var configuration = meter.Parameter(other, "AT_PROFILE_CONFIGURATION");
        var three = configuration.Values[0].Editor!.ValidValues!.OfType<ParameterItem>().Where(x => x.Value is "Wae" or "F_max" or "I_L1_avg").ToArray();
        configuration.Values[0].Value = three.Cast<object>().ToArray();
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Write, configuration)).ResultCode);
        configuration.Values[0].Value = null;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Read, configuration)).ResultCode);
        Assert.Equal(["F_max", "I_L1_avg", "Wae"], ((object[])configuration.Values[0].Value!).OfType<ParameterItem>().Select(x => x.Value).Order());

        var node = meter.Node("AT_LIB_NODE_PROFILE");
        var data = (MeasurementPageData)node.PageObj!.Data!;
        (data.From, data.To) = (DateTime.Today.AddDays(-2), DateTime.Today.AddDays(-1));
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Read)).ResultCode);
        Assert.Equal(["PHT_F_MAX", "PHT_I_L1_AVG", "PHT_WAE"], data.Store.Select(x => x.PhysType!.Symbol).Distinct().Order());
        var times = data.Store.Where(x => x.PhysType!.Symbol == "PHT_WAE").Select(x => x.FixDt!.Value.LocalDateTime).Order().ToArray();
        Assert.Equal(Enumerable.Range(0, 49).Select(n => DateTime.Today.AddDays(-2).AddMinutes(30 * n)), times);
    }

    /// <summary>The CE307 set to SMP-M reads its load profile over one day: the hourly energies of packet 455.</summary>
    [Fact]
    public async Task The_CE307_on_SMP_M_reads_its_load_profile()
    {
        await using var host = new VersionHost("Oblatia.AdminTools.Libs.CE307", "DL_UI_CE307", "CE307 (SMPM v1)", new MeterStandIn.SmpmResponder(),
            "Oblatia.Hes.Exchanger.Drivers.CE307", "Oblatia.Hes.Exchanger.Drivers.Smpm");
        var meter = await host.Open();
        var node = meter.Node("AT_LIB_NODE_PROFILE");
        var data = (MeasurementPageData)node.PageObj!.Data!;
        var day = DateTime.Today.AddDays(-2);
        (data.From, data.To) = (day, day.AddDays(1));
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Read)).ResultCode);
        var hours = data.Store.Where(x => x.PhysType!.Symbol == "PHT_WAI" && x.Value == 440).Select(x => x.FixDt!.Value.LocalDateTime);
        Assert.Subset(hours.ToHashSet(), Enumerable.Range(1, 24).Select(h => day.AddHours(h)).ToHashSet());
    }
}
