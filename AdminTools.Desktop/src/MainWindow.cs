using System.Collections.Specialized;
using AdminTools.Common;
using AdminTools.Panels;
using AdminTools.ViewModels;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;

namespace AdminTools.Desktop;

/// <summary>
/// The main window: menu on top, the net on the left, the chosen device in the middle, jobs,
/// scenarios, notifications and plugin views below, the status bar at the bottom, and the overlay
/// for forms and messages over it all. Its views are built again when the language changes.
/// </summary>
public class MainWindow : Window
{
    public MainWindow()
    {
        Title = "AdminTools";
        Width = 1200;
        Height = 740;
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        Content = new TextBlock { Text = Strings.Starting, Margin = new Thickness(16) };
    }

    public MainViewModel? ViewModel => DataContext as MainViewModel;

    protected override void OnDataContextChanged(EventArgs e)
    {
        base.OnDataContextChanged(e);
        if (ViewModel is not { } vm) return;
        vm.CultureChanged += () =>
        {
            vm.TopMenu.Rebuild();
            Content = Build(vm);
        };
        Content = Build(vm);
    }

    public void ShowStartError(Exception ex) => Content = new TextBlock { Text = Strings.StartFailed + ex.Message, Margin = new Thickness(16), TextWrapping = TextWrapping.Wrap };

    private static Control Build(MainViewModel vm)
    {
        var dock = new DockPanel();
        var menu = MainPanels.Menu(vm.TopMenu);
        DockPanel.SetDock(menu, Dock.Top);
        var status = MainPanels.StatusBar(vm);
        DockPanel.SetDock(status, Dock.Bottom);
        var bottom = MainPanels.BottomPanel(vm);
        DockPanel.SetDock(bottom, Dock.Bottom);
        var net = MainPanels.NetPanel(vm);
        DockPanel.SetDock(net, Dock.Left);
        dock.Children.Add(menu);
        dock.Children.Add(status);
        dock.Children.Add(bottom);
        dock.Children.Add(net);
        dock.Children.Add(MainPanels.DevicePanel(vm));

        var overlay = new Border
        {
            Background = new SolidColorBrush(Colors.Black, 0.35),
            Child = new Border
            {
                Background = Brushes.White,
                Padding = new Thickness(16),
                CornerRadius = new CornerRadius(4),
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                MaxWidth = 900,
                [!Decorator.ChildProperty] = new Binding("OverlayManager.Content")
            },
            [!IsVisibleProperty] = new Binding("OverlayManager.IsVisible")
        };
        return new Panel { Children = { dock, overlay } };
    }
}
