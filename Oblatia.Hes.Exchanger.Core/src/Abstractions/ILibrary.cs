namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// A loadable library (channel, protocol, device or device UI), found and keyed by its Symbol.
/// </summary>
public interface ILibrary
{
    string Symbol { get; }
    string TagDesc { get; }
    CeVersion Version { get; }
    string Name { get; }
    string Description { get; }
    byte[] LibraryIcon { get; }
}
