namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Состояние команды.
/// </summary>
public enum AtCommandState
{
    /// <summary>
    /// Zero value: the command is neither selected nor processing.
    /// </summary>
    Default = 0,

    /// <summary>
    /// Команда выбрана для выполнения.
    /// </summary>
    SelectedExecution,

    /// <summary>
    /// Команда выполняется в данный момент
    /// </summary>
    Processing,
    // Names callers use for the members above.
    Selected = SelectedExecution, Enabled = SelectedExecution, Edited = SelectedExecution,
    Applied = SelectedExecution, On = SelectedExecution, Execution = SelectedExecution,
    Executing = Processing,
    Ok = Default, Success = Default, Initial = Default, Init = Default
}
