using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;

namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// What the host gives a driver library: logging, traffic traces, exception reports, user
/// notifications, the shared resource synchronizer and the folder for the library's work files.
/// </summary>
public abstract class Runtime
{
    private ILogger? _logger;

    public abstract ISynchronizer Synchronizer { get; }

    /// <summary>
    /// Folder where libraries keep files they create at run time (e.g. object maps read from a
    /// device).
    /// </summary>
    public string LibFilesDir { get; protected set; } = string.Empty;

    public abstract void HandleException(Exception ex,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0);

    public abstract void LogMessage(CeLogLevel logLevel, string message,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0);

    public abstract void OnDataReceived(in ReadOnlyMemory<byte> rawData);

    public abstract void OnDataSend(in ReadOnlyMemory<byte> rawData);

    /// <summary>
    /// Shows a message to the user; a runtime with no other channel writes it to the log at the
    /// notification's level.
    /// </summary>
    public virtual void Notify(SimpleNotification notification) =>
        LogMessage(notification.Level, notification.Message);

    /// <summary>
    /// Calls a service of the head-end system. A runtime that is not connected to one has no
    /// services and throws <see cref="NotSupportedException"/>.
    /// </summary>
    public virtual Task<TResponse> CallServiceAsync<TRequest, TResponse>(string channel, string service,
        TRequest request, CancellationToken cancellationToken = default) =>
        throw new NotSupportedException($"Service '{service}' is not available in this runtime");

    /// <summary>
    /// This runtime seen as an <see cref="ILogger"/>, for code that logs through
    /// Microsoft.Extensions.Logging; entries go to <see cref="LogMessage"/>.
    /// </summary>
    public ILogger Logger => _logger ??= new RuntimeLogger(this);

    private sealed class RuntimeLogger(Runtime runtime) : ILogger
    {
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

        public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception,
            Func<TState, Exception?, string> formatter)
        {
            if (!IsEnabled(logLevel)) return;
            var message = formatter(state, exception);
            if (exception != null) message += Environment.NewLine + exception;
            runtime.LogMessage(logLevel switch
            {
                LogLevel.Trace => CeLogLevel.Trace,
                LogLevel.Debug => CeLogLevel.Debug,
                LogLevel.Information => CeLogLevel.Info,
                LogLevel.Warning => CeLogLevel.Warning,
                LogLevel.Error => CeLogLevel.Error,
                _ => CeLogLevel.Exceptions
            }, message, nameof(Logger));
        }
    }
}
