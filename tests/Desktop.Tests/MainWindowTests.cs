using System.Globalization;
using System.Net;
using System.Net.Sockets;
using AdminTools.Common.Shell;
using AdminTools.ViewModels;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Notifications;
using Oblatia.AdminTools.PluginShell;
using Oblatia.Hes.Exchanger.Core;

namespace Desktop.Tests;

/// <summary>
/// One test per job of the main window, driven through its view models as the buttons do, with the
/// program's own services.
/// </summary>
public class MainWindowTests
{
    [AvaloniaFact]
    public async Task AddedObjectShowsInTheNetTreeAndStaysAfterRestart()
    {
        using var data = new DesktopHost.DataDir();
        // The first host is disposed before the second starts on the same folder. The object must
        // come back from storage.
        await using (var host = await DesktopHost.Start(data.Path))
        {
            await host.Vm.Net.AddObject("Substation 1");
            var tree = host.Find<TreeView>("NetTree");
            // Looks at the texts actually drawn in the tree, not at the view model.
            Assert.Contains("Substation 1", tree.GetVisualDescendants().OfType<TextBlock>().Select(x => x.Text));
        }
        await using (var host = await DesktopHost.Start(data.Path))
            Assert.Contains(host.Vm.Net.Items, x => x.Caption == "Substation 1");
    }

    [AvaloniaFact]
    public async Task RestoredBackupBringsBackTheNetOfItsTime()
    {
        using var data = new DesktopHost.DataDir();
        string backup;
        await using (var host = await DesktopHost.Start(data.Path))
        {
            await host.Vm.Net.AddObject("Kept");
            await host.Vm.TopMenu.Backup();
            // Exactly one backup file must exist. Its path is kept for the restore.
            backup = Assert.Single(host.Vm.TopMenu.Manager.Config.Backuper.BackupFiles).FullName;
            await host.Vm.Net.AddObject("Added later");
            // Restores while "Added later" still exists. The result is checked only after a
            // restart on the same folder, where "Added later" must be gone.
            host.Vm.TopMenu.Restore(backup);
        }
        await using (var host = await DesktopHost.Start(data.Path))
            Assert.Equal(["Kept"], host.Vm.Net.Items.Select(x => x.Caption));
    }

