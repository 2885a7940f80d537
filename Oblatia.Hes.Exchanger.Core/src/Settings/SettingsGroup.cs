namespace Oblatia.Hes.Exchanger.Core;

public class SettingsGroup
{
    /// <summary>
    /// Caption, read on each display so it follows the culture.
    /// </summary>
    public Func<string> Name { get; set; } = () => string.Empty;

    public List<SettingFormDecryption> Decryptions { get; set; } = new();

    public bool IsVisible { get; set; } = true;
}
