/*
 * Builds a settings form from three groups of entries: common (IP address, port, 7E1 flag), device
 * (serial number, system address) and server (user name, password). Each entry starts enabled,
 * visible and holding its definition's default value. UpdateForm then enables or disables the
 * second device entry depending on whether the first device entry holds a non-empty string.
 */
using Oblatia.Hes.Exchanger.Core;

using G = Oblatia.Hes.Exchanger.Drivers.DALNOVO;

namespace Oblatia.Hes.Exchanger.Drivers.DALNOVO;

public class DALNOVOSettingsForm : SettingsForm
{
    /// <summary>
    /// Only _device is read again after the constructor, by UpdateForm; the other two fields just
    /// keep the groups.
    /// </summary>
    private readonly SettingsGroup _main;
    private readonly SettingsGroup _device;
    private readonly SettingsGroup _server;

    public DALNOVOSettingsForm() : base(null)
    {
        // Name is a delegate, so the resource text is looked up each time it is called rather than
        // captured once here.
        _main = new SettingsGroup
        {
            Name = () => Properties.Resources.Settings_Common,
            Decryptions =
            [
                new()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = "CHAN_TYPE_DALNOVO_OP_IP_ADDRESS",
                    Value = G.SettingsDefinitions.ServiceIpAddress.DefaultValue,
                    Setting = G.SettingsDefinitions.ServiceIpAddress
                },
                new()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = "CHAN_TYPE_DALNOVO_OP_IP_PORT",
                    Value = G.SettingsDefinitions.ServerPort.DefaultValue,
                    Setting = G.SettingsDefinitions.ServerPort
                },
                new()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = "CHAN_TYPE_DALNOVO_OP_USE_7E1",
                    Value = G.SettingsDefinitions.Use7e1.DefaultValue,
                    Setting = G.SettingsDefinitions.Use7e1
                }
            ]
        };

        _device = new()
        {
            Name = () => Properties.Resources.Settings_Device,
            Decryptions =
            [
                new()
                {
                    // UpdateForm reaches these two entries by index 0 and 1, so reordering them
                    // changes which entry gets toggled, and removing one makes that indexing
                    // throw.
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = "CHAN_TYPE_DALNOVO_OP_DEVICE_SERIAL_NUMBER",
                    Value = G.SettingsDefinitions.DeviceSerialNumber.DefaultValue,
                    Setting = G.SettingsDefinitions.DeviceSerialNumber
                },
                new()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = "CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS",
                    Value = G.SettingsDefinitions.DeviceSystemAddress.DefaultValue,
                    Setting = G.SettingsDefinitions.DeviceSystemAddress
                }
            ]
        };

        _server = new()
        {
            Name = () => Properties.Resources.Settings_Server,
            Decryptions =
            [
                new()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = "CHAN_TYPE_DALNOVO_OP_SERVER_USER_NAME",
                    Value = G.SettingsDefinitions.ServerUserName.DefaultValue,
                    Setting = G.SettingsDefinitions.ServerUserName
                },
                new()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = "CHAN_TYPE_DALNOVO_OP_SERVER_PASSWORD",
                    Value = G.SettingsDefinitions.ServerPassword.DefaultValue,
                    Setting = G.SettingsDefinitions.ServerPassword
                }
            ]
        };

        // Groups receives common, server, device in that order, which differs from the order of
        // construction.
        Groups.Add(_main);
        Groups.Add(_server);
        Groups.Add(_device);
    }

    public override void UpdateForm()
    {
        // as string yields null for a non-string value, so null, non-string or empty input all
        // enable the second entry; "" enables it, while "12345" disables it.
        var serviceIpAddress = _device.Decryptions[0].Value as string;
        _device.Decryptions[1].IsEnabled = serviceIpAddress == null || serviceIpAddress.Length == 0;
    }
}
