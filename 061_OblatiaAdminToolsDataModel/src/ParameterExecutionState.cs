namespace Oblatia.AdminTools.DataModel;

public enum ParameterExecutionState
{
    Empty = 0,
    Success,
    Error,
    Changed,
    Absent,

    /// <summary>
    /// N equals 5, one past Absent.
    /// </summary>
    N
}
