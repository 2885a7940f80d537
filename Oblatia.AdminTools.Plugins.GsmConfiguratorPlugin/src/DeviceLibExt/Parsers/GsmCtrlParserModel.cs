/*
 * Keeps the latest status strings parsed from a GSM controller and pushes each change to listeners
 * through public delegate fields. Every property setter stores the value and then invokes its own
 * callback, so assigning a property is itself the notification. UpdateValues replays all current
 * values, including the CCID, Ip, Ipv6 and Imei members inherited from ParserModelBase, so a
 * listener attached later can catch up. SetEmptyValues clears everything through the setters, so
 * each listener also hears about the reset.
 */
using System.Collections.Generic;
using System.Text;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers
{
    public class GsmCtrlParserModel : ParserModelBase
    {
        /// <summary>
        /// One callback per property. Assigning with = replaces any earlier subscriber, and the
        /// null-conditional calls make an unset callback a no-op.
        /// </summary>
        public ParserModelBase.StateValueUpdated OnModeUpdated;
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

        /// <summary>
        /// Fires every callback even when no value has changed, in the order below, with Error sent
        /// last after all the other values.
        /// </summary>
        public void UpdateValues()
        {
            OnModeUpdated?.Invoke(Mode);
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
        /// Assigns through the setters rather than the backing fields, so each line raises its
        /// callback in this order. Fields that started with the no-data text end up empty, not with
        /// that text again.
        /// </summary>
        public void SetEmptyValues()
        {
            Mode = string.Empty;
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
        }

        /// <summary>
        /// Mode and Error start empty, while the fields below start with the localized no-data
        /// text. Before any update, a listener that reads the properties gets that text for device
        /// values but an empty string for mode and error.
        /// </summary>
        private string _Mode = string.Empty;
        public string Mode
        {
            get { return _Mode; }
            // Stores first, then notifies, so a handler that reads Mode back during the callback
            // already sees the new value.
            set { _Mode = value; OnModeUpdated?.Invoke(value); }
        }

        private string _Error = string.Empty;
        public string Error {
            get { return _Error; }
            set { _Error = value; OnErrorUpdated?.Invoke(value); }
        }

        /// <summary>
        /// Static because instance field initializers cannot call instance members. Each
        /// initializer below calls it, so the resource lookup runs once per field for every new
        /// instance.
        /// </summary>
        private static string GetNoDataString()
        {
            return Main.GetString("Lang_NoData", ResourceSource.UsbGsmTools);
        }

        /// <summary>
        /// Same pattern as Mode: the backing field is read by the getter, and the setter updates it
        /// and then invokes the matching callback with the value passed in.
        /// </summary>
        private string _GprsState = GetNoDataString();
        public string GprsState
        {
            get { return _GprsState; }
            set { _GprsState = value; OnGprsStateUpdated?.Invoke(value); }
        }

        private string _MQTTState = GetNoDataString();
        public string MQTTState
        {
            get { return _MQTTState; }
            set { _MQTTState = value; OnMQTTStateUpdated?.Invoke(value); }
        }

        private string _LoaderState = GetNoDataString();
        public string LoaderState
        {
            get { return _LoaderState; }
            set { _LoaderState = value; OnLoaderStateUpdated?.Invoke(value); }
        }

        private string _RegistrationState = GetNoDataString();
        public string RegistrationState
        {
            get { return _RegistrationState; }
            set { _RegistrationState = value; OnRegistrationStateUpdated?.Invoke(value); }
        }

        private string _NetSignal = GetNoDataString();
        public string NetSignal
        {
            get { return _NetSignal; }
            set { _NetSignal = value; OnNetSignalUpdated?.Invoke(value); }
        }

        private string _TransiverVers = GetNoDataString();
        public string TransiverVers
        {
            get { return _TransiverVers; }
            set { _TransiverVers = value; OnTransiverVersUpdated?.Invoke(value); }
        }

        private string _IpDalnovo = GetNoDataString();
        public string IpDalnovo
        {
            get { return _IpDalnovo; }
            set { _IpDalnovo = value; OnIpDalnovoUpdated?.Invoke(value); }
        }

        private string _EthernetMode = GetNoDataString();
        public string EthernetMode
        {
            get { return _EthernetMode; }
            set { _EthernetMode = value; OnEthernetModeUpdated?.Invoke(value); }
        }

        private string _GainIp = GetNoDataString();
        public string GainIp
        {
            get { return _GainIp; }
            set { _GainIp = value; OnGainIpUpdated?.Invoke(value); }
        }

        private string _ModulVers = GetNoDataString();
        public string ModulVers
        {
            get { return _ModulVers; }
            set { _ModulVers = value; OnModulVersUpdated?.Invoke(value); }
        }

        private string _DalnovoState = GetNoDataString();
        public string DalnovoState
        {
            get { return _DalnovoState; }
            set { _DalnovoState = value; OnDalnovoStateUpdated?.Invoke(value); }
        }

        /// <summary>
        /// Created together with the object, so it starts empty rather than null. As a public
        /// field, callers can add to it or replace it directly.
        /// </summary>
        public List<string> IncomingMessages = new List<string>();
    }
}
