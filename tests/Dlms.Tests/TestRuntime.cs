using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Dlms.Tests;

/// <summary>
/// The host's side as a driver sees it: keeps the log; the library files folder is a temporary one.
/// </summary>
internal sealed class TestRuntime : Runtime
{
    public TestRuntime() => LibFilesDir = Path.Combine(Path.GetTempPath(), "Dlms.Tests");

    public List<(CeLogLevel Level, string Message)> Log { get; } = [];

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
