using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Oblatia.AdminTools.DataModel
{
    /// <summary>
    /// Интерфейс контейнеров - виджетов
    /// </summary>
    public interface ILayout : IDrawableWidget, INotifyPropertyChanged
    {
        /// <summary> Коллекция компонентов </summary>
        ObservableCollection<IDrawableWidget> Children { get; set; }
    }
}
