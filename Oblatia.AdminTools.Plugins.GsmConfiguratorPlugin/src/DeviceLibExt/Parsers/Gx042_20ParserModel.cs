/*
 * Holds the latest text values of a modem's state and pushes each change to whoever registered a
 * callback for it. Every property setter stores the value, then invokes its matching callback.
 * UpdateValues replays all stored values through the callbacks without changing them.
 * SetEmptyValues blanks them, and each blanking notifies through the setters. Most fields start
 * with a localized no-data text until real values are assigned.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers
{
    using System.Collections.Generic;
    using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

    /// <summary>
    /// Gx042_20 parser model implementation.
    /// Provides observable properties for cellular modem state with notification callbacks.
    /// </summary>
    public class Gx042_20ParserModel : ParserModelBase
    {
        /// <summary>
        /// Error starts empty rather than with the no-data text, so a new model reports no error
        /// while the other fields read as having no data yet.
        /// </summary>
        private string _Error = string.Empty;
        private string _MQTTState = GetNoDataString();
        private string _LoaderState = GetNoDataString();
        private string _TransiverVers = GetNoDataString();
        private string _IpDalnovo = GetNoDataString();
        private string _EthernetMode = GetNoDataString();
        private string _GainIp = GetNoDataString();
        private string _ModulVers = GetNoDataString();
        private string _DalnovoState = GetNoDataString();
        private string _GprsState = GetNoDataString();
        private string _CsdState = GetNoDataString();
        private string _RegistrationState = GetNoDataString();
        private string _CurrentFreq = GetNoDataString();
        private string _NetSignal = GetNoDataString();
        /// <summary>
        /// A plain public list: neither UpdateValues nor SetEmptyValues reads or clears it.
        /// </summary>
        public List<string> IncomingMessages = new();

        // Callbacks for state notifications
        public StateValueUpdated? OnGprsStateUpdated;
        public StateValueUpdated? OnCsdStateUpdated;
        public StateValueUpdated? OnRegistrationStateUpdated;
        public StateValueUpdated? OnCurrentFreqUpdated;
        public StateValueUpdated? OnNetSignalUpdated;
        /// <summary>
        /// No setter in this class invokes this callback; in this class it fires only from
        /// UpdateValues, with the value of Ip.
        /// </summary>
        public StateValueUpdated? OnIPUpdated;
        public StateValueUpdated? OnIpDalnovoUpdated;
        public StateValueUpdated? OnEthernetModeUpdated;
        public StateValueUpdated? OnModulVersUpdated;
        public StateValueUpdated? OnDalnovoStateUpdated;
        public StateValueUpdated? OnGainIpUpdated;
        public StateValueUpdated? OnMQTTStateUpdated;
        public StateValueUpdated? OnLoaderStateUpdated;
        public StateValueUpdated? OnTransiverVersUpdated;
        public StateValueUpdated? OnErrorUpdated;

        /// <summary>
        /// Notifies subscribers of all current values by invoking their callbacks.
        /// </summary>
        public void UpdateValues()
        {
            // Setters notify only at the moment of assignment, so a callback attached after values
            // were set learns them only through this replay. Callbacks fire in this order, and any
            // unset callback is skipped.
            OnIpDalnovoUpdated?.Invoke(IpDalnovo);
            OnEthernetModeUpdated?.Invoke(EthernetMode);
            OnModulVersUpdated?.Invoke(ModulVers);
            OnDalnovoStateUpdated?.Invoke(DalnovoState);
            OnGainIpUpdated?.Invoke(GainIp);
            OnGprsStateUpdated?.Invoke(GprsState);
            OnMQTTStateUpdated?.Invoke(MQTTState);
            OnLoaderStateUpdated?.Invoke(LoaderState);
            OnTransiverVersUpdated?.Invoke(TransiverVers);
            OnCCIDUpdated?.Invoke(CCID);
            OnIPv6Updated?.Invoke(Ipv6);
            OnImeiUpdated?.Invoke(Imei);
            OnErrorUpdated?.Invoke(Error);
            OnCsdStateUpdated?.Invoke(CsdState);
            OnRegistrationStateUpdated?.Invoke(RegistrationState);
            OnCurrentFreqUpdated?.Invoke(CurrentFreq);
            OnNetSignalUpdated?.Invoke(NetSignal);
            OnIPUpdated?.Invoke(Ip);
        }

        /// <summary>
        /// Resets all values to empty strings.
        /// </summary>
        public void SetEmptyValues()
        {
            // Each assignment runs through its setter, so every attached callback is called with
            // an empty string here, and no UpdateValues call is needed afterward. The values
            // become blank rather than the no-data text: a NetSignal that showed the no-data text
            // before any data arrived reads as "" after this call.
            IpDalnovo = string.Empty;
            EthernetMode = string.Empty;
            ModulVers = string.Empty;
            DalnovoState = string.Empty;
            GainIp = string.Empty;
            MQTTState = string.Empty;
            LoaderState = string.Empty;
            TransiverVers = string.Empty;
            CCID = string.Empty;
            Ipv6 = string.Empty;
            Imei = string.Empty;
            Error = string.Empty;
            GprsState = string.Empty;
            CsdState = string.Empty;
            RegistrationState = string.Empty;
            CurrentFreq = string.Empty;
            NetSignal = string.Empty;
            Ip = string.Empty;
        }

        /// <summary>
        /// Static because field initializers cannot call instance methods. It runs once per field
        /// for each new instance, so the text is whatever the resource lookup returns at
        /// construction, and later changes to that lookup are not picked up.
        /// </summary>
        private static string GetNoDataString()
        {
            return Main.GetString("Lang_NoData", ResourceSource.UsbGsmTools);
        }

        /// <summary>
        /// Every property below follows this pattern: the field is written before the callback
        /// runs, so a subscriber that reads the property back sees the new value. No comparison
        /// with the old value is made, so assigning the same string twice notifies twice.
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

        public string TransiverVers
        {
            get => _TransiverVers;
            set
            {
                _TransiverVers = value;
                OnTransiverVersUpdated?.Invoke(value);
            }
        }

        /// <summary>
        /// The callback receives exactly the assigned value; this setter does not trim, validate or
        /// substitute anything for it.
        /// </summary>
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

        public string GprsState
        {
            get => _GprsState;
            set
            {
                _GprsState = value;
                OnGprsStateUpdated?.Invoke(value);
            }
        }

        public string CsdState
        {
            get => _CsdState;
            set
            {
                _CsdState = value;
                OnCsdStateUpdated?.Invoke(value);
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

        public string CurrentFreq
        {
            get => _CurrentFreq;
            set
            {
                _CurrentFreq = value;
                OnCurrentFreqUpdated?.Invoke(value);
            }
        }

        /// <summary>
        /// Like the other setters, this one replaces the no-data text only when something assigns
        /// to it, so a signal value never assigned keeps showing that text.
        /// </summary>
        public string NetSignal
        {
            get => _NetSignal;
            set
            {
                _NetSignal = value;
                OnNetSignalUpdated?.Invoke(value);
            }
        }
    }
}
