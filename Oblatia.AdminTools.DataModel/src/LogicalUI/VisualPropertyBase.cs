/*
 * Typed visual properties for widgets. Each property class wraps one value of a fixed type and
 * raises change notifications through SetAndNotify. The extension methods set a property by
 * creating a new instance, storing the value in it and handing it to the widget. They read a
 * property by asking the widget for the value stored under the property's type.
 */
namespace Oblatia.AdminTools.DataModel.AbstractUI;

public static class VisualProperty
{
    /// <summary>
    /// Set creates a fresh property object on every call, so the widget receives a new instance
    /// each time rather than an update to an existing one.
    /// </summary>
    public static void Set<TProperty>(this IDrawableWidget widget, object value) where TProperty : IVisualProperty, new()
    {
        TProperty prop = new TProperty();
        prop.SetValue(value);
        widget.SetProperty(prop);
    }

    public static object Get<TProperty>(this IDrawableWidget widget) where TProperty : IVisualProperty => widget.GetPropertyValue(typeof(TProperty));
        
}

public class VisualPropertyBase<TValue> : ReactiveObject, IVisualProperty<TValue> 
{
    private TValue _value;
    public TValue Value
    {
        get => _value;
        set => this.SetAndNotify(ref _value, value);
    }
    public object GetValue() => Value;

    /// <summary>
    /// Null becomes default(TValue). Any other value must already be a TValue, because the cast
    /// does not convert; a boxed int passed to a double property throws InvalidCastException.
    /// </summary>
    public void SetValue(object value)
    {
        if (value is null)
        {
            Value = default;
            return;
        }
        Value = (TValue)value;
    }
}

public class Margin : VisualPropertyBase<Space> { }

public class Padding : VisualPropertyBase<Space> { }

public class BorderColor : VisualPropertyBase<Color> { }

public class BorderThiknes : VisualPropertyBase<Space> { }

public class CornerRadius : VisualPropertyBase<Space> { }

public class ForegroundColor : VisualPropertyBase<Color> { }

public class BackgroundColor : VisualPropertyBase<Color> { }

public class VerticalAlignment : VisualPropertyBase<VerticalAlignmentType> { }

public class HorizontalAlignment : VisualPropertyBase<HorizontalAlignmentType> { }

public class Width : VisualPropertyBase<double> { }

public class Height : VisualPropertyBase<double> { }

public class FontSize : VisualPropertyBase<double> { }
