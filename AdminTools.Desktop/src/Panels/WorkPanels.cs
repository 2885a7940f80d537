using AdminTools.Common;
using AdminTools.ViewModels;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Media;
using Oblatia.AdminTools.Application.Features.Scenarios.Queries;
using Oblatia.AdminTools.DataModel;

namespace AdminTools.Panels;

/// <summary>
/// The bottom panel's lists: jobs (progress, cancel), scenarios (add, import, export, run, result),
/// notifications (mark read).
/// </summary>
public static class WorkPanels
{
    /// <summary>
    /// The jobs list under a toolbar whose only button removes the finished jobs; the list scrolls
    /// and the toolbar stays on top.
    /// </summary>
    public static Control Jobs(JobsViewModel jobs)
    {
        var list = new ItemsControl
        {
            Name = "Jobs",
            ItemsSource = jobs.Jobs,
            ItemTemplate = new FuncDataTemplate<AtJob>((job, _) =>
            {
                // Name, status and description share the free width 2:1:2 around a fixed 120 px
                // progress bar, and both buttons take their own width. With 600 px free, that is
                // 240, 120 and 240.
                var grid = new Grid { ColumnDefinitions = new ColumnDefinitions("2*,*,120,2*,Auto,Auto"), Margin = new Thickness(2) };
                Add(grid, 0, new TextBlock { [!TextBlock.TextProperty] = new Binding(nameof(AtJob.Name)), TextTrimming = TextTrimming.CharacterEllipsis });
                Add(grid, 1, new TextBlock { [!TextBlock.TextProperty] = new Binding(nameof(AtJob.Status)) { Converter = StatusText } });
                // The progress is read as a percentage, so Progress is expected in 0 to 100.
                Add(grid, 2, new ProgressBar { Minimum = 0, Maximum = 100, [!RangeBase.ValueProperty] = new Binding(nameof(AtJob.Progress)) });
                Add(grid, 3, new TextBlock { Margin = new Thickness(6, 0), TextTrimming = TextTrimming.CharacterEllipsis, [!TextBlock.TextProperty] = new MultiBinding
                {
                    Bindings = { new Binding(nameof(AtJob.Description)), new Binding(nameof(AtJob.Exception)) },
                    Converter = new FuncMultiValueConverter<object?, string>(x => string.Join(" ", x.Select(v => v is Exception e ? e.Message : v?.ToString()).Where(v => !string.IsNullOrEmpty(v))))
                } });
                // Cancel stays enabled only while Complete is null. Its command belongs to the
                // job, while Remove uses the list's command with the job as parameter.
                var cancel = new Button { Content = Strings.Cancel, Command = job.CancelCommand, [!Avalonia.Input.InputElement.IsEnabledProperty] = new Binding(nameof(AtJob.Complete)) { Converter = ObjectConverters.IsNull } };
                Add(grid, 4, cancel);
                Add(grid, 5, new Button { Content = Strings.Remove, Command = jobs.RemoveCommand, CommandParameter = job });
                return grid;
            })
        };
        var toolbar = new StackPanel { Orientation = Orientation.Horizontal, Children = { MainPanels.Button(Strings.RemoveFinished, jobs.RemoveFinishedCommand) } };
        DockPanel.SetDock(toolbar, Dock.Top);
        // The last child of a DockPanel fills what the docked toolbar leaves.
        return new DockPanel { Children = { toolbar, new ScrollViewer { Content = list } } };
    }

    public static Control Scenarios(ScenariosViewModel scenarios)
    {
        // The SelectedItem binding resolves against the DataContext set on the outer panel at the
        // end of this method.
        var list = new ListBox
        {
            Name = "Scenarios",
            Width = 260,
            ItemsSource = scenarios.Scenarios,
            ItemTemplate = new FuncDataTemplate<ScenarioResponse>((s, _) => new TextBlock { Text = s?.Name }),
            [!SelectingItemsControl.SelectedItemProperty] = new Binding(nameof(ScenariosViewModel.Selected)) { Mode = BindingMode.TwoWay }
        };
        DockPanel.SetDock(list, Dock.Left);
        var buttons = new WrapPanel
        {
            Children =
            {
                MainPanels.Button(Strings.Run, scenarios.RunCommand),
                MainPanels.Button(Strings.Delete, scenarios.DeleteCommand),
                MainPanels.Button(Strings.Import, scenarios.ImportCommand),
                MainPanels.Button(Strings.Export, scenarios.ExportCommand),
            }
        };
        var result = new TextBox { IsReadOnly = true, Name = "ScenarioResult", TextWrapping = TextWrapping.Wrap, [!TextBox.TextProperty] = new Binding(nameof(ScenariosViewModel.Result)) };
        var add = new StackPanel
        {
            Spacing = 4,
            Children =
            {
                new TextBlock { Text = Strings.AddScenario, FontWeight = FontWeight.SemiBold },
                new TextBox { Watermark = Strings.Name, [!TextBox.TextProperty] = new Binding(nameof(ScenariosViewModel.NewName)) { Mode = BindingMode.TwoWay } },
                new TextBox { AcceptsReturn = true, Height = 120, FontFamily = new FontFamily("monospace"), [!TextBox.TextProperty] = new Binding(nameof(ScenariosViewModel.NewScript)) { Mode = BindingMode.TwoWay } },
                MainPanels.Button(Strings.AddScenario, scenarios.AddCommand),
            }
        };
        // Two equal columns: the run buttons with the result, and the add form.
        var right = new Grid { ColumnDefinitions = new ColumnDefinitions("*,*") };
        var runPanel = new DockPanel { Margin = new Thickness(6, 0) };
        DockPanel.SetDock(buttons, Dock.Top);
        runPanel.Children.Add(buttons);
        // The header docks on top and the result box fills the rest.
        runPanel.Children.Add(new DockPanel { Children = { Top(new TextBlock { Text = Strings.Result }), result } });
        Add(right, 0, runPanel);
        Add(right, 1, new ScrollViewer { Content = add });
        // DataContext set here lets the bindings by name on the list, result and add form resolve
        // against the view model. The list goes first so it docks left and the right part fills.
        return new DockPanel { DataContext = scenarios, Children = { list, right } };
    }

