/*
 * Avalonia code-behind that asks its SettingsViewModel to refresh the serial port list each time
 * the ports drop-down opens.
 */
using System;
using Avalonia.Controls;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class ConnectionSettingsControl : UserControl
{
    public ConnectionSettingsControl()
    {
        InitializeComponent();
    }

    private void Binding(object sender, EventArgs e)
    {
    }

    private void Ports_DropDownOpened(object sender, EventArgs e)
    {
        // When the DataContext is null or not a SettingsViewModel, the pattern match fails and the
        // list stays as it is.
        if (this.DataContext is SettingsViewModel viewModel)
        {
            viewModel.UpdateSerialPorts();
        }
    }
}
