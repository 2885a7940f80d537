using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// One event journal of a device: its parameters (columns), whether the user selected it, the
/// state of its last reading and the records read.
/// </summary>
public class JournalDescription : ObservableObject
{
    private bool _isSelected;
    private bool _isOpen;
    private ParameterExecutionState _execState;
    private ObservableCollection<JournalRecord> _data = new();

    public string Symbol { get; set; } = "";
    public string Caption { get; set; } = "";

    /// <summary>
    /// Device versions that have the journal; empty means all.
    /// </summary>
    public string[] Versions { get; set; } = [];

    public ObservableCollection<JournalParameterDescription> Parameters { get; set; } = new();

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public bool IsOpen
    {
        get => _isOpen;
        set => SetProperty(ref _isOpen, value);
    }

    public ParameterExecutionState ExecState
    {
        get => _execState;
        set => SetProperty(ref _execState, value);
    }

    public ObservableCollection<JournalRecord> Data
    {
        get => _data;
        set => SetProperty(ref _data, value ?? new());
    }
}

/// <summary>
/// A parameter (column) of a journal; ValueConverter turns a raw value into its caption.
/// </summary>
public class JournalParameterDescription
{
    public string Symbol { get; set; } = "";
    public string Caption { get; set; } = "";
    public string[] Versions { get; set; } = [];

    [JsonIgnore]
    public Func<string, string>? ValueConverter { get; set; }
}

/// <summary>
/// One journal record: when it happened and its parameter values by parameter symbol.
/// </summary>
public class JournalRecord
{
    public DateTimeOffset? Fixed { get; set; }
    public Dictionary<string, RecordValue> Parameters { get; set; } = new();
}