    [AvaloniaFact]
    public async Task ScenarioWithCSharpScriptRunsAndShowsItsResult()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var scenarios = host.Vm.Scenarios;
        scenarios.NewName = "Hello";
        await scenarios.Add();
        await scenarios.Run();
        // Nothing selects a device here, so the script runs without one.
        Assert.Contains("no device: 42", scenarios.Result);
        // The run also shows as a job named after the scenario, ending Complete.
        Assert.Contains(host.Vm.Jobs.Jobs, x => x.Name == "Hello" && x.Status == AtJobStatus.Complete);
    }

    [AvaloniaFact]
    public async Task LanguageSwitchRebuildsTheWindowInTheChosenLanguage()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        // Inside try, so English is restored even when the check fails and later tests do not
        // start in Russian.
        try
        {
            host.Vm.Core.RootState.CultureInfo = new CultureInfo("ru");
            // The Russian caption, checked in place of "Net" below.
            Assert.True(await DesktopHost.Until(() => host.Texts().Contains("Сеть")));
        }
        finally
        {
            host.Vm.Core.RootState.CultureInfo = new CultureInfo("en");
            await DesktopHost.Until(() => host.Texts().Contains("Net"));
        }
    }

    [AvaloniaFact]
    public async Task LongOperationIsAJobWithProgressThatCanBeCancelled()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        // The operation ends only through cancellation. It reports 50 once and then waits forever
        // on the token.
        var run = host.Services.GetRequiredService<ILongRunningOperationManager>().Run(async (progress, cancellation) =>
        {
            progress(new RunningOperationData(50));
            await Task.Delay(Timeout.Infinite, cancellation);
        });
        // The reported 50 must show as the job's progress.
        Assert.True(await DesktopHost.Until(() => host.Vm.Jobs.Jobs.Any(x => x.Progress == 50)));
        // Single: the long operation must be the only job listed.
        host.Vm.Jobs.Jobs.Single().Cancel();
        // Cancelled Task.Delay throws TaskCanceledException, a subclass, hence ThrowsAny.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => run);
    }

    [AvaloniaFact]
    public async Task PublishedNotificationIsListed()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var publisher = (await host.Vm.Core.Send<NotificationPublisherRegistrationRequest, NotificationPublisherRegistrationResponse>(
            new("Tests", new StringLocalizer(Oblatia.AdminTools.SharedResources.Properties.Resources.ResourceManager), new NotificationCommandsRegistry()))).Publisher!;
        await publisher.DefineNotificationType("Alarm", MessageType.Warning, "Alarm");
        await publisher.Publish("Alarm", new NotificationContentBuilder().ConfigureTitle(x => x.Text = "Door open").Build());
        Assert.True(await DesktopHost.Until(() => host.Vm.Notifications.Items.Any(x => x.Text == "Door open")));
    }

    /// <summary>
    /// Two pushes of one meter (the push listener: the same title, the readings and alarms in the
    /// text) are told apart in the Notifications tab by their texts.
    /// </summary>
    [AvaloniaFact]
    public async Task ANotificationsRowShowsItsText()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var publisher = (await host.Vm.Core.Send<NotificationPublisherRegistrationRequest, NotificationPublisherRegistrationResponse>(
            new("Tests", new StringLocalizer(Oblatia.AdminTools.SharedResources.Properties.Resources.ResourceManager), new NotificationCommandsRegistry()))).Publisher!;
        await publisher.DefineNotificationType("Push", MessageType.Warning, "Push");
        foreach (var text in new[] { "A+: 1.5 kWh", "Cover opened" })
            await publisher.Publish("Push", new NotificationContentBuilder().ConfigureTitle(x => x.Text = "Push 208000001")
                .ConfigureBody(x => x.Content = new NotificationTextContentElement { TextKey = text }).Build());
        // Selects the Notifications tab so its rows are built into the visual tree that Texts
        // reads.
        host.Window.GetVisualDescendants().OfType<TabItem>().Single(x => (string?)x.Header == AdminTools.Common.Strings.Notifications).IsSelected = true;

        // Both texts must show, since the two pushes share one title.
        Assert.True(await DesktopHost.Until(() => host.Texts().Contains("A+: 1.5 kWh") && host.Texts().Contains("Cover opened")));
    }

    [AvaloniaFact]
    public async Task TcpChannelOpensToTheMeter()
    {
        using var meter = new TcpListener(IPAddress.Loopback, 0);
        meter.Start();
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var channels = host.Vm.Channels;
        channels.NewLibrary = channels.Libraries.Single(x => x.Symbol == "CHAN_TYPE_TCP");
        await channels.Add();
        PointAt(channels.Pages, meter);
        // Accepting starts before Open so the channel's connect is not missed. The wait is bounded
        // to 10 s.
        var accepted = meter.AcceptTcpClientAsync();
        await channels.Open();
        using var client = await accepted.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal(ConnectionStates.Connected, channels.Selected!.ConnectionState);
        await channels.Close();
    }

    [AvaloniaFact]
    public async Task ReadOfADevicePageTalksToTheMeterThroughTheCore()
    {
        using var meter = new TcpListener(IPAddress.Loopback, 0);
        meter.Start();
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var netObject = await host.Vm.Net.AddObject("Substation");
        var form = new DeviceFormViewModel(host.Vm.Net, netObject!, null) { Caption = "CE100" };
        form.SelectedLibrary = form.Libraries.Single(x => x.Symbol == "DL_UI_CE100");
        form.SelectedChannelLibrary = form.ChannelLibraries.Single(x => x.Symbol == "CHAN_TYPE_TCP");
        Assert.True(await DesktopHost.Until(() => form.ChannelPages.Count > 0));
        form.SelectedProtocolLibrary = form.ProtocolLibraries.Single(x => x.Symbol == "PROTO_IEC_62056_21");
        PointAt(form.ChannelPages, meter);
        Assert.True(await form.Save());

        var device = host.Vm.Device!;
        // First node anywhere in the tree that has a page.
        device.SelectedNode = device.Nodes.SelectMany(x => x.Flatten).First(x => x.PageObj is not null);
        var accepted = meter.AcceptTcpClientAsync();
        // Not awaited: the read keeps running while the test reads what it sent.
        _ = device.ReadCommand.ExecuteAsync(null);
        using var client = await accepted.WaitAsync(TimeSpan.FromSeconds(10));
        // IEC 62056-21 opens with the 5-byte sign-on request "/?!" CR LF.
        var request = new byte[5];
        var stream = client.GetStream();
        // ReadAsync can return fewer bytes than asked, so it loops until all 5 arrive. Each read
        // waits at most 10 s.
        for (var n = 0; n < request.Length;)
            n += await stream.ReadAsync(request.AsMemory(n)).AsTask().WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal("/?!\r\n", System.Text.Encoding.ASCII.GetString(request));
        Assert.True(await DesktopHost.Until(() => host.Vm.Jobs.Jobs.Count == 1));
        // The listener never answers, so the read's job is cancelled to end it.
        host.Vm.Jobs.Jobs[0].Cancel();
    }

    /// <summary>
    /// Enters the listener's address and port in the TCP channel's settings, as the user does.
    /// </summary>
    private static void PointAt(IEnumerable<SettingsPage> pages, TcpListener meter)
    {
        var parameters = pages.SelectMany(x => x.Parameters).ToList();
        parameters.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_ADDRESS").Values[0].Value = "127.0.0.1";
        // Port settings take a long.
        parameters.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_PORT").Values[0].Value = (long)((IPEndPoint)meter.LocalEndpoint).Port;
    }
}