    /// <summary>
    /// The channels: a list with each one's connection state; add one of a library; the chosen
    /// one's settings, stored, opened and closed.
    /// </summary>
    public static Control Channels(ChannelsViewModel channels)
    {
        var list = new ListBox
        {
            Name = "Channels",
            Width = 260,
            ItemsSource = channels.Channels,
            ItemTemplate = new FuncDataTemplate<AtNetCommChannel>((c, _) => new TextBlock
            {
                [!TextBlock.TextProperty] = new MultiBinding
                {
                    Bindings = { new Binding(nameof(AtNetCommChannel.Caption)), new Binding(nameof(AtNetCommChannel.ConnectionState)) },
                    Converter = new FuncMultiValueConverter<object?, string>(x => $"{x.ElementAtOrDefault(0)} ({(x.ElementAtOrDefault(1) is ConnectionStates s ? ChannelsViewModel.ConnectionText(s) : "")})")
                }
            }),
            [!SelectingItemsControl.SelectedItemProperty] = new Binding(nameof(ChannelsViewModel.Selected)) { Mode = BindingMode.TwoWay }
        };
        var add = new StackPanel
        {
            Children =
            {
                new ComboBox { ItemsSource = channels.Libraries, HorizontalAlignment = HorizontalAlignment.Stretch, [!SelectingItemsControl.SelectedItemProperty] = new Binding(nameof(ChannelsViewModel.NewLibrary)) { Mode = BindingMode.TwoWay } },
                MainPanels.Button(Strings.AddChannel, channels.AddCommand),
            }
        };
        // The add form sits above the channel list in a fixed 260 px column.
        var left = new DockPanel { Width = 260, Children = { Top(add), list } };
        DockPanel.SetDock(left, Dock.Left);
        var buttons = new WrapPanel
        {
            Children =
            {
                MainPanels.Button(Strings.OpenChannel, channels.OpenCommand),
                MainPanels.Button(Strings.CloseChannel, channels.CloseCommand),
                MainPanels.Button(Strings.Save, channels.SaveCommand),
            }
        };
        var pages = new ItemsControl
        {
            [!ItemsControl.ItemsSourceProperty] = new Binding(nameof(ChannelsViewModel.Pages)),
            ItemTemplate = new FuncDataTemplate<SettingsPage>((page, _) => page is null ? null : new DevicePages.PageView(page))
        };
        return new DockPanel { DataContext = channels, Children = { left, new DockPanel { Margin = new Thickness(6, 0), Children = { Top(buttons), new ScrollViewer { Content = pages } } } } };
    }

    public static Control Notifications(NotificationsViewModel notifications) => new ScrollViewer
    {
        Content = new ItemsControl
        {
            Name = "Notifications",
            ItemsSource = notifications.Items,
            ItemTemplate = new FuncDataTemplate<NotificationItem>((n, _) =>
            {
                // The time takes a fixed 140 px, the text fills the rest, and the source and
                // button take their own width.
                var grid = new Grid { ColumnDefinitions = new ColumnDefinitions("140,*,Auto,Auto"), Margin = new Thickness(2) };
                Add(grid, 0, new TextBlock { Text = n?.Received });
                Add(grid, 1, new StackPanel { Children = { new TextBlock { Text = n?.Text, TextWrapping = TextWrapping.Wrap },
                    new TextBlock { Text = n?.Body, TextWrapping = TextWrapping.Wrap, IsVisible = n?.Body is not null } } });
                Add(grid, 2, new TextBlock { Text = n?.Source, Margin = new Thickness(6, 0) });
                Add(grid, 3, new Button { Content = Strings.MarkRead, Command = notifications.MarkReadCommand, CommandParameter = n });
                return grid;
            })
        }
    };

    /// <summary>
    /// Shared by all job rows; turns the status into its display text.
    /// </summary>
    private static readonly IValueConverter StatusText = new FuncValueConverter<object?, string>(Strings.Display);

    /// <summary>
    /// Sets the dock and returns the control, so it can be placed inline in a Children initializer.
    /// </summary>
    private static Control Top(Control c)
    {
        DockPanel.SetDock(c, Dock.Top);
        return c;
    }

    /// <summary>
    /// The column is set before the control joins the grid.
    /// </summary>
    private static void Add(Grid grid, int column, Control control)
    {
        Grid.SetColumn(control, column);
        grid.Children.Add(control);
    }
}
