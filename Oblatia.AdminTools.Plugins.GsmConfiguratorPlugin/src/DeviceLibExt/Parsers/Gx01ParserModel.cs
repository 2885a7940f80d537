/*
 * Holds device status as strings, each exposed through a property whose setter stores the value
 * and then calls a matching public callback. Every backing field except the error text starts as a
 * localized no-data text. UpdateValues re-sends all current values, including the CCID, Ip, Ipv6
 * and Imei members inherited from ParserModelBase. SetEmptyValues clears them through the setters,
 * so every subscriber is told.
 */
using System.Collections.Generic;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers
{
    /// <summary>
    /// Callbacks are public delegate fields rather than events, so a caller that assigns with =
    /// replaces any earlier subscriber instead of adding to it.
    /// </summary>
    public class Gx01ParserModel : ParserModelBase
    {
        /// <summary>
        /// Each initializer calls Main.GetString on its own when an instance is built, so the
        /// placeholder text is read at construction time.
        /// </summary>
        private string _SimBalance = GetNoDataString();
        private string _CurrentFreq = GetNoDataString();
        private string _MeterState = GetNoDataString();
        private string _GprsSecondSocketState = GetNoDataString();
        private string _CsdState = GetNoDataString();
        private string _TcpConnect = GetNoDataString();
        /// <summary>
        /// Error starts empty rather than with the no-data text, so a fresh model reports no error
        /// while every other value shows the placeholder.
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

        public List<string> IncomingMessages = [];

        /// <summary>
        /// Each callback gets the new string value. It stays null until assigned, which is why
        /// every call site uses ?.Invoke.
        /// </summary>
        public ParserModelBase.StateValueUpdated OnIpDalnovoUpdated;
        public ParserModelBase.StateValueUpdated OnEthernetModeUpdated;
        public ParserModelBase.StateValueUpdated OnModulVersUpdated;
        public ParserModelBase.StateValueUpdated OnDalnovoStateUpdated;
        public ParserModelBase.StateValueUpdated OnGainIpUpdated;
        public ParserModelBase.StateValueUpdated OnGprsStateUpdated;
        public ParserModelBase.StateValueUpdated OnMQTTStateUpdated;
        public ParserModelBase.StateValueUpdated OnLoaderStateUpdated;
        public ParserModelBase.StateValueUpdated OnRegistrationStateUpdated;
        public ParserModelBase.StateValueUpdated OnNetSignalUpdated;
        public ParserModelBase.StateValueUpdated OnTransiverVersUpdated;
        public ParserModelBase.StateValueUpdated OnErrorUpdated;
        public ParserModelBase.StateValueUpdated OnTcpConnectUpdated;
        public ParserModelBase.StateValueUpdated OnCsdStateUpdated;
        public ParserModelBase.StateValueUpdated OnMeterStateUpdated;
        public ParserModelBase.StateValueUpdated OnCurrentFreqUpdated;
        public ParserModelBase.StateValueUpdated OnSimBalanceUpdated;
        public ParserModelBase.StateValueUpdated OnGprsSecondSocketStateUpdated;

        /// <summary>
        /// Re-raises every callback with the stored values without changing them, so a subscriber
        /// attached after values were set can still receive them. Handlers run one after another in
        /// the order written below. A handler that reads another property may see that value before
        /// its own callback for it has fired.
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
            // These four callbacks and properties are declared in ParserModelBase, so base-class
            // values are re-sent in the same pass as this class's own values.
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
            OnGprsSecondSocketStateUpdated?.Invoke(GprsSecondSocketState);
        }

        /// <summary>
        /// Assigns through the properties rather than the fields, so each assignment fires its
        /// callback once with an empty string. Afterwards the values are empty, not the no-data
        /// text, so a cleared model does not look like a new one.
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
            // Clears the inherited base-class values as well, through whatever setters
            // ParserModelBase provides.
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
            GprsSecondSocketState = string.Empty;
        }

        /// <summary>
        /// Static because field initializers cannot call instance members. It fetches the
        /// "Lang_NoData" entry from the UsbGsmTools resource source.
        /// </summary>
        private static string GetNoDataString()
        {
            return Main.GetString("Lang_NoData", ResourceSource.UsbGsmTools);
        }

        /// <summary>
        /// Every property below follows this pattern: store first, then notify, so a handler that
        /// reads the property back sees the new value. There is no equality check, so assigning the
        /// same string again fires the callback again. A null value is stored and passed on
        /// unchanged.
        /// </summary>
        public string SimBalance
        {
            get => _SimBalance;
            set
            {
                _SimBalance = value;
                OnSimBalanceUpdated?.Invoke(value);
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

        public string MeterState
        {
            get => _MeterState;
            set
            {
                _MeterState = value;
                OnMeterStateUpdated?.Invoke(value);
            }
        }

        public string GprsSecondSocketState
        {
            get => _GprsSecondSocketState;
            set
            {
                _GprsSecondSocketState = value;
                OnGprsSecondSocketStateUpdated?.Invoke(value);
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

        public string TcpConnect
        {
            get => _TcpConnect;
            set
            {
                _TcpConnect = value;
                OnTcpConnectUpdated?.Invoke(value);
            }
        }

        /// <summary>
        /// Same store-then-notify pattern. Assigning string.Empty here still fires OnErrorUpdated,
        /// so subscribers also get a callback when the error is cleared.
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

        /// <summary>
        /// Backed by a field that starts with the no-data text. UpdateValues sends it first and
        /// SetEmptyValues clears it first.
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

        /// <summary>
        /// Last of the store-then-notify properties. Like the others, it is raised once by
        /// UpdateValues and once by SetEmptyValues, in addition to each direct assignment.
        /// </summary>
        public string DalnovoState
        {
            get => _DalnovoState;
            set
            {
                _DalnovoState = value;
                OnDalnovoStateUpdated?.Invoke(value);
            }
        }
    }
}
