using System.Runtime.CompilerServices;
using AdminTools.Common.Shell;
using Avalonia.Threading;
using Microsoft.Extensions.Logging;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.PluginShell;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace AdminTools.Common.Core;

/// <summary>
/// Makes the runtimes the program hands to libraries: log entries go to the logger named after the
/// scope (a device session's caption, or the application), exceptions to the shell's exception
/// handler, notifications to the status bar.
/// </summary>
public class AtAvaloniaRuntimeFactory(ILoggerFactory loggerFactory, ISynchronizer synchronizer, IApplicationDirectories appDirs,
    IExceptionHandler exceptionHandler, IStatusBarAccessor statusBar) : AdminToolsScopedRuntimeFactory
{
    /// <summary>
    /// A null scope logs under "AdminTools" and a session's scope under
    /// "AdminTools.&lt;Caption&gt;", so each session's entries can be filtered apart. Every runtime
    /// shares the same "AtTempFiles/Libs" folder under the data directory.
    /// </summary>
    public override AdminToolsScopedRuntime CreateRuntime(IRuntimeLogScope? scope)
        => new AtAvaloniaRuntime(scope, loggerFactory.CreateLogger(scope is null ? "AdminTools" : $"AdminTools.{scope.Caption}"),
            synchronizer, Path.Combine(appDirs.Data, "AtTempFiles", "Libs"), exceptionHandler, statusBar);

    private sealed class AtAvaloniaRuntime : AdminToolsScopedRuntime
    {
        private readonly ILogger _logger;
        private readonly IExceptionHandler _exceptionHandler;
        private readonly IStatusBarAccessor _statusBar;

        public AtAvaloniaRuntime(IRuntimeLogScope? scope, ILogger logger, ISynchronizer synchronizer, string libFilesDir,
            IExceptionHandler exceptionHandler, IStatusBarAccessor statusBar) : base(scope)
        {
            _logger = logger;
            _exceptionHandler = exceptionHandler;
            _statusBar = statusBar;
            Synchronizer = synchronizer;
            LibFilesDir = libFilesDir;
            // Creating a directory that already exists does nothing. Creating it here means a
            // library can write its files from the first call.
            Directory.CreateDirectory(libFilesDir);
        }

        public override ISynchronizer Synchronizer { get; }

        public override void HandleException(Exception ex, [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The caller's member, file and line go into the log before the shell's handler sees
            // the exception.
            _logger.LogError(ex, "{Member} ({File}:{Line})", memberName, sourceFilePath, sourceLineNumber);
            _exceptionHandler.HandleException(ex);
        }

        public override void LogMessage(CeLogLevel logLevel, string message, [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            _logger.Log(ToLogLevel(logLevel), "[{Level}] {Message}", logLevel, message);
            // An error, warning or information a library logs (a channel that does not open, a page that
            // failed, a node's answer) is shown too; an error shown stays in place of a later warning or
            // information, so the reason of a failure stays readable (the program's own messages replace it).
            if (logLevel is CeLogLevel.Error or CeLogLevel.Warning or CeLogLevel.Info)
                Dispatcher.UIThread.Post(() =>
                {
                    // The held error is only detected when the accessor is a StatusBarAccessor.
                    // Any other accessor always takes the new message.
                    if (logLevel == CeLogLevel.Error || _statusBar is not StatusBarAccessor { MessageType: MessageType.Error })
                        _statusBar.SetMessage(message, logLevel switch
                        {
                            CeLogLevel.Error => MessageType.Error,
                            CeLogLevel.Warning => MessageType.Warning,
                            _ => MessageType.Information
                        });
                });
        }

        public override void OnDataReceived(in ReadOnlyMemory<byte> rawData)
        {
            // Formatting the buffer is skipped unless Trace is on. TraceRead and TraceWrite map to
            // Trace and are never shown on the status bar.
            if (_logger.IsEnabled(LogLevel.Trace))
                LogMessage(CeLogLevel.TraceRead, rawData.Span.GetNiceBufferString());
        }

        public override void OnDataSend(in ReadOnlyMemory<byte> rawData)
        {
            if (_logger.IsEnabled(LogLevel.Trace))
                LogMessage(CeLogLevel.TraceWrite, rawData.Span.GetNiceBufferString());
        }

        public override void Notify(SimpleNotification notification)
        {
            // Text and level are copied into locals, so the posted lambda reads them and not the
            // notification object.
            base.Notify(notification);
            var type = notification.Level switch
            {
                CeLogLevel.Error or CeLogLevel.Exceptions => MessageType.Error,
                CeLogLevel.Warning => MessageType.Warning,
                _ => MessageType.Information
            };
            var text = notification.Message;
            Dispatcher.UIThread.Post(() => _statusBar.SetMessage(text, type));
        }

        /// <summary>
        /// Always logs at Information. TraceRead, TraceWrite and any level not listed fall to
        /// Trace.
        /// </summary>
        private static LogLevel ToLogLevel(CeLogLevel level) => level switch
        {
            CeLogLevel.Debug => LogLevel.Debug,
            CeLogLevel.Info or CeLogLevel.Always => LogLevel.Information,
            CeLogLevel.Warning => LogLevel.Warning,
            CeLogLevel.Error => LogLevel.Error,
            CeLogLevel.Exceptions => LogLevel.Critical,
            _ => LogLevel.Trace
        };
    }
}
