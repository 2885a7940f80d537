using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Core.Stubs;

/// <summary>
/// Placeholder runtime a library holds until the host hands it the real one: messages, traces and
/// exceptions are dropped, and it offers no synchronizer.
/// </summary>
public sealed class StubRuntime : Runtime
{
    public static readonly StubRuntime Instance = new();

    private StubRuntime() => LibFilesDir = Path.GetTempPath();

    public override ISynchronizer Synchronizer => throw new NotSupportedException("The stub runtime has no synchronizer");

    public override void HandleException(Exception ex, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0) { }

    public override void LogMessage(CeLogLevel logLevel, string message, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0) { }

    public override void OnDataReceived(in ReadOnlyMemory<byte> rawData) { }

    public override void OnDataSend(in ReadOnlyMemory<byte> rawData) { }
}
