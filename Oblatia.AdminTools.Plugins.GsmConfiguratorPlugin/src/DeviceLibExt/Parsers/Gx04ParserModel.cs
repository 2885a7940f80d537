/*
 * Holds a Gx04 device's latest status readings as strings and passes each change to an optional
 * callback for that value. Every property setter here stores its value and then invokes the
 * matching callback, so code that writes a value never has to notify separately. UpdateValues
 * replays all current values, including the inherited CCID, Ip, Ipv6 and Imei, to any attached
 * callbacks. SetEmptyValues blanks every value through the same setters, so each callback declared
 * here fires once with an empty string.
 */
using System.Collections.Generic;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers;

public class Gx04ParserModel : ParserModelBase
{

    /// <summary>
    /// Each reading starts as the localized no-data text, fetched once per field when the instance
    /// is built, so a listener gets that text until a real value is written.
    /// </summary>
    private string _SimBalance = GetNoDataString();
    private string _CurrentFreq = GetNoDataString();
    private string _MeterState = GetNoDataString();
    private string _CsdState = GetNoDataString();
    private string _TcpConnect = GetNoDataString();
    /// <summary>
    /// Error alone starts empty rather than with the no-data text, so a fresh model reports no
    /// error text.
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

    /// <summary>
    /// These are plain delegate fields, not events. A null field means no listener and is skipped
    /// by the ?. calls below. Assigning a field replaces any earlier listener.
    /// </summary>
    public StateValueUpdated OnIpDalnovoUpdated;
    public StateValueUpdated OnEthernetModeUpdated;
    public StateValueUpdated OnModulVersUpdated;
    public StateValueUpdated OnDalnovoStateUpdated;
    public StateValueUpdated OnGainIpUpdated;
    public StateValueUpdated OnGprsStateUpdated;
    public StateValueUpdated OnMQTTStateUpdated;
    public StateValueUpdated OnLoaderStateUpdated;
    public StateValueUpdated OnRegistrationStateUpdated;
    public StateValueUpdated OnNetSignalUpdated;
    public StateValueUpdated OnTransiverVersUpdated;
    public StateValueUpdated OnErrorUpdated;
    public StateValueUpdated OnTcpConnectUpdated;
    public StateValueUpdated OnCsdStateUpdated;
    public StateValueUpdated OnMeterStateUpdated;
    public StateValueUpdated OnCurrentFreqUpdated;
    public StateValueUpdated OnSimBalanceUpdated;
    public List<string> IncomingMessages = new List<string> { };

