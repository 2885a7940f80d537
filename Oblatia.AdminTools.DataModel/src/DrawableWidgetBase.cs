using Oblatia.AdminTools.DataModel.AbstractUI;
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Base of every logical widget: visibility, enabled state, a caller tag and the visual properties
/// (margin, colors, sizes) that the view applies.
/// </summary>
public abstract class DrawableWidgetBase : ReactiveObject, IDrawableWidget
{
    /// <summary>
    /// The visual properties live in their own collection. Properties exposes it read-only, so
    /// changes go only through SetProperty.
    /// </summary>
    private readonly VisualPropertyCollection _properties = new();
    /// <summary>
    /// New widgets start visible and enabled.
    /// </summary>
    private bool _visible = true;
    private bool _isEnabled = true;
    private object _tag;

    public bool Visible
    {
        get => _visible;
        set => SetAndNotify(ref _visible, value);
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => SetAndNotify(ref _isEnabled, value);
    }

    /// <summary>
    /// Tag holds caller data and is not written to JSON.
    /// </summary>
    [JsonIgnore]
    public object Tag
    {
        get => _tag;
        set => SetAndNotify(ref _tag, value);
    }

    [JsonIgnore]
    public ReadOnlyObservableCollection<IVisualProperty> Properties => _properties.Properties;

    /// <summary>
    /// The property is named by its type, and the new() constraint lets the collection create it.
    /// </summary>
    public void SetProperty<TPropertyType, TValue>(TValue value) where TPropertyType : IVisualProperty<TValue>, new()
        => _properties.SetProperty<TPropertyType, TValue>(value);

    public void SetProperty(IVisualProperty property) => _properties.SetProperty(property);

    public object? GetPropertyValue(Type propertyType) => _properties.GetPropertyValue(propertyType);
}
