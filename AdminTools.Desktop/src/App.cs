using AdminTools.ViewModels;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Themes.Fluent;
using Avalonia.Threading;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.PluginManager;

namespace AdminTools.Desktop;

/// <summary>
/// The program: shows the main window at once, starts the bootstrap behind it, then fills the
/// window from the services and loads the plugins, which find the window as the desktop
/// lifetime's MainWindow.
/// </summary>
public class App(Bootstrap bootstrap) : Application
{
    public override void Initialize()
    {
        Styles.Add(new FluentTheme());
        Styles.Add(new Avalonia.Markup.Xaml.Styling.StyleInclude(new Uri("avares://AdminTools.Desktop/"))
        {
            Source = new Uri("avares://Avalonia.Controls.TreeDataGrid/Themes/Fluent.axaml")
        });
    }

    public override void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            var window = new MainWindow();
            desktop.MainWindow = window;
            desktop.ShutdownRequested += (_, _) => Stop();
            Dispatcher.UIThread.Post(async () => await StartAsync(window));
        }
        base.OnFrameworkInitializationCompleted();
    }

    private async Task StartAsync(MainWindow window)
    {
        try
        {
            var services = await bootstrap.Start();
            window.DataContext = services.GetRequiredService<MainViewModel>();
            await window.ViewModel!.Load();
            LoadPlugins(services);
            await window.ViewModel.Notifications.Refresh();
        }
        catch (Exception ex)
        {
            NLog.LogManager.GetCurrentClassLogger().Fatal(ex, "Start failed");
            window.ShowStartError(ex);
        }
    }

    /// <summary>
    /// Plugins come from the Plugins folder beside the program (made when missing).
    /// </summary>
    public static void LoadPlugins(IServiceProvider services)
    {
        var folder = services.GetRequiredService<IApplicationDirectories>().Plugins;
        Directory.CreateDirectory(folder);
        services.GetRequiredService<IPluginManager>().LoadPlugins(folder);
    }

    private void Stop()
    {
        try
        {
            if (bootstrap.Host is null) return;
            var vm = bootstrap.Host.Services.GetService<MainViewModel>();
            // Off the UI thread, which waits here: the saving and stopping must not need it.
            Task.Run(async () =>
            {
                if (vm is not null) await vm.SaveState();
                await bootstrap.Stop();
            }).Wait(TimeSpan.FromSeconds(5));
        }
        catch (Exception ex)
        {
            NLog.LogManager.GetCurrentClassLogger().Error(ex, "Stop failed");
        }
    }
}
