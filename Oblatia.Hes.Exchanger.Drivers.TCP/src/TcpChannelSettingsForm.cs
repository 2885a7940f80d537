/*
 * Builds the settings editor for the driver: one group holding a descriptor per channel setting,
 * each enabled, visible and seeded with that setting's default. The group name is a lambda, so it
 * is localized when read rather than when the form is built.
 */
using System.Collections.Generic;
using System.Linq;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Drivers.TCP.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.TCP;

public class TcpChannelSettingsForm : SettingsForm
{
    private readonly SettingsGroup _mainGroup;
    private IReadOnlyDictionary<string, SettingFormDecryption> _fields;

    public TcpChannelSettingsForm() : base(null)
    {
        // Keys and Symbol values must match the LibrarySettings keys, because the indexer lookups
        // here throw for a missing key when the form is created.
        _fields = new Dictionary<string, SettingFormDecryption>
        {
            {
                "CHAN_TYPE_TCP_OP_IP_ADDRESS",
                new SettingFormDecryption
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = "CHAN_TYPE_TCP_OP_IP_ADDRESS",
                    Value = Global.LibrarySettings["CHAN_TYPE_TCP_OP_IP_ADDRESS"].DefaultValue,
                    Setting = Global.LibrarySettings["CHAN_TYPE_TCP_OP_IP_ADDRESS"]
                }
            },
            {
                "CHAN_TYPE_TCP_OP_IP_PORT",
                new SettingFormDecryption
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = "CHAN_TYPE_TCP_OP_IP_PORT",
                    Value = Global.LibrarySettings["CHAN_TYPE_TCP_OP_IP_PORT"].DefaultValue,
                    Setting = Global.LibrarySettings["CHAN_TYPE_TCP_OP_IP_PORT"]
                }
            },
            {
                "CHAN_TYPE_TCP_OP_USE_7E1",
                new SettingFormDecryption
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = "CHAN_TYPE_TCP_OP_USE_7E1",
                    Value = Global.LibrarySettings["CHAN_TYPE_TCP_OP_USE_7E1"].DefaultValue,
                    Setting = Global.LibrarySettings["CHAN_TYPE_TCP_OP_USE_7E1"]
                }
            }
        };

        // Runs after _fields is filled, because CreateMainGroup copies its values into the group.
        _mainGroup = CreateMainGroup();

        Groups = [_mainGroup];
    }

    public override void UpdateForm()
    {
    }

    /// <summary>
    /// The descriptor list is a snapshot of _fields.Values taken when the group is made, so the
    /// group keeps the same descriptor objects even if _fields is later replaced.
    /// </summary>
    private SettingsGroup CreateMainGroup()
    {
        return new SettingsGroup
        {
            Name = () => Global.GetLocalized(nameof(Resources.Settings_Common)),
            Decryptions = _fields.Values.ToList()
        };
    }
}
