namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// The CE805M driver creates its channel through this library's factory.
/// </summary>
public interface IChannelLibrary : ILibrary, IHasSettings, ILocalizable, IRuntimeRequiredLibrary
{
    IChannelFactory GetChannelFactory();
}
