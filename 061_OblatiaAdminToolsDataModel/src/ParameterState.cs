namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Unchecked is zero, so a default-initialized state is Unchecked.
/// </summary>
public enum ParameterState
{
    /// <summary>
    /// Empty state.
    /// </summary>
    Unchecked,

    /// <summary>
    /// Value is read
    /// </summary>
    Checked,

    /// <summary>
    /// Command is executed
    /// </summary>
    Executed,
}
