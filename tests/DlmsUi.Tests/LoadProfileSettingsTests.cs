using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>The load profile page's "read settings" button and the records a Read then gives, as the window runs them.</summary>
public class LoadProfileSettingsTests
{
    /// <summary>
    /// The button runs the page's command (selected, the page exchanged with Execute): the page reads the meter's profile
    /// configuration and keeps only its three quantities ticked; a Read then gives their records, valid as the profile
    /// marks them.
    /// </summary>
    [Fact]
    public async Task The_read_settings_button_follows_the_profile_configuration_and_the_records_read_valid()
    {
        var (host, meter, _) = await VersionHost.OpenDlms("CE308");
        await using var h = host;
        await host.Session.OpenSoft(default);
        Assert.True(await host.Session.WriteState("ST_PROFILE_CONFIGURATION", "[\"Wae\",\"F_max\",\"I_L1_avg\"]"));
        await host.Session.CloseSoft(default);

        var node = meter.Node("AT_LIB_NODE_PROFILE");
        var data = (MeasurementPageData)node.PageObj!.Data!;
        node.PageObj.Commands[0].State = AtCommandState.SelectedExecution;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Execute)).ResultCode);
        Assert.Equal(["PHT_F_MAX", "PHT_I_L1_AVG", "PHT_WAE"], data.PhysTypes.Where(x => x.Selected).Select(x => x.Symbol).Order());

        (data.From, data.To) = (DateTime.Today.AddDays(-2), DateTime.Today.AddDays(-1));
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Read)).ResultCode);
        Assert.Equal(3 * 49, data.Store.Count);
        Assert.All(data.Store, x => Assert.Equal(MeasurementStatus.Normal, x.Status));
    }
}
