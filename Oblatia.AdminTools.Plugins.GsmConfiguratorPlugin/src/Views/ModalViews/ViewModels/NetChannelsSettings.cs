/*
 * Edits the network channel settings of a GSM module configuration: working mode, server address
 * or domain, port and reconnection time. UpdateFromModel loads each value from a GsmModel by
 * header and index, then attaches ValidateWorkingMode to the selected mode so that the chosen mode
 * decides which parameters are sent. Validate reports the first failing parameter, and
 * ToggleSelection applies the send flag only to the parameters the current mode uses.
 */
using Avalonia;
using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Models;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;

public partial class NetChannelsSettings : ModulSettings
{
    [ObservableProperty]
    private string displayName = "Каналы связи";
    protected WorkingModeObject aun = new WorkingModeObject();
    private ModulParameter ipAddressOrDomain = new ModulParameter
    {
        Value = string.Empty,
        Header = (byte)GsmConfigHeaders.IpAddressOrDomain,
        Index = (int)GsmConfigHeaders.Index_1,
        Name = "Ip адрес/домен сервера",
        Validation = DataValidators.ValidationIpOrDns
    };

    /// <summary>
    /// Starts at 0, which is below the allowed range of 1 to 65535, so Validate fails on the port
    /// until a model value or a user entry replaces it.
    /// </summary>
    private ModulParameter port = new ModulParameter
    {
        Value = (UInt16)0,
        Header = (byte)GsmConfigHeaders.Port,
        Index = (int)GsmConfigHeaders.Index_1,
        Name = "Порт",
        Validation = o => DataValidators.ValidationInt(o, 0x1, 0xffff)
    };

    /// <summary>
    /// Defaults to 60, the lowest value its validator accepts.
    /// </summary>
    private ModulParameter connectionRetryTime = new ModulParameter
    {
        Value = (UInt16)60,
        Header = (byte)GsmConfigHeaders.ConnectionRetryTime,
        Index = (int)GsmConfigHeaders.Index_1,
        Name = "Время переподключения,c",
        Validation = o => DataValidators.ValidationInt(o, 60, 0xffff)
    };
    public WorkingModeObject WorkingMode
    {
        get => aun;
        set => SetProperty(ref aun, value);
    }
    public ModulParameter IpAddressOrDomain
    {
        get => ipAddressOrDomain;
        set => SetProperty(ref ipAddressOrDomain, value);
    }

    public ModulParameter Port
    {
        get => port;
        set => SetProperty(ref port, value);
    }

    public ModulParameter ConnectionRetryTime
    {
        get => connectionRetryTime;
        set => SetProperty(ref connectionRetryTime, value);
    }

    /// <summary>
    /// Attaches to the instances created by the field initializers, so observers of this object
    /// hear about edits made inside any of them.
    /// </summary>
    public NetChannelsSettings()
    {
        WorkingMode.PropertyChanged += PropChange;
        IpAddressOrDomain.PropertyChanged += PropChange;
        Port.PropertyChanged += PropChange;
        ConnectionRetryTime.PropertyChanged += PropChange;
    }

    private void PropChange(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Raises the notification under the handler's own name rather than a property name, which
        // signals that some nested value changed.
        OnPropertyChanged(nameof(PropChange));
    }

    public override System.ComponentModel.DataAnnotations.ValidationResult? Validate()
    {
        // Checks the address, then the port, then the retry time, and keeps the first result that
        // is not Success. For example, a valid address with port 0 yields the port's error.
        var result = new List<ValidationResult>()
        {
            IpAddressOrDomain.Validate(IpAddressOrDomain.Value),
            Port.Validate(Port.Value),
            ConnectionRetryTime.Validate(ConnectionRetryTime.Value),
        }
        .FirstOrDefault(x => x != ValidationResult.Success);
        if (result is not null) return result;
        return ValidationResult.Success;
    }

    /// <summary>
    /// Used for its side effect only, since it always returns Success. Mode text containing
    /// "Client" sends the address, port and retry time. Text containing only "Server" sends the
    /// port and retry time. Any other text sends none of the three.
    /// </summary>
    public ValidationResult? ValidateWorkingMode(object value)
    {
        var str = Convert.ToString(value);
        IpAddressOrDomain.IsToSend = str.Contains("Client");
        if (str.Contains("Client") || str.Contains("Server"))
        {
            Port.IsToSend = true;
            ConnectionRetryTime.IsToSend = true;
        }
        else
        {
            Port.IsToSend = false;
            ConnectionRetryTime.IsToSend = false;
        }
        return ValidationResult.Success;
    }
    public override void UpdateFromModel(GsmModelLib.ConfigJsonModel.GsmModel model, string locale)
    {
        SelectedForSend = true;
        WorkingMode.UpdateFromModel(model, locale);

        // Assigned after WorkingMode has loaded, so the hook sits on whichever selected-mode
        // object that load leaves in place.
        WorkingMode.SelectedWorkingMode.Validation = ValidateWorkingMode;

        // Each parameter is matched by header, then by a value with the same ShowIndex and the
        // expected type. If either is absent, the parameter keeps its current value.
        var prmIp = model.GetParametrs().FirstOrDefault(x => x.Header == IpAddressOrDomain.Header);
        if (prmIp != null)
        {
            var val = prmIp.GsmValues.FirstOrDefault(x => x.ShowIndex == IpAddressOrDomain.Index) as GsmValueString;
            if (val != null)
                IpAddressOrDomain.UpdateFromModel(val, locale);
        }

        var prmPort = model.GetParametrs().FirstOrDefault(x => x.Header == Port.Header);
        if (prmPort != null)
        {
            var val = prmPort.GsmValues.FirstOrDefault(x => x.ShowIndex == Port.Index) as GsmValueUInt16;
            if (val != null)
            {
                // The port and the retry time take their group caption from the model's title for
                // the locale, but the address does not.
                Port.GroupName = prmPort.Title[locale];
                Port.UpdateFromModel(val, locale);
            }
        }

        var prmConRetTime = model.GetParametrs().FirstOrDefault(x => x.Header == ConnectionRetryTime.Header);
        if (prmConRetTime != null)
        {
            var val = prmConRetTime.GsmValues.FirstOrDefault(x => x.ShowIndex == ConnectionRetryTime.Index) as GsmValueUInt16;
            if (val != null)
            {
                ConnectionRetryTime.GroupName = prmConRetTime.Title[locale];
                ConnectionRetryTime.UpdateFromModel(val, locale);
            }
        }
    }

    /// <summary>
    /// With a "Server" mode the address flag is left as it was. With neither mode, the port and
    /// retry flags are left as they were too.
    /// </summary>
    public override void ToggleSelection(bool selected)
    {
        WorkingMode.ToggleSelection(selected);
        
        var mode = Convert.ToString(WorkingMode.SelectedWorkingMode.Value);
        if (mode.Contains("Client"))
            IpAddressOrDomain.IsToSend = selected;

        if (mode.Contains("Client") || mode.Contains("Server"))
        {
            ConnectionRetryTime.IsToSend = selected;
            Port.IsToSend = selected;
        }
    }
}
