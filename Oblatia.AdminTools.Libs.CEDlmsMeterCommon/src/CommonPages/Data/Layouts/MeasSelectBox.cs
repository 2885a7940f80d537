using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Layouts
{
    /// <summary>
    /// Класс MeasSelectBox является компонентом выбора нескольких элементов (`CommonListBoxObject`).
    /// Расширяет стандартный `ParameterValue` для поддержки множественного выбора, синхронизируя его состояние с моделями (`IMeasurementSelectableItem`).
    /// </summary>
    public sealed class MeasSelectBox : ParameterValue
    {
        // Источников данных для выпадающего списка элементов, доступных для выбора
        private IEnumerable<IMeasurementSelectableItem> _items;

        // Флаг состояния синхронизации
        private bool _isUpdating;

        // Перечисление для указания направления синхронизации значений между моделью и представлением
        private enum SyncDirection
        {
            Model,
            View
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса с заданными элементами, через которые можно будет осуществлять выбор.
        /// </summary>
        /// <param name="items">Элементы, через которые можно осуществлять выбор.</param>
        public MeasSelectBox(IEnumerable<IMeasurementSelectableItem> items)
        {
            // _items must be set before SetSelectableItems runs, because that method first
            // unsubscribes from the current _items.
            _items = items;
            SetSelectableItems(_items);
            // Pushes the selection already present in the model into the widget Value.
            Sync(SyncDirection.View);
        }

        /// <summary>
        /// Переопределяет метод уведомления об изменении значения, переключая синхронизацию значений между моделью и представлением.
        /// </summary>
        /// <param name="oldValue">Старое значение.</param>
        /// <param name="newValue">Новое значение.</param>
        protected override void OnValueChanged(object oldValue, object newValue)
        {
            // A change made in the widget rewrites the Selected flags on the models.
            Sync(SyncDirection.Model);
        }

        /// <summary>
        /// Реагирует на изменение связанного объекта.
        /// Если измененное свойство, вызвавшее событие, называется "Selected", то в этом случае синхронизирует значения. Иначе - игнорирует событие.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументы события.</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to Selected matter here. Other property changes would cause needless
            // re-syncs.
            if (e.PropertyName == "Selected")
            {
                Sync(SyncDirection.View);
            }
        }

        /// <summary>
        /// Синхронизирует состояние выбранных элементов.
        /// </summary>
        /// <param name="direction">Направление синхронизации (Model или View).</param>
        private void Sync(SyncDirection direction)
        {
            // Writing Selected or Value inside Sync raises the same events that call Sync. This
            // flag stops that re-entry.
            if (_isUpdating) return;

            _isUpdating = true;
            try
            {
                switch (direction)
                {
                    case SyncDirection.Model:
                        // Every item is cleared first, so items missing from Value end up
                        // unselected. A null or non-array Value deselects everything.
                        foreach (var item in _items)
                        {
                            item.Selected = false;
                        }

                        foreach (var val in (Value as object[])?.ToArray() ?? [])
                        {
                            if (val is IMeasurementSelectableItem selectableItem)
                            {
                                selectableItem.Selected = true;
                            }
                        }
                        break;

                    case SyncDirection.View:
                        // Value is always set to a fresh object array. The Model branch reads it
                        // back as an array.
                        var selectedItems = _items
                            .Where(x => x.Selected)
                            .Cast<object>()
                            .ToArray();
                        Value = selectedItems;
                        break;
                }
            }
            finally
            {
                _isUpdating = false;
            }
        }

        /// <summary>
        /// Устанавливает источник данных для выпадающего списка. Также можно использовать для обновления источника данных.
        /// Предпочтительнее использовать <see cref="ObservableCollection{T}"/> для более высокой производительности при смене источника данных после его инициализации.
        /// </summary>
        /// <param name="items">Источник данных (элементы, через которые можно осуществлять выбор).</param>
        public void SetSelectableItems(IEnumerable<IMeasurementSelectableItem> items)
        {
            // Handlers are detached from the old items so that those items no longer drive this
            // widget.
            foreach (var item in _items)
            {
                item.PropertyChanged -= OnPropertyChanged;
            }

            _items = items;

            foreach (var item in _items)
            {
                item.PropertyChanged += OnPropertyChanged;
            }

            // The list box gets a snapshot copy of the items. Items added later will not appear
            // until this method is called again.
            Editor = Editor.CreateCommonListBoxObjectValue([.. items]);
            // The new source may carry a different selection, so the view is refreshed from it.
            Sync(SyncDirection.View);
        }
    }
}
