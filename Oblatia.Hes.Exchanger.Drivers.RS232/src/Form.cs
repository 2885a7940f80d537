/*
 * Builds the RS232 driver's settings form. The constructor fills two groups: a common one with the
 * port name and baud rate, and an advanced one with framing, timeout, async and parity replacement
 * entries. Each entry pairs a symbol with a shared setting object from Global.LibrarySettings.
 * UpdateForm looks entries up by symbol and keeps the read and write timeout entries enabled only
 * while the UseAsync entry holds false.
 */
using System.Linq;

using Oblatia.Hes.Exchanger.Core;
using static Oblatia.Hes.Exchanger.Core.ExportUtils;

namespace Oblatia.Hes.Exchanger.Drivers.RS232;
internal sealed class Form : SettingsForm
{
    public Form(ICEStringLocalizer stringLocalizer) : base(onCancel: null)
    {
        Groups.Add(new()
        {
            Name = () => stringLocalizer["Settings_Common"],
            Decryptions =
            [
                new()
                {
                    // The port entry uses the literal symbol PortName, the same key
                    // Global.Settings uses for COMPortName, while every other entry uses nameof of
                    // its setting field; UpdateForm relies on these symbols being unique.
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = "PortName",
                    Setting = Global.LibrarySettings.COMPortName
                },
                new()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = nameof(Global.LibrarySettings.BaudRate),
                    Setting = Global.LibrarySettings.BaudRate
                }
            ]
        });
        Groups.Add(new()
        {
            Name = () => stringLocalizer["Settings_Advanced"],
            Decryptions =
            [
                new ()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = nameof(Global.LibrarySettings.Parity),
                    Setting = Global.LibrarySettings.Parity
                },
                new ()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = nameof(Global.LibrarySettings.DataBits),
                    Setting = Global.LibrarySettings.DataBits
                },
                new ()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = nameof(Global.LibrarySettings.StopBits),
                    Setting = Global.LibrarySettings.StopBits
                },
                new ()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = nameof(Global.LibrarySettings.UseAsync),
                    Setting = Global.LibrarySettings.UseAsync
                },
                new ()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = nameof(Global.LibrarySettings.ReadTimeOut),
                    Setting = Global.LibrarySettings.ReadTimeOut
                },
                new ()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = nameof(Global.LibrarySettings.WriteTimeOut),
                    Setting = Global.LibrarySettings.WriteTimeOut
                },
                new ()
                {
                    IsEnabled = true,
                    IsVisible = true,
                    Symbol = nameof(Global.LibrarySettings.ParityReplace),
                    Setting = Global.LibrarySettings.ParityReplace
                }
            ]
        });

        // Runs once here so the timeout entries start with their enabled state already matching
        // the UseAsync value.
        UpdateForm();
    }

    public override void UpdateForm()
    {
        // ToDictionary throws if two entries share a symbol, and the indexers below throw if a
        // symbol is absent. When UseAsync holds anything but a bool, such as the string "true",
        // the timeout entries keep their current state.
        var settings = Groups.SelectMany(_ => _.Decryptions).ToDictionary(_ => _.Symbol, _ => _);
        if (settings[nameof(Global.LibrarySettings.UseAsync)].Value is bool useAsync)
            settings[nameof(Global.LibrarySettings.ReadTimeOut)].IsEnabled = settings[nameof(Global.LibrarySettings.WriteTimeOut)].IsEnabled = !useAsync;
    }
}
