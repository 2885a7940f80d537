/*
 * A captioned, selectable item that notifies listeners when its properties change.
 */
using System.ComponentModel;

namespace Oblatia.AdminTools.DataModel;

public interface IMeasurementSelectableItem : INotifyPropertyChanged
{
    public string Caption { get; set; }
    public bool Selected { get; set; }
}
