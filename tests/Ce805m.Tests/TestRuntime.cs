using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Ce805m.Tests;

/// <summary>
/// The host's side as a driver sees it: keeps the log.
/// </summary>
internal sealed class TestRuntime : Runtime
{
    /// <summary>
    /// Entries are added under a lock on the list because the driver may log from more than one
    /// thread.
    /// </summary>
    public List<(CeLogLevel Level, string Message)> Log { get; } = [];

    /// <summary>
    /// Drivers under test must not use the synchronizer; any use throws.
    /// </summary>
    public override ISynchronizer Synchronizer => throw new NotSupportedException();

    public override void HandleException(Exception ex, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0)
    {
        lock (Log) Log.Add((CeLogLevel.Error, ex.ToString()));
    }

    public override void LogMessage(CeLogLevel logLevel, string message, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0)
    {
        lock (Log) Log.Add((logLevel, message));
    }

    public override void OnDataReceived(in ReadOnlyMemory<byte> rawData) { }

    public override void OnDataSend(in ReadOnlyMemory<byte> rawData) { }
}
