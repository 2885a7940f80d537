using Microsoft.Extensions.Logging;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace ExchangerCore.Tests;

public class RuntimeTests
{
    [Fact]
    public void Notifications_shortcuts_and_the_logger_view_reach_LogMessage_at_their_level()
    {
        var runtime = new TestRuntime();

        // The notification's text comes from a getter and is logged at the notification's own
        // level.
        runtime.Notify(new SimpleNotification(() => "relay refused", CeLogLevel.Warning));
        runtime.LogDebug("debug");
        runtime.LogTrace("trace");
        // The ILogger view fills the template arguments and appends the exception text, at Error
        // level.
        runtime.Logger.LogError(new InvalidOperationException("boom"), "failed {What}", "read");

        Assert.Equal((CeLogLevel.Warning, "relay refused"), runtime.Messages[0]);
        Assert.Equal((CeLogLevel.Debug, "debug"), runtime.Messages[1]);
        Assert.Equal((CeLogLevel.Trace, "trace"), runtime.Messages[2]);
        Assert.Equal(CeLogLevel.Error, runtime.Messages[3].Level);
        Assert.StartsWith("failed read", runtime.Messages[3].Message);
        Assert.Contains("boom", runtime.Messages[3].Message);
    }
}
