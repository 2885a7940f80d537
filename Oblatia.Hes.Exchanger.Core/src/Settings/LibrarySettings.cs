namespace Oblatia.Hes.Exchanger.Core;

/// <summary>
/// A library's settings by symbol.
/// </summary>
public class LibrarySettings : Dictionary<string, Setting>
{
}
