/*
 * Opens the GSM configuration window as a non-blocking window centred over the desktop
 * application's main window. Invoking it does nothing unless the app uses a classic desktop
 * lifetime with a main window. If a window is already loaded, it shows an error instead. Otherwise
 * it prepares GSM models for the current module type, both plugin-wide and for the storage of the
 * selected tree device. It then creates, positions and shows a new window and keeps it in the
 * plugin's Modal.
 */
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Properties;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

using Oblatia.AdminTools.Application.Shared.Entities.Device;

using System;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Commands
{
    internal class ShowGsmModalCommand : PluginCommandBase
    {
        public ShowGsmModalCommand(PluginBase plugin) : base(plugin)
        {
        }

        public void SetCaptions(CultureInfo culture)
        {
            // A null culture falls back to Main.CurrentCulture.
            Caption = Resources.ResourceManager.GetString("ModalMenuButtonCaption", culture ?? Main.CurrentCulture);
        }

        public override async Task InvokeAsync(object context, CancellationToken cancellationToken = default)
        {
            if (Avalonia.Application.Current?.ApplicationLifetime is not IClassicDesktopStyleApplicationLifetime
                    lifetime) return;
            Window mainWindow = lifetime.MainWindow;
            if (mainWindow != null)
            {

                var mainPlugin = Plugin as Main;


                // Only a still-loaded window blocks opening. An earlier window that is no longer
                // loaded gets replaced.
                if (mainPlugin.Modal != null && mainPlugin.Modal.IsLoaded)
                {
                    await mainPlugin.Shell.ShowMessageWindow(Main.GetString("UsbModalDuplicateError", ResourceSource.UsbGsmTools), MessageType.Error);
                    return;
                }



                // The plugin-wide model is loaded only when the data flag for the current module
                // type is set.
                if (mainPlugin?.IsModuleDataExists[Main.CurrentModuleType] ?? false)
                {
                    Main.GetGsmModel(Main.CurrentModuleType);
                }

                if (mainPlugin?.Shell.Core.RootState
                        .SelectedDevice is AtNetDeviceImpl currentTreeDevice)
                {
                    // The storage is matched by comparing its GUID string with the device Id's
                    // ToString. If none matches, no node model is loaded.
                    Main.DeviceNodeStorages.FirstOrDefault(x => x.GUID == currentTreeDevice.Id
                        .ToString())?.GetGsmModel(Main.CurrentModuleType);
                }

                mainPlugin.Modal = new GsmModalView(mainWindow, mainPlugin.Logger);
                // Example: main Y=100, height 800, window height 400 gives 100+(800−400)/2=300.
                // The value is floored before the int conversion.
                var y = Math.Floor(mainWindow.Position.Y + (mainWindow.Height - mainPlugin.Modal.Height) / 2);
                double x = Math.Floor(mainWindow.Position.X + (mainWindow.Width - mainPlugin.Modal.Width) / 2);
                mainPlugin.Modal.Position = new Avalonia.PixelPoint(Convert.ToInt32(x), Convert.ToInt32(y));
                mainPlugin.Modal.Show();
            }
        }
    }
}
