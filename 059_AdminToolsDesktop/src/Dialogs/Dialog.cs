using AdminTools.Common;
using AdminTools.Common.Utils;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.PluginShell;

namespace AdminTools.Dialogs;

public static class Dialog
{
    /// <summary>
    /// The devices an exchange of the net runs on: those checked for net exchanges, else the selected
    /// device. When there are none the user is warned and the list is empty.
    /// </summary>
    public static async Task<List<AtNetDevice>?> DevicesExchangeWarningShow(AtNetDevice? selectedDevice, AtNet? net)
    {
        var devices = net?.Objects.SelectMany(x => x.NetDevices).Where(x => x.CheckedInNetMode).ToList() ?? [];
        if (devices.Count == 0 && selectedDevice is not null)
            devices.Add(selectedDevice);
        if (devices.Count == 0 && Avalonia.Application.Current?.ApplicationLifetime.GetMainViewModel() is { } main)
            await main.Services.GetRequiredService<IMessageWindowProvider>().ShowMessage(Strings.NoDevicesForExchange, MessageType.Warning);
        return devices;
    }
}
