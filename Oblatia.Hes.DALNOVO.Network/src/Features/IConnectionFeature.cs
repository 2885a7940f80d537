namespace Oblatia.Hes.DALNOVO.Network.Features;

/// <summary>
/// A feature that belongs to one connection.
/// </summary>
public interface IConnectionFeature : IFeature
{
}
