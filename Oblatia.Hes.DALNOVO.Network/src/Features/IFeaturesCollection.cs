/*
 * A feature accessor that also lets new features be registered by type.
 */
using Oblatia.Hes.DALNOVO.Network.Abstractions;

namespace Oblatia.Hes.DALNOVO.Network.Features;

public interface IFeaturesCollection : IFeatureAccessor
{
    void Add<T>(T feature) where T : IFeature;
}
