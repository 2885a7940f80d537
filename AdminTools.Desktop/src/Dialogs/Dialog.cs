using AdminTools.Common;
using AdminTools.Common.Overlay;
using AdminTools.Common.Utils;
using Avalonia.Controls;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Dialogs;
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

    /// <summary>
    /// A library's confirmation dialog (its title and question) in the main window's overlay: true when
    /// the user confirms.
    /// </summary>
    public static Task<bool> Confirm(OverlayManager overlay, ConfirmationDialog dialog)
    {
        var answer = new TaskCompletionSource<bool>();
        var ok = new Button { Content = Strings.Ok };
        var cancel = new Button { Content = Strings.Cancel };
        ok.Click += (_, _) => { answer.TrySetResult(true); overlay.Hide(); };
        cancel.Click += (_, _) => overlay.Hide();
        overlay.SetOverlay(new StackPanel
        {
            Spacing = 8,
            Children =
            {
                new TextBlock { Text = dialog.Title, FontWeight = Avalonia.Media.FontWeight.Bold },
                new TextBlock { Text = dialog.Message, TextWrapping = Avalonia.Media.TextWrapping.Wrap },
                new StackPanel { Orientation = Avalonia.Layout.Orientation.Horizontal, Spacing = 8, Children = { ok, cancel } }
            }
        }, () => answer.TrySetResult(false));
        overlay.Show();
        return answer.Task;
    }
}
