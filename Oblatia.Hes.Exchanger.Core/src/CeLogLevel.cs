namespace Oblatia.Hes.Exchanger.Core;

/// <summary>
/// Level of a runtime log message: exchange traces (raw traffic and the device log application),
/// then the usual severities. Always marks a message that is written whatever the filter.
/// </summary>
public enum CeLogLevel
{
    TraceRead,
    TraceWrite,
    TraceHesToDevice,
    TraceDeviceToHes,
    TraceLogAppRead,
    TraceLogAppWrite,
    Trace,
    Debug,
    Info,
    Warning,
    Error,
    Exceptions,
    Always
}
