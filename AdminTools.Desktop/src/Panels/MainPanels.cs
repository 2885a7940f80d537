using System.Collections.ObjectModel;
using System.Collections.Specialized;
using AdminTools.Common;
using AdminTools.Panels.DevicePages;
using AdminTools.ViewModels;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Styling;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.AdminTools.PluginSDK.Abstractions.Ports;

namespace AdminTools.Panels;

/// <summary>
/// The parts of the main window, each bound to its part of the main view model.
/// </summary>
public static class MainPanels
{
    public static Control Menu(TopMenuViewModel topMenu)
    {
        // The style applies to every MenuItem inside this menu, including submenu items. Each item
        // binds to its MenuItemViewModel, and its Items binding builds the submenu.
        var menu = new Menu { ItemsSource = topMenu.Items };
        menu.Styles.Add(new Style(x => x.OfType<MenuItem>())
        {
            Setters =
            {
                new Setter(MenuItem.HeaderProperty, new Binding(nameof(MenuItemViewModel.Header))),
                new Setter(MenuItem.CommandProperty, new Binding(nameof(MenuItemViewModel.Command))),
                new Setter(ItemsControl.ItemsSourceProperty, new Binding(nameof(MenuItemViewModel.Items))),
                new Setter(MenuItem.IsCheckedProperty, new Binding(nameof(MenuItemViewModel.IsChecked))),
                new Setter(MenuItem.ToggleTypeProperty, new Binding(nameof(MenuItemViewModel.IsToggle)) { Converter = new Avalonia.Data.Converters.FuncValueConverter<bool, MenuItemToggleType>(x => x ? MenuItemToggleType.CheckBox : MenuItemToggleType.None) }),
            }
        });
        return menu;
    }

    public static Control StatusBar(MainViewModel vm)
    {
        var text = new TextBlock
        {
            VerticalAlignment = VerticalAlignment.Center,
            // One line (a plugin may log a whole XML message): the bar does not grow over the panels.
            MaxLines = 1,
            TextTrimming = TextTrimming.CharacterEllipsis,
            [!TextBlock.TextProperty] = new Binding("StatusBar.Message"),
            [!TextBlock.ForegroundProperty] = new Binding("StatusBar.MessageType") { Converter = new Avalonia.Data.Converters.FuncValueConverter<MessageType, IBrush>(t => t == MessageType.Error ? Brushes.Red : t == MessageType.Warning ? Brushes.DarkOrange : Brushes.Black) }
        };
        var views = Views(vm.Ports.StatusBarViews, horizontal: true);
        // The views are added before the text, so the DockPanel's last child (the text) fills what
        // the right-docked views leave.
        DockPanel.SetDock(views, Dock.Right);
        return new Border
        {
            Background = Brushes.WhiteSmoke,
            Padding = new Thickness(6, 2),
            Child = new DockPanel { Children = { views, text } }
        };
    }

    /// <summary>
    /// Jobs, scenarios, channels and notifications, then a tab per view plugins attach to the bottom panel.
    /// </summary>
    public static Control BottomPanel(MainViewModel vm)
    {
        var tabs = new TabControl { Height = 250 };
        void Fill()
        {
            // The selected tab survives a rebuild. On the first fill the index is -1 and clamps to
            // 0. The four fixed tabs keep ItemCount - 1 at 3 or more, so the clamp never gets a
            // maximum below its minimum.
            var selected = tabs.SelectedIndex;
            // Every rebuild makes the jobs, scenarios, channels and notifications panels anew.
            tabs.Items.Clear();
            tabs.Items.Add(new TabItem { Header = Strings.Jobs, Content = WorkPanels.Jobs(vm.Jobs) });
            tabs.Items.Add(new TabItem { Header = Strings.Scenarios, Content = WorkPanels.Scenarios(vm.Scenarios) });
            tabs.Items.Add(new TabItem { Header = Strings.Channels, Content = WorkPanels.Channels(vm.Channels) });
            tabs.Items.Add(new TabItem { Header = Strings.Notifications, Content = WorkPanels.Notifications(vm.Notifications) });
            // A control can have only one parent. Each plugin view is taken out of its tab from
            // the previous fill before it goes into a new one.
            foreach (var view in vm.Ports.BottomPanelViews.RegisteredViews)
            {
                (view.View.Parent as ContentControl)?.SetValue(ContentControl.ContentProperty, null);
                tabs.Items.Add(new TabItem { Header = view.Caption, Content = view.View });
            }
            tabs.SelectedIndex = Math.Clamp(selected, 0, tabs.ItemCount - 1);
        }
        // Changes are posted to the UI thread, whichever thread changed the collection.
        Fill();
        ((INotifyCollectionChanged)vm.Ports.BottomPanelViews.RegisteredViews).CollectionChanged += (_, _) => Avalonia.Threading.Dispatcher.UIThread.Post(Fill);
        return tabs;
    }

