/*
 * Gives untyped get and set access to a visual property, plus a typed variant that raises change
 * notifications.
 */
using System.ComponentModel;

namespace Oblatia.AdminTools.DataModel.AbstractUI;

public interface IVisualProperty
{
    public object GetValue();
    public void SetValue(object value);
}

public interface IVisualProperty<TValue> : IVisualProperty, INotifyPropertyChanged
{
    public TValue Value { get; set; }
}
