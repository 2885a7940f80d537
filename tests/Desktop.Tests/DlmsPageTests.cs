using AdminTools.ViewModels;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using MeterStandIn;
using Oblatia.AdminTools.DataModel;

namespace Desktop.Tests;

/// <summary>
/// DLMS pages as the window shows them: a CE308 (SPODES v4) added in the window on TCP to the meter stand-in,
/// its page chosen in the device's tree and read or written with the device's buttons.
/// </summary>
public class DlmsPageTests
{
    private static Task<DeviceViewModel> AddCe308(DesktopHost host, DlmsResponder stand)
        => host.AddMeterOnTcp("DL_UI_CE308", "CE308 (SPODES v4)", "PROTO_DLMS", stand.Meter.Port);

    /// <summary>The device's exchange (a button of its toolbar or page) as a job, until the job is done.</summary>
    private static async Task Done(DesktopHost host, Func<Task> exchange)
    {
        var jobs = host.Vm.Jobs.Jobs.Count;
        await exchange();
        Assert.True(await DesktopHost.Until(() => host.Vm.Jobs.Jobs.Count > jobs && host.Vm.Jobs.Jobs.All(x => x.Complete.HasValue)));
    }

    private static List<TextBox> Boxes(DesktopHost host)
    {
        host.Window.UpdateLayout();
        return host.Window.GetVisualDescendants().OfType<TextBox>().ToList();
    }

    /// <summary>
    /// The passive calendar read shows in the page's tables; its activation date, a day profile's switches, a week
    /// profile's day and a season's name and start changed in them are written and activated, and the active page's
    /// read shows them.
    /// </summary>
    [AvaloniaFact]
    public async Task APassiveCalendarEditedInThePageIsWrittenActivatedAndReadAsTheActiveOne()
    {
        var stand = new DlmsResponder("CE308");
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var device = await AddCe308(host, stand);
        TreeNode Node(string symbol) => device.Nodes.SelectMany(x => x.Flatten).Single(x => x.Symbol == symbol);
        device.SelectedNode = Node("AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE");
        await Done(host, () => device.Exchange(DeviceActionType.Read));
        Assert.True(await DesktopHost.Until(() => Boxes(host).Any(x => x.Text == "00:00 T1, 08:00 T2")));

        void Type(string from, string to)
        {
            var boxes = Boxes(host);
            var box = boxes.First(x => x.Text == from);
            box.Focus();
            box.Text = to;
            boxes.First(x => x != box).Focus();
            Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        }
        Type("2", "1"); // Saturday of week profile W2: day profile 1
        Type("S2", "S3");
        Type(new DateOnly(1, 1, 1).ToString("dd MMM"), "01.06");
        Type("00:00 T3", "00:00 T3, 20:00 T4");
        Type(new DateOnly(2030, 1, 1).ToString("dd MMM yyyy"), "03.02.2031");
        await Done(host, () => device.Exchange(DeviceActionType.Write));
        await Done(host, () => device.RunCommand(device.SelectedPage!.Commands.Single(x => x.Symbol == "TariffCommandActivate")));

        device.SelectedNode = Node("AT_LIB_NODE_TARIFF_SCHEDULER_ACTIVE");
        await Done(host, () => device.Exchange(DeviceActionType.Read));
        Assert.True(await DesktopHost.Until(() => host.Texts().Contains("S3")));
        var texts = host.Texts().ToList();
        Assert.Contains(new DateOnly(1, 6, 1).ToString("dd MMM"), texts);
        Assert.Contains(new DateOnly(2031, 2, 3).ToString("dd MMM yyyy"), texts);
        Assert.Equal(4, texts.Count(x => x == "T4"));
        var week = ((TariffSchedulerPageData)device.SelectedPage!.Data!).Store.WeekProfilesData.Single().WeekProfiles;
        Assert.Equal(1, week[DayOfWeek.Saturday]);
    }

