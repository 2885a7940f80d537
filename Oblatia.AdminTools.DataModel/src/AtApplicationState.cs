using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// State of the running application: its culture and the device selected in the net.
/// </summary>
public partial class AtApplicationState : ObservableObject
{
    [ObservableProperty]
    private CultureInfo _cultureInfo = CultureInfo.CurrentUICulture;

    [ObservableProperty]
    private AtNetDevice? _selectedDevice;
}
