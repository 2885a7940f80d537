/*
 * Holds the latest status and configuration values read from a device as strings, each paired with
 * a public callback. A property setter stores the value and then invokes that property's callback.
 * Values start as the localized no-data text. UpdateValues pushes the current values to every
 * callback without changing them, and SetEmptyValues blanks every value through the setters. The
 * CCID, Ip, Ipv6 and Imei values and their callbacks come from ParserModelBase.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers
{
    public class Nx02ParserModel : ParserModelBase
    {
        /// <summary>
        /// Error starts as an empty string, not the no-data text, so no error is shown until one is
        /// assigned.
        /// </summary>
        private string _Error = String.Empty;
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
        /// The callbacks are public delegate fields, so subscribers assign or combine handlers with
        /// +=. A null field means no subscriber, and every ?.Invoke call simply skips it.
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

        public List<string> IncomingMessages = new List<string>();

        /// <summary>
        /// Re-sends each current value to its callback without going through the setters. Handlers
        /// attached after values arrived can get them this way. The order is this class's eleven
        /// values, then the four base-class values, then Error.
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
        }

        /// <summary>
        /// Every value is assigned through its property, so each of the 16 callbacks fires once
        /// with an empty string. The values become empty rather than returning to the no-data text
        /// they started with.
        /// </summary>
        public void SetEmptyValues()
        {
            IpDalnovo = String.Empty;
            EthernetMode = String.Empty;
            ModulVers = String.Empty;
            DalnovoState = String.Empty;
            GainIp = String.Empty;
            GprsState = String.Empty;
            MQTTState = String.Empty;
            LoaderState = String.Empty;
            RegistrationState = String.Empty;
            NetSignal = String.Empty;
            TransiverVers = String.Empty;

            CCID = String.Empty;
            Ip = String.Empty;
            Ipv6 = String.Empty;
            Imei = String.Empty;
            Error = String.Empty;
        }

        /// <summary>
        /// It is static because instance field initializers can only call static members. It is
        /// looked up once per field when the object is created.
        /// </summary>
        private static string GetNoDataString()
        {
            return Main.GetString("Lang_NoData", ResourceSource.UsbGsmTools);
        }

        #region Snapshot

        /// <summary>
        /// Each setter stores the value before invoking the callback, so a handler that reads the
        /// property sees the new value. There is no equality check, so assigning the same value
        /// fires the callback again. The handler runs synchronously on the caller's thread.
        /// </summary>
        public string Error
        {
            get
            {
                return _Error;
            }

            set
            {
                _Error = value;
                OnErrorUpdated?.Invoke(value);
            }
        }

        public string GprsState
        {
            get
            {
                return _GprsState;
            }

            set
            {
                _GprsState = value;
                OnGprsStateUpdated?.Invoke(value);
            }
        }

        public string MQTTState
        {
            get
            {
                return _MQTTState;
            }

            set
            {
                _MQTTState = value;
                OnMQTTStateUpdated?.Invoke(value);
            }
        }

        public string LoaderState
        {
            get
            {
                return _LoaderState;
            }

            set
            {
                _LoaderState = value;
                OnLoaderStateUpdated?.Invoke(value);
            }
        }

        public string RegistrationState
        {
            get
            {
                return _RegistrationState;
            }

            set
            {
                _RegistrationState = value;
                OnRegistrationStateUpdated?.Invoke(value);
            }
        }

        /// <summary>
        /// Like the other values, the signal is held as display text, and no numeric parsing
        /// happens here.
        /// </summary>
        public string NetSignal
        {
            get
            {
                return _NetSignal;
            }

            set
            {
                _NetSignal = value;
                OnNetSignalUpdated?.Invoke(value);
            }
        }

        public string TransiverVers
        {
            get
            {
                return _TransiverVers;
            }

            set
            {
                _TransiverVers = value;
                OnTransiverVersUpdated?.Invoke(value);
            }
        }

        #endregion

        #region Configuration

        /// <summary>
        /// The configuration values follow the same store-then-notify pattern as the snapshot
        /// values above.
        /// </summary>
        public string IpDalnovo
        {
            get
            {
                return _IpDalnovo;
            }

            set
            {
                _IpDalnovo = value;
                OnIpDalnovoUpdated?.Invoke(value);
            }
        }

        public string EthernetMode
        {
            get
            {
                return _EthernetMode;
            }

            set
            {
                _EthernetMode = value;
                OnEthernetModeUpdated?.Invoke(value);
            }
        }

        public string GainIp
        {
            get
            {
                return _GainIp;
            }

            set
            {
                _GainIp = value;
                OnGainIpUpdated?.Invoke(value);
            }
        }

        public string ModulVers
        {
            get
            {
                return _ModulVers;
            }

            set
            {
                _ModulVers = value;
                OnModulVersUpdated?.Invoke(value);
            }
        }

        /// <summary>
        /// The last configuration value; UpdateValues and SetEmptyValues both include it.
        /// </summary>
        public string DalnovoState
        {
            get
            {
                return _DalnovoState;
            }

            set
            {
                _DalnovoState = value;
                OnDalnovoStateUpdated?.Invoke(value);
            }
        }

        #endregion
    }
}
