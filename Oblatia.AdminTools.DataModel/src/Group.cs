using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// A titled group of parameters on a page; shown as a list or, with ShowTable, as a table whose
/// value columns are titled by ParValueCaptions.
/// </summary>
public class Group : ObservableObject
{
    private string _caption = "";
    private bool _visible = true;
    private bool _editable = true;
    private bool _checkAll;
    private bool _expanded = true;
    private ObservableCollection<Parameter> _parameters = new();
    private IReadOnlyList<string> _errors = [];

    public string Symbol { get; set; } = "";

    public string Caption
    {
        get => _caption;
        set => SetProperty(ref _caption, value);
    }

    public bool Visible
    {
        get => _visible;
        set => SetProperty(ref _visible, value);
    }

    public bool Editable
    {
        get => _editable;
        set => SetProperty(ref _editable, value);
    }

    public bool CheckAll
    {
        get => _checkAll;
        set => SetProperty(ref _checkAll, value);
    }

    /// <summary>
    /// The group is shown unfolded on its page (kept in the device's visual state).
    /// </summary>
    public bool Expanded
    {
        get => _expanded;
        set => SetProperty(ref _expanded, value);
    }

    public bool ShowTable { get; set; }

    /// <summary>
    /// Parameters are shown grouped by their RelationKey.
    /// </summary>
    public bool ParametersGrouping { get; set; }

    /// <summary>
    /// Error if any parameter failed, Success if any succeeded, else Empty.
    /// </summary>
    public ParameterExecutionState ExecState => ParameterExecutionStates.Summary(Parameters.Select(x => x.ExecState));
    public bool ShowTitle { get; set; } = true;
    public bool CheckBoxShow { get; set; } = true;

    /// <summary>
    /// Titles of the value columns when the group is shown as a table.
    /// </summary>
    public List<string>? ParValueCaptions { get; set; }

    public string? ParameterCaptionColumnName { get; set; }

    /// <summary>
    /// Optional widgets shown above and below the parameters.
    /// </summary>
    public IDrawableWidget? Toolbar { get; set; }
    public IDrawableWidget? Footer { get; set; }

    /// <summary>
    /// Tags linking the group to device objects (e.g. the OBIS of the state it reads).
    /// </summary>
    public ObservableCollection<Tag> Tags { get; set; } = new();

    /// <summary>
    /// The group's current input errors (e.g. duplicate table rows), replaced on each check; the
    /// page shows them under the group.
    /// </summary>
    public IReadOnlyList<string> Errors => _errors;

    public void SetErrors(params string[] errors) => SetProperty(ref _errors, errors, nameof(Errors));

    public ObservableCollection<Parameter> Parameters
    {
        get => _parameters;
        set
        {
            SetProperty(ref _parameters, value ?? new());
            foreach (var parameter in _parameters)
                parameter.GroupObj = this;
        }
    }
}
