using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// The whole net: its objects, each with its devices.
/// </summary>
public class AtNet : IGetSingleInstance<AtNet>
{
    public ObservableCollection<AtNetObject> Objects { get; } = [];
}
