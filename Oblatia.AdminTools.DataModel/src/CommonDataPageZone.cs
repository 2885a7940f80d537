using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// A zone of a table page (its toolbar) holding widgets in order.
/// </summary>
public class CommonDataPageZone<T>
{
    public ObservableCollection<T> Values { get; set; } = new();
}
