using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Object of the net (a site), which groups devices.
/// </summary>
public partial class AtNetObject : ObservableObject
{
    [ObservableProperty]
    private string _caption = string.Empty;

    public List<AtNetDevice> NetDevices { get; } = [];
}
