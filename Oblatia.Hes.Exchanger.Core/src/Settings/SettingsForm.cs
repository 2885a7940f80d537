namespace Oblatia.Hes.Exchanger.Core;

/// <summary>
/// Groups of setting fields shown to the user. The editor calls UpdateForm after a value changes,
/// so the form can enable or hide fields that depend on it; by default that runs onReady.
/// onCancel is accepted for the forms that pass it; nothing in the program cancels a form.
/// </summary>
public class SettingsForm
{
    private readonly Action? _onReady;

    public SettingsForm(Action? onReady = null, Action? onCancel = null)
    {
        _onReady = onReady;
    }

    public string Title { get; set; } = string.Empty;

    public List<SettingsGroup> Groups { get; set; } = new();

    public virtual void UpdateForm() => _onReady?.Invoke();
}
