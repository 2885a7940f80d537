/*
 * Content element that lays out its child elements in a given orientation. Orientation changes
 * raise property notifications, and Children is an observable collection.
 */
using Oblatia.AdminTools.DataModel.AbstractUI;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.DataModel.Notifications;

public class NotificationLayoutElement : NotificationContentElement
{
    private PanelOrientation _orientation;

    public PanelOrientation Orientation
    {
        get => _orientation;
        set => this.SetAndNotify(ref _orientation, value);
    }

    public ObservableCollection<NotificationContentElement> Children { get; set; } = [];
}
