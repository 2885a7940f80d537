using AdminTools.ViewModels;
using Avalonia.Headless.XUnit;

namespace Desktop.Tests;

public class DeviceProtocolChoiceTests
{
    /// <summary>
    /// The device form offers the protocols the device's UI library serves: a CE100 IEC 62056-21, a
    /// CE307 DLMS and SMP-M.
    /// </summary>
    [AvaloniaFact]
    public async Task TheDeviceFormOffersTheProtocolsItsLibraryServes()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var form = new DeviceFormViewModel(host.Vm.Net, (await host.Vm.Net.AddObject("Substation"))!, null);

        form.SelectedLibrary = form.Libraries.Single(x => x.Symbol == "DL_UI_CE100");
        Assert.Equal(["PROTO_IEC_62056_21"], form.ProtocolLibraries.Select(x => x.Symbol));

        form.SelectedLibrary = form.Libraries.Single(x => x.Symbol == "DL_UI_CE307");
        Assert.Equal(["PROTO_DLMS", "PROTO_SMP_M"], form.ProtocolLibraries.Select(x => x.Symbol).Order());
    }
}
