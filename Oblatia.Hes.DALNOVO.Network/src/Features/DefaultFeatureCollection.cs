/*
 * Stores at most one feature per type, keyed by the generic type argument rather than the object's
 * runtime type, and bumps a revision number on each Add so callers can tell the set has changed.
 */
using System.Diagnostics.CodeAnalysis;

namespace Oblatia.Hes.DALNOVO.Network.Features;

public class DefaultFeatureCollection : IFeaturesCollection
{
    private readonly Dictionary<Type, IFeature> _features = new();

    private int _revision;
    public int Revision => _revision;
    
    public void Add<T>(T feature)
        where T : IFeature
    {
        // Adding again under the same type replaces the earlier feature and still bumps the
        // revision.
        _features[typeof(T)] = feature;
        Interlocked.Increment(ref _revision);
    }

    public bool Contains<T>() 
        where T : IFeature
        => _features.ContainsKey(typeof(T));

    [return: NotNull]
    public T Get<T>()
        where T : IFeature
    {
        if (Contains<T>())
        {
            return (T)_features[typeof(T)];
        }
        
        throw new Exception($"Feauter {typeof(T)} is not presented in feauter collection");
    }

    public IEnumerable<IFeature> GetFeatures()
        => _features.Values;
}
