/*
 * Contract for a drawable widget that raises change notifications and keeps a read-only collection
 * of visual properties, set and read by property type.
 */
using Oblatia.AdminTools.DataModel.AbstractUI;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Oblatia.AdminTools.DataModel;

public interface IDrawableWidget
    : INotifyPropertyChanged,
    IWidget
{
    bool Visible { get; set; }

    bool IsEnabled { get; set; }

    ReadOnlyObservableCollection<IVisualProperty> Properties { get; }

    void SetProperty<TPropertyType, TValue>(TValue value)
        where TPropertyType : IVisualProperty<TValue>, new();

    void SetProperty(IVisualProperty property);

    object? GetPropertyValue(Type propertyType);

    /// <summary>
    /// Default forwards to the Type overload, so implementers need only write that one.
    /// </summary>
    object? GetPropertyValue<TPropertyType>() => GetPropertyValue(typeof(TPropertyType));
}
