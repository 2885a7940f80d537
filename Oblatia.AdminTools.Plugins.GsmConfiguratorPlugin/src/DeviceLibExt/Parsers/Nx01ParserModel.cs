/*
 * Holds the latest text values reported for one device. Each value sits in a private backing field
 * behind a property whose setter stores it and then invokes the matching StateValueUpdated
 * callback, so subscribers see each change as it is made. Most values start as a localized no-data
 * string, while Error starts empty. UpdateValues pushes every current value, including the
 * inherited CCID, Ip, Ipv6 and Imei ones, to the subscribers at once. SetEmptyValues clears the
 * values through those same setters.
 */
using System.Collections.Generic;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers;

public class Nx01ParserModel : ParserModelBase
{
    /// <summary>
    /// These callbacks are public delegate fields, not events, so any holder can replace or invoke
    /// them. Each stays null until something assigns it, which is why every call uses ?.Invoke.
    /// </summary>
    public StateValueUpdated? OnIpDalnovoUpdated;
    public StateValueUpdated? OnEthernetModeUpdated;
    public StateValueUpdated? OnModulVersUpdated;
    public StateValueUpdated? OnDalnovoStateUpdated;
    public StateValueUpdated? OnGainIpUpdated;
    public StateValueUpdated? OnGprsStateUpdated;
    public StateValueUpdated? OnMQTTStateUpdated;
    public StateValueUpdated? OnLoaderStateUpdated;
    public StateValueUpdated? OnRegistrationStateUpdated;
    public StateValueUpdated? OnNetSignalUpdated;
    public StateValueUpdated? OnTransiverVersUpdated;
    public StateValueUpdated? OnErrorUpdated;
    public StateValueUpdated? OnAnntennStateStrUpdated;
    public StateValueUpdated? OnCurrentSimUpdated;
    public StateValueUpdated? OnHttpLoaderStateUpdated;

    /// <summary>
    /// Replays the current values to their callbacks without changing any of them, so a subscriber
    /// attached after the values were set still receives them. The CCID, IP, IPv6 and IMEI
    /// callbacks and values come from ParserModelBase. Callbacks that are still null are skipped.
    /// </summary>
    public void UpdateValues()
    {
        OnIpDalnovoUpdated?.Invoke(IpDalnovo);
        OnEthernetModeUpdated?.Invoke(EthernetMode);
        OnModulVersUpdated?.Invoke(ModulVers);
        OnDalnovoStateUpdated?.Invoke(DalnovoState);
        OnGainIpUpdated?.Invoke(GainIp);
        OnGprsStateUpdated?.Invoke(GprsState);
        OnMQTTStateUpdated?.Invoke(MQTTState);
        OnLoaderStateUpdated?.Invoke(LoaderState);
        OnRegistrationStateUpdated?.Invoke(RegistrationState);
        OnNetSignalUpdated?.Invoke(NetSignal);
        OnTransiverVersUpdated?.Invoke(TransiverVers);
        OnCCIDUpdated?.Invoke(CCID);
        OnIPUpdated?.Invoke(Ip);
        OnIPv6Updated?.Invoke(Ipv6);
        OnImeiUpdated?.Invoke(Imei);
        OnErrorUpdated?.Invoke(Error);
        OnAnntennStateStrUpdated?.Invoke(AnntennStateStr);
        OnCurrentSimUpdated?.Invoke(CurrentSim);
        OnHttpLoaderStateUpdated?.Invoke(HttpLoaderState);
    }

    /// <summary>
    /// Each assignment goes through a property setter, so for the 15 properties declared here every
    /// subscribed callback fires with an empty string. The values do not return to the no-data text
    /// set at construction.
    /// </summary>
    public void SetEmptyValues()
    {
        IpDalnovo = string.Empty;
        EthernetMode = string.Empty;
        ModulVers = string.Empty;
        DalnovoState = string.Empty;
        GainIp = string.Empty;
        GprsState = string.Empty;
        MQTTState = string.Empty;
        LoaderState = string.Empty;
        RegistrationState = string.Empty;
        NetSignal = string.Empty;
        TransiverVers = string.Empty;
        CCID = string.Empty;
        Ip = string.Empty;
        Ipv6 = string.Empty;
        Imei = string.Empty;
        Error = string.Empty;
        AnntennStateStr = string.Empty;
        CurrentSim = string.Empty;
        HttpLoaderState = string.Empty;
    }

