using System.Runtime.CompilerServices;

namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// Shortcuts for <see cref="Runtime.LogMessage"/> at a fixed level; the caller info is passed on.
/// </summary>
public static class RuntimeLogExtension
{
    /// <summary>
    /// The compiler fills the caller attributes at each call site, so the log names the caller, not
    /// this class; passing them by hand overrides that. The attributes only work on optional
    /// parameters, so keep their defaults.
    /// </summary>
    public static void LogError(this Runtime runtime, string message, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0) =>
        runtime.LogMessage(CeLogLevel.Error, message, memberName, sourceFilePath, sourceLineNumber);

    public static void LogWarning(this Runtime runtime, string message, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0) =>
        runtime.LogMessage(CeLogLevel.Warning, message, memberName, sourceFilePath, sourceLineNumber);

    public static void LogInfo(this Runtime runtime, string message, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0) =>
        runtime.LogMessage(CeLogLevel.Info, message, memberName, sourceFilePath, sourceLineNumber);

    public static void LogDebug(this Runtime runtime, string message, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0) =>
        runtime.LogMessage(CeLogLevel.Debug, message, memberName, sourceFilePath, sourceLineNumber);

    public static void LogTrace(this Runtime runtime, string message, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0) =>
        runtime.LogMessage(CeLogLevel.Trace, message, memberName, sourceFilePath, sourceLineNumber);
}
