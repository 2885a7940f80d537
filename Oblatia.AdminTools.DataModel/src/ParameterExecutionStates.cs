namespace Oblatia.AdminTools.DataModel;

public static class ParameterExecutionStates
{
    /// <summary>
    /// One state for many: Error if any is Error, else Success if any is Success, else Empty.
    /// </summary>
    public static ParameterExecutionState Summary(IEnumerable<ParameterExecutionState> states)
    {
        var all = states.ToArray();
        return all.Contains(ParameterExecutionState.Error) ? ParameterExecutionState.Error
            : all.Contains(ParameterExecutionState.Success) ? ParameterExecutionState.Success
            : ParameterExecutionState.Empty;
    }
}
