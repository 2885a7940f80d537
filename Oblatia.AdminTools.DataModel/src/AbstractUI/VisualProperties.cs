/*
 * Keeps at most one visual property per concrete runtime type. Each property is stored both in a
 * dictionary keyed by that type, for lookup, and in an observable list that is exposed read-only
 * for binding. Setting a property whose type is already present copies its value onto the stored
 * instance instead of replacing it, so the list keeps the original instance and its position.
 */
using System.Collections;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.Shared;

namespace Oblatia.AdminTools.DataModel.AbstractUI;

public struct Position(int x, int y)
{
    public readonly int X = x, Y = y;

    /// <summary>
    /// Uses one value for both coordinates: new Position(3) gives X = 3 and Y = 3.
    /// </summary>
    public Position(int pos) : this(pos, pos)
    {
    }
}

public sealed class VisualPropertyCollection : ReactiveObject, IEnumerable<IVisualProperty>
{
    private readonly Dictionary<Type, IVisualProperty> _propertiesMap = [];
    private readonly ObservableCollection<IVisualProperty> _properties = [];

    public VisualPropertyCollection()
    {
        // The read-only wrapper reflects later additions to _properties, so consumers see every
        // change but cannot add items themselves.
        Properties = new(_properties);
    }

    public ReadOnlyObservableCollection<IVisualProperty> Properties { get; }

    public void SetProperty<TPropertyType, TValue>(TValue value) where TPropertyType : IVisualProperty<TValue>, new()
    {
        var property = new TPropertyType { Value = value };
        SetProperty(property);
    }

    public void SetProperty(IVisualProperty property)
    {
        if (_propertiesMap.TryGetValue(property.GetType(), out var existingProperty))
        {
            existingProperty.SetValue(property.GetValue());
        }
        else
        {
            _propertiesMap[property.GetType()] = property;
            _properties.Add(property);
        }

        OnPropertyChanged(nameof(Properties));
    }

    public T? GetProperty<T>() where T : IVisualProperty
    {
        // Keys are the concrete runtime types of stored properties, so asking for a base or
        // interface type finds nothing and returns default.
        if (_propertiesMap.TryGetValue(typeof(T), out var property))
        {
            return (T)property;
        }

        return default;
    }

    public object? GetPropertyValue<TPropertyType>()
    {
        return GetPropertyValue(typeof(TPropertyType));
    }

    public object? GetPropertyValue(Type propertyType)
    {
        if (_propertiesMap.TryGetValue(propertyType, out var property))
        {
            return property.GetValue();
        }

        return null;
    }

    public IEnumerator<IVisualProperty> GetEnumerator() => _properties.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
