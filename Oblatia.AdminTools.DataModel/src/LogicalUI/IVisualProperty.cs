using System.ComponentModel;

namespace Oblatia.AdminTools.DataModel.LogicalUI
{
    /// <summary>
    /// Интерфейс свойств виджета
    /// </summary>
    public interface IVisualProperty
    {
        /// <summary>
        /// Для связывания только общими объектами с применением Boxing и Unboxin
        /// </summary>
        /// <remarks>
        ///   ООП дизайн библиотеки времен .Net-2.0
        /// </remarks>
        object GetValue();
        /// <summary>
        /// The value is boxed; implementations must cast it to their own value type.
        /// </summary>
        void SetValue(object value);
    }

    public interface IVisualProperty<TValue> : IVisualProperty, INotifyPropertyChanged
    {
        /// <summary>
        /// The typed Value and the untyped GetValue/SetValue expose the same data.
        /// </summary>
        TValue Value { get; set; }
    }
}