public class ParameterEditorTests
{
    [AvaloniaFact]
    public void TypingInAnEditorMarksTheParameterAndTellsTheValuesOwner()
    {
        // Works without a host: the editor runs on a bare parameter and value.
        var value = new ParameterValue { Editor = Editor.CreateCommonTextEditor(), Editable = true, Value = "old" };
        var parameter = new Parameter { Symbol = "P", Editable = true, Values = [value] };
        object? heard = null;
        // heard stays null unless the update is flagged as the user's.
        value.ValueUpdated += (arg, v) => heard = arg.IsUserValueUpdate ? v.Value : null;
        var box = (TextBox)AdminTools.Panels.DevicePages.ParameterEditors.Create(parameter, value);
        var other = new Button();
        new Window { Content = new StackPanel { Children = { box, other } } }.Show();
        box.Focus();
        box.Text = "new";
        // Focus leaves the box before the checks, as when the user moves on.
        other.Focus();
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        Assert.Equal(ParameterState.Checked, parameter.State);
        Assert.Equal("new", heard);
    }

    [AvaloniaFact]
    public async Task AnAddressTypedKeyByKeyIntoAChannelsSettingsStaysAsTyped()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var channels = host.Vm.Channels;
        channels.NewLibrary = channels.Libraries.Single(x => x.Symbol == "CHAN_TYPE_DALNOVO");
        await channels.Add();
        var parameter = channels.Pages.SelectMany(x => x.Parameters).Single(x => x.Symbol == "CHAN_TYPE_DALNOVO_OP_IP_ADDRESS");
        var box = (TextBox)AdminTools.Panels.DevicePages.ParameterEditors.Create(parameter, parameter.Values[0]);
        var other = new Button();
        var window = new Window { Content = new StackPanel { Children = { box, other } } };
        window.Show();
        box.Focus();
        // Selects all, so the typed text replaces the library's default address.
        box.SelectAll();
        foreach (var key in "127.0.0.1")
        {
            // One key at a time, with queued jobs run between keys, so every partial address such
            // as "127.0." passes through the editor.
            Avalonia.Headless.HeadlessWindowExtensions.KeyTextInput(window, key.ToString());
            Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        }
        other.Focus();
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        Assert.Equal("127.0.0.1", box.Text);
        Assert.Equal("127.0.0.1", parameter.Values[0].Value?.ToString());
    }
}
