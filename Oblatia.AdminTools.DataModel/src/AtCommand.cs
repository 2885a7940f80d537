using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// A command a page offers (set time, activate a schedule...). The user selects it, and the
/// page's Exchange runs the selected commands.
/// </summary>
public class AtCommand : ObservableObject
{
    protected string _caption = "";
    private AtCommandState _state;
    private bool _isEnabled = true;
    private bool _visible = true;
    private bool _canExecute = true;

    public AtCommand(string symbol, AtCommandType type = AtCommandType.Default)
    {
        Symbol = symbol;
        Type = type;
    }

    public string Symbol { get; }

    /// <summary>
    /// Symbol under its older name.
    /// </summary>
    public string UniqueName => Symbol;

    public AtCommandType Type { get; }

    public string Caption
    {
        get => _caption;
        set => SetProperty(ref _caption, value);
    }

    public string Description { get; set; } = "";

    public byte[]? CommandIcon { get; set; }

    /// <summary>
    /// Button color as "#RRGGBB".
    /// </summary>
    public string? BackgroundColor { get; set; }

    public string? ForegroundColor { get; set; }

    /// <summary>
    /// The command can be run now (the view enables its button).
    /// </summary>
    public bool CanExecute
    {
        get => _canExecute;
        set => SetProperty(ref _canExecute, value);
    }

    public bool ShowInCommandPalette { get; set; } = true;

    /// <summary>
    /// The user must confirm the command in the dialog registered under ConfirmationDialogSymbol.
    /// </summary>
    public bool ConfirmationRequired { get; set; }

    public string? ConfirmationDialogSymbol { get; set; }

    public AtCommandState State
    {
        get => _state;
        set => SetProperty(ref _state, value);
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => SetProperty(ref _isEnabled, value);
    }

    public bool Visible
    {
        get => _visible;
        set => SetProperty(ref _visible, value);
    }

    public override string ToString() => Caption;
}
