using AdminTools.Common.Overlay;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Layout;
using Avalonia.Platform.Storage;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.PluginShell;

namespace AdminTools.Common.Shell;

/// <summary>
/// The status bar's message; the shell and the runtimes write it from any thread.
/// </summary>
public partial class StatusBarAccessor : ObservableObject, IStatusBarAccessor
{
    [ObservableProperty]
    private string _message = "";

    [ObservableProperty]
    private MessageType _messageType;

    public void SetMessage(string msg, MessageType messageType) => OnUiThread(() =>
    {
        Message = msg;
        MessageType = messageType;
    });

    internal static void OnUiThread(Action action)
    {
        if (Dispatcher.UIThread.CheckAccess()) action();
        else Dispatcher.UIThread.Post(action);
    }
}

/// <summary>
/// Exceptions handed to the shell are logged and their message shown in the status bar.
/// </summary>
public class ExceptionHandler(ILogger<ExceptionHandler> logger, IStatusBarAccessor statusBar) : IExceptionHandler
{
    public void HandleException(Exception e)
    {
        logger.LogError(e, "Handled exception");
        statusBar.SetMessage(e.Message, MessageType.Error);
    }
}

/// <summary>
/// Runs a long operation as a job of the core, so it shows in the jobs list with its progress and
/// can be cancelled there; the task ends with the job (an error or a cancellation is rethrown).
/// </summary>
public class LongRunningOperationManager(IServiceProvider services) : ILongRunningOperationManager
{
    private int _running;

    public bool IsLongOperationRunning => _running > 0;

    public async Task Run(LongRunningOperationDelegate longRunningOperation)
    {
        var job = new AtJob(() => Strings.LongOperation, longRunningOperation);
        Interlocked.Increment(ref _running);
        try
        {
            await services.GetRequiredService<IAdminToolsCore>().ScheduleJob(job);
        }
        finally
        {
            Interlocked.Decrement(ref _running);
        }
        if (job.Exception is not null) throw job.Exception;
        if (job.IsCanceled) throw new OperationCanceledException(job.CancellationToken);
    }

    public async Task<T> Run<T>(LongRunningOperationDelegate<T> longRunningOperation)
    {
        T result = default!;
        await Run(async (progress, cancellation) => result = await longRunningOperation(progress, cancellation));
        return result;
    }
}

/// <summary>
/// Shows a message in the main window's overlay; the task ends when the user closes it.
/// </summary>
public class MessageWindowProvider(OverlayManager overlay) : IMessageWindowProvider
{
    public Task ShowMessage(string message, MessageType messageType)
    {
        var closed = new TaskCompletionSource();
        StatusBarAccessor.OnUiThread(() =>
        {
            var ok = new Button { Content = "OK", HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (_, _) => overlay.Hide();
            var title = messageType switch { MessageType.Error => Strings.Error, MessageType.Warning => Strings.Warning, _ => Strings.Information };
            overlay.SetOverlay(new StackPanel
            {
                Spacing = 8,
                Children =
                {
                    new TextBlock { Text = title, FontWeight = Avalonia.Media.FontWeight.Bold },
                    new TextBlock { Text = message, TextWrapping = Avalonia.Media.TextWrapping.Wrap },
                    ok
                }
            }, () => closed.TrySetResult());
            overlay.Show();
        });
        return closed.Task;
    }
}

public static class DesktopServices
{
    /// <summary>
    /// The main window's view model and the services the shell hands to plugins, backed by the
    /// main window.
    /// </summary>
    public static IServiceCollection AddDesktopServices(this IServiceCollection services)
    {
        services.AddSingleton<AdminTools.ViewModels.MainViewModel>();
        services.AddSingleton<OverlayManager>();
        services.AddSingleton<StatusBarAccessor>();
        services.AddSingleton<IStatusBarAccessor>(sp => sp.GetRequiredService<StatusBarAccessor>());
        services.AddSingleton<IExceptionHandler, ExceptionHandler>();
        services.AddSingleton<ILongRunningOperationManager, LongRunningOperationManager>();
        services.AddSingleton<IMessageWindowProvider, MessageWindowProvider>();
        services.AddSingleton<Func<IStorageProvider>>(_ => () =>
            (Avalonia.Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow?.StorageProvider
            ?? throw new InvalidOperationException("The main window is not open"));
        return services;
    }
}
