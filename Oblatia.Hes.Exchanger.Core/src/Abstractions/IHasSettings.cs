namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// A library configured by named settings; the form lays them out for editing.
/// </summary>
public interface IHasSettings
{
    IReadOnlyDictionary<string, Setting> Settings { get; }
    SettingsForm Form { get; }
}
