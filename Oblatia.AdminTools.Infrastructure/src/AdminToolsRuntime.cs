/*
 * Connects the exchanger core's Runtime to Microsoft.Extensions.Logging. Every log call, exception
 * and raw sent or received buffer becomes one ILogger entry at a mapped level. The constructor
 * stores the injected synchronizer. It also creates the library temp directory under the
 * application data directory, so LibFilesDir exists before anything uses it.
 */
using System.Runtime.CompilerServices;

using Microsoft.Extensions.Logging;

using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Core.Abstractions;

using ILoggerFactory = Microsoft.Extensions.Logging.ILoggerFactory;

namespace Oblatia.AdminTools.Infrastructure;

public class AdminToolsRuntime : Runtime
{
    readonly ILogger<AdminToolsRuntime> _logger;

    public AdminToolsRuntime(ILogger<AdminToolsRuntime> logger,
                             ISynchronizer synchronizer,
                            IApplicationDirectories appDirs)
    {
        _logger = logger;
        Synchronizer = synchronizer;
        // LibFilesDir is inherited from Runtime; for example, Data = C:\App gives
        // C:\App\AtTempFiles\Libs.
        LibFilesDir = Path.Combine(appDirs.Data, "AtTempFiles", "Libs");
        if (!Directory.Exists(LibFilesDir))
        {
            Directory.CreateDirectory(LibFilesDir);
        }
    }

    public override ISynchronizer Synchronizer { get; }

    public override void HandleException(Exception ex,
                                          [CallerMemberName] string memberName = "",
                                           [CallerFilePath] string sourceFilePath = "",
                                            [CallerLineNumber] int sourceLineNumber = 0)
    {
        // Exceptions are logged at the Exceptions level, which maps to Critical;
        // the caller info parameters are ignored.
        LogMessage(CeLogLevel.Exceptions, $"Exception: {ex}");
    }

    public override void LogMessage(CeLogLevel logLevel,
                                     string message,
                                      [CallerMemberName] string memberName = "",
                                       [CallerFilePath] string sourceFilePath = "",
                                        [CallerLineNumber] int sourceLineNumber = 0)
    {
        var logLevelAdapted = ToILoggerLogLevel(logLevel);
        // The local time and the original CeLogLevel name come first, and the CRLF puts the
        // message on its own line, as in "... [TraceRead] >>" followed by the buffer text.
        _logger.Log(logLevelAdapted, "{0} [{1}] >> \r\n{2}", DateTime.Now, logLevel, message);
    }

    public override void OnDataReceived(in ReadOnlyMemory<byte> rawData)
    {
        // The buffer is formatted before LogMessage is called, so the text is built even when
        // Trace entries are filtered out.
        LogMessage(CeLogLevel.TraceRead, rawData.Span.GetNiceBufferString());
    }

    public override void OnDataSend(in ReadOnlyMemory<byte> rawData)
    {
        LogMessage(CeLogLevel.TraceWrite, rawData.Span.GetNiceBufferString());
    }

    private Microsoft.Extensions.Logging.LogLevel ToILoggerLogLevel(Oblatia.Hes.Exchanger.Core.CeLogLevel logLevel)
    {
        // The seven trace variants all become Trace, and Exceptions and Always both become
        // Critical. Any unlisted CeLogLevel value throws from inside LogMessage, so a new enum
        // member needs a case here.
        return logLevel switch
        {
            CeLogLevel.TraceRead => Microsoft.Extensions.Logging.LogLevel.Trace,
            CeLogLevel.TraceWrite => Microsoft.Extensions.Logging.LogLevel.Trace,
            CeLogLevel.TraceHesToDevice => Microsoft.Extensions.Logging.LogLevel.Trace,
            CeLogLevel.TraceDeviceToHes => Microsoft.Extensions.Logging.LogLevel.Trace,
            CeLogLevel.TraceLogAppRead => Microsoft.Extensions.Logging.LogLevel.Trace,
            CeLogLevel.TraceLogAppWrite => Microsoft.Extensions.Logging.LogLevel.Trace,
            CeLogLevel.Trace => Microsoft.Extensions.Logging.LogLevel.Trace,
            CeLogLevel.Debug => Microsoft.Extensions.Logging.LogLevel.Debug,
            CeLogLevel.Info => Microsoft.Extensions.Logging.LogLevel.Information,
            CeLogLevel.Warning => Microsoft.Extensions.Logging.LogLevel.Warning,
            CeLogLevel.Error => Microsoft.Extensions.Logging.LogLevel.Error,
            CeLogLevel.Exceptions => Microsoft.Extensions.Logging.LogLevel.Critical,
            CeLogLevel.Always => Microsoft.Extensions.Logging.LogLevel.Critical,
            _ => throw new NotImplementedException()
        };
    }
}
