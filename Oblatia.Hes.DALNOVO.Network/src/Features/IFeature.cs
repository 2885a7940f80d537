namespace Oblatia.Hes.DALNOVO.Network.Features;

/// <summary>
/// Marker for anything kept in a feature collection and looked up by its type.
/// </summary>
public interface IFeature
{
}