    /// <summary>
    /// Looks up the localized text under the Lang_NoData key in the UsbGsmTools resources. Because
    /// the method is static, the field initializers below can call it, once per field for each new
    /// instance.
    /// </summary>
    private static string GetNoDataString()
    {
        return Main.GetString("Lang_NoData", ResourceSource.UsbGsmTools);
    }

    /// <summary>
    /// Only Error starts empty, so a fresh model reports no error. The other fields show the
    /// no-data text until a value is set.
    /// </summary>
    private string _Error = string.Empty;
    private string _GprsState = GetNoDataString();
    private string _MQTTState = GetNoDataString();
    private string _LoaderState = GetNoDataString();
    private string _RegistrationState = GetNoDataString();
    private string _NetSignal = GetNoDataString();
    private string _TransiverVers = GetNoDataString();
    private string _IpDalnovo = GetNoDataString();
    private string _EthernetMode = GetNoDataString();
    private string _GainIp = GetNoDataString();
    private string _ModulVers = GetNoDataString();
    private string _DalnovoState = GetNoDataString();
    private string _AnntennStateStr = GetNoDataString();
    private string _CurrentSim = GetNoDataString();
    private string _HttpLoaderState = GetNoDataString();

    /// <summary>
    /// Every property below follows this pattern: the backing field is written before the callback
    /// runs, so a callback that reads the property sees the new value. Setting the same value again
    /// still fires the callback, because there is no equality check.
    /// </summary>
    public string Error
    {
        get => _Error;
        set
        {
            _Error = value;
            OnErrorUpdated?.Invoke(value);
        }
    }

    public string GprsState
    {
        get => _GprsState;
        set
        {
            _GprsState = value;
            OnGprsStateUpdated?.Invoke(value);
        }
    }

    public string MQTTState
    {
        get => _MQTTState;
        set
        {
            _MQTTState = value;
            OnMQTTStateUpdated?.Invoke(value);
        }
    }

    public string LoaderState
    {
        get => _LoaderState;
        set
        {
            _LoaderState = value;
            OnLoaderStateUpdated?.Invoke(value);
        }
    }

    public string RegistrationState
    {
        get => _RegistrationState;
        set
        {
            _RegistrationState = value;
            OnRegistrationStateUpdated?.Invoke(value);
        }
    }

    public string NetSignal
    {
        get => _NetSignal;
        set
        {
            _NetSignal = value;
            OnNetSignalUpdated?.Invoke(value);
        }
    }

    public string TransiverVers
    {
        get => _TransiverVers;
        set
        {
            _TransiverVers = value;
            OnTransiverVersUpdated?.Invoke(value);
        }
    }

    public string IpDalnovo
    {
        get => _IpDalnovo;
        set
        {
            _IpDalnovo = value;
            OnIpDalnovoUpdated?.Invoke(value);
        }
    }

    public string EthernetMode
    {
        get => _EthernetMode;
        set
        {
            _EthernetMode = value;
            OnEthernetModeUpdated?.Invoke(value);
        }
    }

    public string GainIp
    {
        get => _GainIp;
        set
        {
            _GainIp = value;
            OnGainIpUpdated?.Invoke(value);
        }
    }

    public string ModulVers
    {
        get => _ModulVers;
        set
        {
            _ModulVers = value;
            OnModulVersUpdated?.Invoke(value);
        }
    }

    public string DalnovoState
    {
        get => _DalnovoState;
        set
        {
            _DalnovoState = value;
            OnDalnovoStateUpdated?.Invoke(value);
        }
    }

    public string AnntennStateStr
    {
        get => _AnntennStateStr;
        set
        {
            _AnntennStateStr = value;
            OnAnntennStateStrUpdated?.Invoke(value);
        }
    }

    public string CurrentSim
    {
        get => _CurrentSim;
        set
        {
            _CurrentSim = value;
            OnCurrentSimUpdated?.Invoke(value);
        }
    }

    public string HttpLoaderState
    {
        get => _HttpLoaderState;
        set
        {
            _HttpLoaderState = value;
            OnHttpLoaderStateUpdated?.Invoke(value);
        }
    }

    /// <summary>
    /// Created empty for each instance and exposed as a public field, so callers read and change
    /// the same list directly.
    /// </summary>
    public List<string> IncomingMessages = new List<string>();
}
