namespace Oblatia.Hes.Exchanger.Core;

/// <summary>
/// One field of a settings form: the setting it edits (by symbol), its current value and whether
/// it is shown and editable.
/// </summary>
public class SettingFormDecryption
{
    public string Symbol { get; set; } = string.Empty;

    public Setting Setting { get; set; } = null!;

    public object? Value { get; set; }

    public bool IsEnabled { get; set; }

    public bool IsVisible { get; set; }

    /// <summary>
    /// Display format of a numeric value (e.g. "X" for hex); null shows it as is.
    /// </summary>
    public string? ValueFormat { get; set; }
}
