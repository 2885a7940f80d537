namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// CE805M requires that this library's factory create a BiSyncProtocol.
/// </summary>
public interface IProtocolLibrary : ILibrary, IHasSettings, ILocalizable, IRuntimeRequiredLibrary
{
    ProtocolFactory GetProtocolFactory();
}