    /// <summary>
    /// The net: its buttons, the commands plugins attach to the tree (and to the chosen object or
    /// device), and the tree of objects and devices.
    /// </summary>
    public static Control NetPanel(MainViewModel vm)
    {
        var net = vm.Net;
        var buttons = new WrapPanel
        {
            Children =
            {
                Button(Strings.AddObject, net.AddObjectFormCommand),
                Button(Strings.AddDevice, net.AddDeviceFormCommand),
                Button(Strings.Edit, net.EditFormCommand),
                Button(Strings.Delete, net.DeleteCommand),
            }
        };
        // A device row binds its check box to the device itself (Source = device), not to the tree
        // item. Other rows show their caption only.
        var tree = new TreeView
        {
            Name = "NetTree",
            ItemsSource = net.Items,
            ItemTemplate = new FuncTreeDataTemplate<NetTreeItem>((item, _) => item?.Source is AtNetDevice device
                ? new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Children =
                    {
                        new CheckBox { MinWidth = 0, [!Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty] = new Binding(nameof(AtNetDevice.CheckedInNetMode)) { Source = device, Mode = BindingMode.TwoWay } },
                        new TextBlock { VerticalAlignment = VerticalAlignment.Center, [!TextBlock.TextProperty] = new Binding(nameof(NetTreeItem.Caption)) }
                    }
                }
                : new TextBlock { [!TextBlock.TextProperty] = new Binding(nameof(NetTreeItem.Caption)) }, item => item.Children),
            [!Avalonia.Controls.Primitives.SelectingItemsControl.SelectedItemProperty] = new Binding(nameof(NetTreeViewModel.SelectedItem)) { Source = net, Mode = BindingMode.TwoWay }
        };
        // Expansion is bound two-way to the item, so expanded branches are kept in the model
        // across rebuilds.
        tree.Styles.Add(new Style(x => x.OfType<TreeViewItem>())
        {
            Setters = { new Setter(TreeViewItem.IsExpandedProperty, new Binding(nameof(NetTreeItem.IsExpanded)) { Mode = BindingMode.TwoWay }) }
        });
        // Each context function runs at click time and takes the current selection. Tree commands
        // get null.
        var commands = new StackPanel
        {
            Children =
            {
                PortCommands(vm, vm.Ports.NetTreeCommands, () => null),
                PortCommands(vm, vm.Ports.NetObjectCommands, () => net.SelectedObject),
                PortCommands(vm, vm.Ports.NetDeviceCommands, () => net.SelectedDevice),
            }
        };
        var header = new StackPanel { Children = { new TextBlock { Text = Strings.Net, FontWeight = FontWeight.Bold, Margin = new Thickness(4) }, buttons, commands } };
        DockPanel.SetDock(header, Dock.Top);
        return new Border
        {
            Width = 300,
            BorderBrush = Brushes.LightGray,
            BorderThickness = new Thickness(0, 0, 1, 0),
            Child = new DockPanel { Children = { header, tree } }
        };
    }

    /// <summary>
    /// The chosen device: session and exchange buttons, the commands plugins attach to its tree,
    /// its tree and the page of the chosen node.
    /// </summary>
    public static Control DevicePanel(MainViewModel vm)
    {
        var host = new ContentControl();
        void Fill() => host.Content = vm.Device is { } device ? Device(vm, device) : new TextBlock { Text = Strings.NoDevice, Margin = new Thickness(16) };
        Fill();
        vm.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(MainViewModel.Device)) Fill(); };
        return host;
    }

    private static Control Device(MainViewModel vm, DeviceViewModel device)
    {
        var toolbar = new WrapPanel
        {
            Children =
            {
                new TextBlock { Text = device.Device.Caption, FontWeight = FontWeight.Bold, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 12, 0) },
                Button(Strings.OpenSession, device.OpenSessionCommand),
                Button(Strings.CloseSession, device.CloseSessionCommand),
                Button(Strings.Read, device.ReadCommand),
                Button(Strings.Write, device.WriteCommand),
                Button(Strings.Execute, device.ExecuteCommand),
                PortCommands(vm, vm.Ports.TreeNodeTopLevelCommands, () => device.SelectedNode),
            }
        };
        DockPanel.SetDock(toolbar, Dock.Top);
        var tree = new TreeView
        {
            Name = "DeviceTree",
            Width = 240,
            ItemsSource = device.Nodes,
            ItemTemplate = new FuncTreeDataTemplate<TreeNode>((node, _) => new TextBlock { [!TextBlock.TextProperty] = new Binding(nameof(TreeNode.Caption)) }, node => node.TreeNodes ?? []),
            [!Avalonia.Controls.Primitives.SelectingItemsControl.SelectedItemProperty] = new Binding(nameof(DeviceViewModel.SelectedNode)) { Mode = BindingMode.TwoWay }
        };
        tree.Styles.Add(new Style(x => x.OfType<TreeViewItem>())
        {
            Setters =
            {
                new Setter(TreeViewItem.IsExpandedProperty, new Binding(nameof(TreeNode.IsExpanded)) { Mode = BindingMode.TwoWay }),
                new Setter(Visual.IsVisibleProperty, new Binding(nameof(TreeNode.Visible))),
            }
        });
        DockPanel.SetDock(tree, Dock.Left);
        var page = new ContentControl();
        void Fill()
        {
            // A page's command starts the device's run without waiting for it.
            Control? view = device.SelectedPage is { } p ? new PageView(p, command => _ = device.RunCommand(command)) : null;
            // The node's own commands (CE805M configuration: apply) stand above its page, as a page's do.
            if (device.SelectedNode is { Commands.Count: > 0 } node)
            {
                var commands = NodeCommands(node, device);
                DockPanel.SetDock(commands, Dock.Top);
                // A node with commands but no page still shows its commands above an empty panel.
                view = new DockPanel { Children = { commands, view ?? new Panel() } };
            }
            page.Content = view;
        }
        Fill();
        // Refilled only when SelectedPage changes. The node's commands are read at that moment.
        device.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(DeviceViewModel.SelectedPage)) Fill(); };
        // The DataContext lets the tree's SelectedNode binding resolve against the device.
        return new DockPanel { DataContext = device, Children = { toolbar, tree, page } };
    }

    private static Control NodeCommands(TreeNode node, DeviceViewModel device) => new ItemsControl
    {
        Margin = new Thickness(8, 8, 8, 0),
        ItemsSource = node.Commands,
        ItemsPanel = new FuncTemplate<Panel?>(() => new WrapPanel()),
        ItemTemplate = new FuncDataTemplate<AtCommand>((command, _) =>
        {
            var button = new Button { Margin = new Thickness(0, 0, 4, 4), [!ContentControl.ContentProperty] = new Binding(nameof(AtCommand.Caption)) };
            button.Click += async (_, _) => await device.RunNodeCommand(command);
            return button;
        })
    };

    /// <summary>
    /// A button per command of the port, run on the context the port's place gives.
    /// </summary>
    public static Control PortCommands(MainViewModel vm, ICommandPort port, Func<object?> context) => new ItemsControl
    {
        ItemsSource = new Common.Utils.UiCollection<IPluginCommandDescription>(port.RegisteredCommands),
        ItemsPanel = new FuncTemplate<Panel?>(() => new WrapPanel()),
        ItemTemplate = new FuncDataTemplate<IPluginCommandDescription>((command, _) =>
        {
            var button = new Button { Margin = new Thickness(2), [!ContentControl.ContentProperty] = new Binding(nameof(IPluginCommandDescription.Caption)) };
            button.Click += async (_, _) => await vm.RunPluginCommand(command, context());
            return button;
        })
    };

    /// <summary>
    /// Same detaching as in the bottom panel, because a plugin view can hold only one parent.
    /// </summary>
    private static Control Views(IViewPort port, bool horizontal) => new ItemsControl
    {
        ItemsSource = new Common.Utils.UiCollection<PluginViewBase>(port.RegisteredViews),
        ItemsPanel = new FuncTemplate<Panel?>(() => new StackPanel { Orientation = horizontal ? Orientation.Horizontal : Orientation.Vertical, Spacing = 4 }),
        ItemTemplate = new FuncDataTemplate<PluginViewBase>((view, _) =>
        {
            (view.View.Parent as ContentControl)?.SetValue(ContentControl.ContentProperty, null);
            return new ContentControl { Content = view.View };
        })
    };

    public static Button Button(string text, System.Windows.Input.ICommand command) => new() { Content = text, Command = command, Margin = new Thickness(2) };
}