    /// <summary>
    /// The journals page draws its read range above the journals, captioned as the library gives them: two journals
    /// ticked and read in an interval chosen there show only the meter's events in it (time and code), a depth of 1 day
    /// the last day's, and all every one.
    /// </summary>
    [AvaloniaFact]
    public async Task TheJournalsAreReadInTheRangeChosenAboveThem()
    {
        var stand = new DlmsResponder("CE308");
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var device = await AddCe308(host, stand);
        device.SelectedNode = device.Nodes.SelectMany(x => x.Flatten).Single(x => x.Symbol == "AT_LIB_JOURNALS");
        var journals = ((JournalPageData)device.SelectedPage!.Data!).Journals;
        var chosen = new[] { journals[1], journals[4] };
        host.Window.UpdateLayout();
        // The captions show as the library gives them: none is drawn as an access key, which hides its first "_".
        Assert.DoesNotContain(host.Window.GetVisualDescendants().OfType<Avalonia.Controls.Primitives.AccessText>(), x => journals.Any(j => j.Caption == x.Text));
        foreach (var check in host.Window.GetVisualDescendants().OfType<CheckBox>().Where(x => journals.Any(j => j.Caption == (x.Content as TextBlock)?.Text)))
            check.IsChecked = chosen.Any(j => j.Caption == ((TextBlock)check.Content!).Text);
        var strategy = host.Window.GetVisualDescendants().OfType<ComboBox>().Single(x => x.Items.Contains(AdminTools.Common.Strings.Interval));
        // The codes the two journals' records hold, and their times shown in the page.
        async Task<bool> Read(int choice, string codes)
        {
            strategy.SelectedIndex = choice;
            await Done(host, () => device.Exchange(DeviceActionType.Read));
            return await DesktopHost.Until(() => string.Join(" | ", chosen.Select(j => string.Join(" ", j.Data.Select(x => x.Parameters[j.Parameters.Single().Symbol].Value)))) == codes
                && chosen.All(j => j.Data.All(x => host.Texts().Contains(x.Fixed!.Value.LocalDateTime.ToString()))));
        }

        strategy.SelectedIndex = 2;
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        var boxes = Boxes(host).Where(x => x.IsEffectivelyVisible).ToList();
        Assert.Equal(2, boxes.Count);
        foreach (var (box, time) in boxes.Zip([DateTime.Now.AddHours(-60), DateTime.Now.AddDays(-1)]))
        {
            box.Focus();
            box.Text = time.ToString();
            boxes.First(x => x != box).Focus();
            Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        }
        Assert.True(await Read(2, "6 | 2"));
        Assert.True(await Read(1, "7 | 128"));
        Assert.True(await Read(0, "7 6 5 | 128 2 1"));
        Assert.All(journals.Except(chosen), x => Assert.Empty(x.Data));
    }

    /// <summary>
    /// The meter's load relay acts on both cover openings (3): both lists show it after a Read, and a Write
    /// without a change sends it as read.
    /// </summary>
    [AvaloniaFact]
    public async Task TheEventsRelayResponseReadShowsInBothListsAndIsWrittenBackUnchanged()
    {
        var stand = new DlmsResponder("CE308");
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var device = await AddCe308(host, stand);
        device.SelectedNode = device.Nodes.SelectMany(x => x.Flatten).Single(x => x.Symbol == "AT_LIB_NODE_RELAY_AND_TELEMETRY_GENERAL");
        foreach (var p in device.SelectedNode.AllParameters) p.State = ParameterState.Checked;

        await Done(host, () => device.Exchange(DeviceActionType.Read));
        var lists = host.Window.GetVisualDescendants().OfType<ListBox>().Where(x => x.SelectionMode == SelectionMode.Multiple).ToList();
        Assert.Equal(2, lists.Count);
        Assert.All(lists, x => Assert.Equal("0", Assert.IsType<ParameterItem>(Assert.Single(x.SelectedItems!)).Value));

        var filter = stand.Meter.Objects.Find("0.0.97.98.11.255");
        filter.Set(2, (byte)0, Gurux.DLMS.Enums.DataType.UInt8); // changed behind the page: the write puts back what was read
        await Done(host, () => device.Exchange(DeviceActionType.Write));
        Assert.Equal((byte)3, filter.Get(2));
    }

    /// <summary>
    /// A value's own checks refuse an entry as the editor's limits do (a CE207's device point: 1 to 32 characters of
    /// its mask): an empty point shows its message, the value stays and a write sends the point read; a valid one is
    /// written.
    /// </summary>
    [AvaloniaFact]
    public async Task AnEntryTheValuesChecksRefuseStaysOutOfTheWrite()
    {
        var stand = new DlmsResponder("CE207");
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var device = await host.AddMeterOnTcp("DL_UI_CE207", "CE207 (SPODES v4)", "PROTO_DLMS", stand.Meter.Port);
        device.SelectedNode = device.Nodes.SelectMany(x => x.Flatten).Single(x => x.Symbol == "AT_LIB_NODE_OTHER");
        var point = device.SelectedNode.AllParameters.Single(x => x.Symbol == "AT_DEVICE_POINT");
        point.State = ParameterState.Checked;
        await Done(host, () => device.Exchange(DeviceActionType.Read));
        var box = Boxes(host).Single(x => x.Text == "Point 1");
        void Type(string text)
        {
            box.Focus();
            box.Text = text;
            Boxes(host).First(x => x != box && x.IsEffectivelyVisible).Focus();
            Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        }

        async Task<object?> WrittenAndReadBack()
        {
            await Done(host, () => device.Exchange(DeviceActionType.Write));
            await Done(host, () => device.Exchange(DeviceActionType.Read));
            return point.Values[0].Value;
        }

        Type("");
        Assert.Equal("Point 1", point.Values[0].Value);
        Assert.NotEmpty(DataValidationErrors.GetErrors(box)!);
        Assert.Equal("Point 1", await WrittenAndReadBack());

        Type("Point 7");
        Assert.Equal("Point 7", await WrittenAndReadBack());
    }
}
