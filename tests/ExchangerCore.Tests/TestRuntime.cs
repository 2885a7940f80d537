using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace ExchangerCore.Tests;

/// <summary>
/// Runtime that records what libraries report to it.
/// </summary>
internal sealed class TestRuntime : Runtime
{
    public List<(CeLogLevel Level, string Message)> Messages { get; } = [];
    public List<Exception> Exceptions { get; } = [];

    /// <summary>
    /// Throws, so any test that reaches the synchronizer fails.
    /// </summary>
    public override ISynchronizer Synchronizer => throw new NotSupportedException();

    /// <summary>
    /// Exceptions are collected, not rethrown, so tests can count what the loader reported.
    /// </summary>
    public override void HandleException(Exception ex, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0) =>
        Exceptions.Add(ex);

    public override void LogMessage(CeLogLevel logLevel, string message, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0) =>
        Messages.Add((logLevel, message));

    /// <summary>
    /// Raw traffic is ignored.
    /// </summary>
    public override void OnDataReceived(in ReadOnlyMemory<byte> rawData) { }

    public override void OnDataSend(in ReadOnlyMemory<byte> rawData) { }
}
