namespace Oblatia.AdminTools.Application.Shared;

/// <summary>
/// Texts of the core in the current culture, looked up by key; an unknown key gives the key itself.
/// </summary>
public interface ILocalizedStringsProvider
{
    string this[string key] { get; }
}
