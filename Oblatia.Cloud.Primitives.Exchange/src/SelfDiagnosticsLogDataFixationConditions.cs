namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Условие фиксации данных в СДЖ: bit 2 of ST_SELF_DIAGNOSTIC_LOG, clear for AlwaysFix.
/// </summary>
public enum SelfDiagnosticsLogDataFixationConditions
{
    AlwaysFix = 0,
}
