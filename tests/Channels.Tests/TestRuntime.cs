using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Channels.Tests;

/// <summary>
/// The host's side as a channel sees it: keeps the data trace, the log and the reported exceptions.
/// </summary>
internal sealed class TestRuntime : Runtime
{
    /// <summary>
    /// One lock covers all four lists, so calls from different threads cannot interleave within a
    /// list.
    /// </summary>
    private readonly object _sync = new();

    public List<byte> Sent { get; } = [];
    public List<byte> Received { get; } = [];
    public List<(CeLogLevel Level, string Message)> Log { get; } = [];
    public List<Exception> Exceptions { get; } = [];

    /// <summary>
    /// Any channel code that touches the synchronizer throws and fails the test.
    /// </summary>
    public override ISynchronizer Synchronizer => throw new NotSupportedException();

    public override void HandleException(Exception ex, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0)
    {
        lock (_sync) Exceptions.Add(ex);
    }

    public override void LogMessage(CeLogLevel logLevel, string message, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0)
    {
        lock (_sync) Log.Add((logLevel, message));
    }

    public override void OnDataReceived(in ReadOnlyMemory<byte> rawData)
    {
        // Copied, so that later reuse of the caller's buffer cannot change the trace.
        lock (_sync) Received.AddRange(rawData.ToArray());
    }

    public override void OnDataSend(in ReadOnlyMemory<byte> rawData)
    {
        lock (_sync) Sent.AddRange(rawData.ToArray());
    }
}