    /// <summary>
    /// Calls every callback with the current value without changing any state. This reaches
    /// listeners attached after values were set, since setters only notify on later writes. The
    /// calls run in the order listed, so a listener sees the values ahead of it already delivered.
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
        // CCID, Ip, Ipv6, Imei and their callbacks are not declared in this class; they come from
        // ParserModelBase.
        OnCCIDUpdated?.Invoke(CCID);
        OnIPUpdated?.Invoke(Ip);
        OnIPv6Updated?.Invoke(Ipv6);
        OnImeiUpdated?.Invoke(Imei);
        OnErrorUpdated?.Invoke(Error);
        OnTcpConnectUpdated?.Invoke(TcpConnect);
        OnCsdStateUpdated?.Invoke(CsdState);
        OnMeterStateUpdated?.Invoke(MeterState);
        OnCurrentFreqUpdated?.Invoke(CurrentFreq);
        OnSimBalanceUpdated?.Invoke(SimBalance);
    }

    /// <summary>
    /// Writes through the properties rather than the backing fields so listeners learn of the
    /// reset. Writing the fields directly would leave listeners holding the old readings.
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
        // The four inherited values are cleared here as well, so after a reset none of the
        // readings keeps its earlier text.
        CCID = string.Empty;
        Ip = string.Empty;
        Ipv6 = string.Empty;
        Imei = string.Empty;
        Error = string.Empty;
        TcpConnect = string.Empty;
        CsdState = string.Empty;
        MeterState = string.Empty;
        CurrentFreq = string.Empty;
        SimBalance = string.Empty;
    }
    /// <summary>
    /// Static, so the field initializers above can call it before any constructor body runs. The
    /// text is looked up under the Lang_NoData key from the UsbGsmTools resource source.
    /// </summary>
    private static string GetNoDataString()
    {
        return Main.GetString("Lang_NoData", ResourceSource.UsbGsmTools);
    }
    /// <summary>
    /// Every property below follows the same pattern: the setter stores the value, then calls its
    /// callback with it. There is no equality check, so writing the same value twice notifies
    /// twice, and null is stored and passed on unchanged.
    /// </summary>
    public string SimBalance
    {
        get { return _SimBalance; }
        set
        {
            _SimBalance = value;
            OnSimBalanceUpdated?.Invoke(value);
        }
    }
    public string CurrentFreq
    {
        get { return _CurrentFreq; }
        set
        {
            _CurrentFreq = value;
            OnCurrentFreqUpdated?.Invoke(value);
        }
    }

    public string MeterState
    {
        get { return _MeterState; }
        set
        {
            _MeterState = value;
            OnMeterStateUpdated?.Invoke(value);
        }
    }

    public string CsdState
    {
        get { return _CsdState; }
        set
        {
            _CsdState = value;
            OnCsdStateUpdated?.Invoke(value);
        }
    }

    public string TcpConnect
    {
        get { return _TcpConnect; }
        set
        {
            _TcpConnect = value;
            OnTcpConnectUpdated?.Invoke(value);
        }
    }

    /// <summary>
    /// SetEmptyValues sets Error to an empty string, which equals its initial value, so after a
    /// reset Error looks the same as on a fresh model.
    /// </summary>
    public string Error
    {
        get { return _Error; }
        set
        {
            _Error = value;
            OnErrorUpdated?.Invoke(value);
        }
    }

    public string GprsState
    {
        get { return _GprsState; }
        set
        {
            _GprsState = value;
            OnGprsStateUpdated?.Invoke(value);
        }
    }

    public string MQTTState
    {
        get { return _MQTTState; }
        set
        {
            _MQTTState = value;
            OnMQTTStateUpdated?.Invoke(value);
        }
    }

    public string LoaderState
    {
        get { return _LoaderState; }
        set
        {
            _LoaderState = value;
            OnLoaderStateUpdated?.Invoke(value);
        }
    }

    public string RegistrationState
    {
        get { return _RegistrationState; }
        set
        {
            _RegistrationState = value;
            OnRegistrationStateUpdated?.Invoke(value);
        }
    }

    public string NetSignal
    {
        get { return _NetSignal; }
        set
        {
            _NetSignal = value;
            OnNetSignalUpdated?.Invoke(value);
        }
    }

    public string TransiverVers
    {
        get { return _TransiverVers; }
        set
        {
            _TransiverVers = value;
            OnTransiverVersUpdated?.Invoke(value);
        }
    }

    public string IpDalnovo
    {
        get { return _IpDalnovo; }
        set
        {
            _IpDalnovo = value;
            OnIpDalnovoUpdated?.Invoke(value);
        }
    }

    public string EthernetMode
    {
        get { return _EthernetMode; }
        set
        {
            _EthernetMode = value;
            OnEthernetModeUpdated?.Invoke(value);
        }
    }

    public string GainIp
    {
        get { return _GainIp; }
        set
        {
            _GainIp = value;
            OnGainIpUpdated?.Invoke(value);
        }
    }

    public string ModulVers
    {
        get { return _ModulVers; }
        set
        {
            _ModulVers = value;
            OnModulVersUpdated?.Invoke(value);
        }
    }

    public string DalnovoState
    {
        get { return _DalnovoState; }
        set
        {
            _DalnovoState = value;
            OnDalnovoStateUpdated?.Invoke(value);
        }
    }
}
