/*
 * Sets up NLog, builds a Bootstrap from Startup's hooks, adds global exception handlers, then runs
 * one of two Avalonia apps. When the single-instance check returns false, a separate
 * OtherInstanceIsRunningApp runs; otherwise the main App runs, built around the configured
 * Bootstrap. Whichever path runs, the finally block flushes NLog and releases the single-instance
 * guard.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Oblatia.AdminTools.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using NLog;
using System;
using System.Threading.Tasks;

namespace AdminTools.Desktop;

class Program
{
    // Initialization code. Don't use any Avalonia, third-party APIs or any
    // SynchronizationContext-reliant code before AppMain is called: things aren't initialized
    // yet and stuff might break.
    [STAThread]
    public static void Main(string[] args)
    {
        // Runs before the Bootstrap hooks are registered, so the writable NLog config already
        // exists in the data directory when ConfigureLogging points NLog at it.
        Startup.PrepareNLog();

        var bootstrap = new Bootstrap();
        bootstrap.ConfigureLogging(Startup.ConfigureLogging);
        bootstrap.ConfigureServices(Startup.ConfigureServices);
        // The init task re-applies the logger variables; it returns a completed task because the
        // work is synchronous.
        bootstrap.AddOnInitTask(() =>
        {
            Startup.SetLoggerVariables();
            return Task.CompletedTask;
        });

        var logger = LogManager.GetCurrentClassLogger();

        // Every unhandled exception is logged, but only a terminating one is also written to
        // stderr and followed by a flush and shutdown of NLog, so buffered entries are written
        // before the process ends.
        AppDomain.CurrentDomain.UnhandledException += (s, e) =>
        {
            logger.Error($"UnhandledException : {e.ExceptionObject}");
            if (e.IsTerminating)
            {
                Console.Error.WriteLine(e.ExceptionObject);
                logger.Fatal($"Fatal exception; Exception: {e.IsTerminating}");
                EndNLog(logger);
            }
        };

        // Unobserved task faults are only reported to stderr and the log; the handler does not
        // mark them observed.
        TaskScheduler.UnobservedTaskException += (s, e) =>
        {
            Console.Error.WriteLine(e.Exception);
            logger.Error($"UnobservedTaskException : {e.Exception}");
        };

        try
        {
            // On a false result, the notice app is shown and any exception from it is swallowed,
            // so control still reaches the finally block.
            if (!AppSingleInstanceHelper.IsNoOtherInstancesOfApplicationExists())
            {
                try
                {
                    AppBuilder.Configure<OtherInstanceIsRunningApp>()
                        .UsePlatformDetect()
                        .WithInterFont()
                        .LogToTrace()
                        .StartWithClassicDesktopLifetime(args);
                }
                catch { }
            }
            else
            {
                // In design mode the app is built with a new Bootstrap instead of the configured
                // one.
                logger.Info("Starting application");

                (Design.IsDesignMode ? BuildAvaloniaApp() : BuildAvaloniaApp(bootstrap))
                    .StartWithClassicDesktopLifetime(args);
            }
        }
        catch (Exception ex)
        {
            // Exceptions from the main app end here as a fatal log entry instead of propagating
            // out of Main.
            logger.Fatal($"Fatal exception; Exception: {ex}");
        }
        finally
        {
            EndNLog(logger);
            AppSingleInstanceHelper.Cleanup();
        }
    }

    /// <summary>
    /// Flush waits up to 10000 ms for pending writes before Shutdown closes the NLog targets.
    /// </summary>
    private static void EndNLog(NLog.ILogger logger)
    {
        logger.Info("Application complete");
        LogManager.Flush(10000);
        LogManager.Shutdown();
    }

    // Avalonia configuration, don't remove; also used by visual designer.
    public static AppBuilder BuildAvaloniaApp() => BuildAvaloniaApp(new Bootstrap());

    /// <summary>
    /// Capturing the Bootstrap in the App factory is how the configured hooks and services reach
    /// App.
    /// </summary>
    private static AppBuilder BuildAvaloniaApp(Bootstrap bootstrap) => AppBuilder.Configure(() => new App(bootstrap))
        .UsePlatformDetect()
        .WithInterFont()
        .LogToTrace();
}
