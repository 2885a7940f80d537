using CommunityToolkit.Mvvm.ComponentModel;
using System.Text.Json.Serialization;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Data of a table, journal or measurement page, with the state of its last exchange.
/// </summary>
public abstract class PageDataBase : ObservableObject
{
    private ParameterExecutionState _execState;

    public ParameterExecutionState ExecState
    {
        get => _execState;
        set => SetProperty(ref _execState, value);
    }

    /// <summary>
    /// ExecState under its older name.
    /// </summary>
    [JsonIgnore]
    public ParameterExecutionState ExecStates
    {
        get => ExecState;
        set => ExecState = value;
    }

    /// <summary>
    /// Copies what the user chose (period, selections) onto another data object of the same kind,
    /// e.g. from the page shown in the tree to the device's own page before an exchange.
    /// </summary>
    public virtual void CopySettingsTo(PageDataBase target)
    {
    }
}
