using AdminTools.Panels.NetTree;
using AdminTools.ViewModels;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;

namespace Desktop.Tests;

public class DeviceFormTests
{
    [AvaloniaFact]
    public async Task TheDeviceLibraryChoiceShowsTheLibrarysNameAndSymbol()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var netObject = await host.Vm.Net.AddObject("Substation");
        var form = new DeviceFormViewModel(host.Vm.Net, netObject!, null);
        form.SelectedLibrary = form.Libraries.Single(x => x.Symbol == "DL_UI_CE100");
        var window = new Window { Content = NetForms.DeviceForm(form) };
        window.Show();
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();

        var combo = window.GetVisualDescendants().OfType<ComboBox>().First(x => x.SelectedItem == form.SelectedLibrary);
        var shown = combo.GetVisualDescendants().OfType<TextBlock>().Select(x => x.Text).ToList();
        Assert.Contains($"{form.SelectedLibrary.Name} (DL_UI_CE100)", shown);
    }
}
