/*
 * Collects a device's status as ready-to-show strings, together with the raw text lines they came
 * from. Most text fields start as the Lang_NoData resource text, and ReturnToDefaultAllField
 * writes that text back into them. Setting Error also drives HaveError. The properties only store
 * what they are given: nothing here parses, validates or raises change events, so callers must
 * fill and reset the object in the order they need.
 */
using System.Collections.Generic;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
    public class StatusDiscConteiner
    {
        /// <summary>
        /// The raw status text fields start empty rather than null. ReturnToDefaultAllField does
        /// not clear them, so they keep the last received text across a reset.
        /// </summary>
        public string ErrorOriginalString = string.Empty;

        public string StatOriginalString = string.Empty;

        public string ExtendedStateOriginalString = string.Empty;

        /// <summary>
        /// Raw incoming lines are kept in arrival order as they are added. The list is created once
        /// with the object and is never cleared by the reset method.
        /// </summary>
        public List<string> IncomeOriginalString = new List<string>();

        /// <summary>
        /// Each text field reads Resources.Lang_NoData when the object is built, so a new instance
        /// shows that text until a real value is assigned.
        /// </summary>
        private string _IpDalnovo = Resources.Lang_NoData;

        /// <summary>
        /// Starts null, so Scope can return null until it is assigned, for example with a result of
        /// Scsd.CreateScsd.
        /// </summary>
        private Scsd _Scope;

        /// <summary>
        /// Starts null rather than Lang_NoData, and ReturnToDefaultAllField leaves it unchanged.
        /// </summary>
        private string _PhoneNumber;

        private string _CsdState = Resources.Lang_NoData;

        private string _EthernetMode = Resources.Lang_NoData;

        private string _GainIp = Resources.Lang_NoData;

        private string _TcpConnect = Resources.Lang_NoData;

        private string _CsdActive = Resources.Lang_NoData;

        private string _GprsState = Resources.Lang_NoData;

        private string _MeterState = Resources.Lang_NoData;

        private string _RegistrationState = Resources.Lang_NoData;

        private bool _HaveError;

        private bool _MeterConnectError;

        /// <summary>
        /// Starts null, which matches HaveError starting false.
        /// </summary>
        private string _Error;

        private string _CurrentFreq = Resources.Lang_NoData;

        private string _NetSignal = Resources.Lang_NoData;

        private string _SimBalance = Resources.Lang_NoData;

        private string _MeterStateInStat = Resources.Lang_NoData;

        private string _TcpConnectInStat = Resources.Lang_NoData;

        private string _ModulVers = Resources.Lang_NoData;

        /// <summary>
        /// Holds label text rather than a status value: it starts as "CSD:" instead of Lang_NoData
        /// and is not reset.
        /// </summary>
        private string _CsdOrSimStr = "CSD:";

        private string _MQTTState = Resources.Lang_NoData;

        private string _LoaderState = Resources.Lang_NoData;

        private string _TransiverVers = Resources.Lang_NoData;

        private string _EthernetStateStr = Resources.Lang_NoData;

        private string _GainIpStateStr = Resources.Lang_NoData;

        private string _AnntennStateStr = Resources.Lang_NoData;

        /// <summary>
        /// The two flags default to false and are not touched by ReturnToDefaultAllField.
        /// </summary>
        public bool Is4_7 { get; set; }

        public bool IsDenisNb { get; set; }

        private string _ModuleType = Resources.Lang_NoData;

        private string _DalnovoState = Resources.Lang_NoData;

        private string _CCID = Resources.Lang_NoData;

        private string _Imei = Resources.Lang_NoData;

        private string _Ip = Resources.Lang_NoData;

        private string _Ipv6 = Resources.Lang_NoData;

        /// <summary>
        /// Reads Resources.Lang_NoData again on every call and assigns it through the properties,
        /// so the fields get whatever that resource returns at reset time. It does not touch Error,
        /// HaveError, MeterConnectError, Scope, PhoneNumber, CsdOrSimStr, the two flags or the raw
        /// original-string fields. An error stays set after a reset until Error is assigned null or
        /// empty.
        /// </summary>
        public void ReturnToDefaultAllField()
        {
            IpDalnovo = Resources.Lang_NoData;
            CsdState = Resources.Lang_NoData;
            EthernetMode = Resources.Lang_NoData;
            GainIp = Resources.Lang_NoData;
            TcpConnect = Resources.Lang_NoData;
            CsdActive = Resources.Lang_NoData;
            GprsState = Resources.Lang_NoData;
            MeterState = Resources.Lang_NoData;
            RegistrationState = Resources.Lang_NoData;
            CurrentFreq = Resources.Lang_NoData;
            NetSignal = Resources.Lang_NoData;
            SimBalance = Resources.Lang_NoData;
            MeterStateInStat = Resources.Lang_NoData;
            TcpConnectInStat = Resources.Lang_NoData;
            ModulVers = Resources.Lang_NoData;
            EthernetStateStr = Resources.Lang_NoData;
            GainIpStateStr = Resources.Lang_NoData;
            ModuleType = Resources.Lang_NoData;
            DalnovoState = Resources.Lang_NoData;
            CCID = Resources.Lang_NoData;
            Imei = Resources.Lang_NoData;
            Ip = Resources.Lang_NoData;
            Ipv6 = Resources.Lang_NoData;
            MQTTState = Resources.Lang_NoData;
            LoaderState = Resources.Lang_NoData;
            TransiverVers = Resources.Lang_NoData;
        }

        /// <summary>
        /// Stores the reference as given, so changes made later to that Scsd show up here too.
        /// </summary>
        public Scsd Scope
        {
            get
            {
                return _Scope;
            }
            set
            {
                _Scope = value;
                _ = value.V4;
            }
        }

        /// <summary>
        /// Plain storage for the phone number with no format check; any string, including null, is
        /// kept.
        /// </summary>
        public string PhoneNumber
        {
            get
            {
                return _PhoneNumber;
            }
            set
            {
                _PhoneNumber = value;
            }
        }

        public string IpDalnovo
        {
            get
            {
                return _IpDalnovo;
            }
            set
            {
                _IpDalnovo = value;
            }
        }

        /// <summary>
        /// HaveError can be set directly, so it can disagree with Error until Error is next
        /// assigned.
        /// </summary>
        public bool HaveError
        {
            get
            {
                return _HaveError;
            }
            set
            {
                _HaveError = value;
            }
        }

        /// <summary>
        /// A separate flag from HaveError; the Error setter does not touch it.
        /// </summary>
        public bool MeterConnectError
        {
            get
            {
                return _MeterConnectError;
            }
            set
            {
                _MeterConnectError = value;
            }
        }

        /// <summary>
        /// The setter keeps HaveError in step: Error = "E03" sets HaveError to true, while null or
        /// "" sets it to false. The stored text is kept as given, not trimmed.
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
                if (string.IsNullOrEmpty(_Error))
                {
                    HaveError = false;
                }
                else
                {
                    HaveError = true;
                }
            }
        }

        /// <summary>
        /// Like the other status text properties below, the setter stores the value unchanged and
        /// accepts null, which ReturnToDefaultAllField later replaces with Lang_NoData.
        /// </summary>
        public string CsdState
        {
            get
            {
                return _CsdState;
            }
            set
            {
                _CsdState = value;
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
            }
        }

        public string TcpConnect
        {
            get
            {
                return _TcpConnect;
            }
            set
            {
                _TcpConnect = value;
            }
        }

        public string CsdActive
        {
            get
            {
                return _CsdActive;
            }
            set
            {
                _CsdActive = value;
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
            }
        }

        public string MeterState
        {
            get
            {
                return _MeterState;
            }
            set
            {
                _MeterState = value;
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
            }
        }

        public string CurrentFreq
        {
            get
            {
                return _CurrentFreq;
            }
            set
            {
                _CurrentFreq = value;
            }
        }

        public string NetSignal
        {
            get
            {
                return _NetSignal;
            }
            set
            {
                _NetSignal = value;
            }
        }

        public string SimBalance
        {
            get
            {
                return _SimBalance;
            }
            set
            {
                _SimBalance = value;
            }
        }

        public string MeterStateInStat
        {
            get
            {
                return _MeterStateInStat;
            }
            set
            {
                _MeterStateInStat = value;
            }
        }

        public string TcpConnectInStat
        {
            get
            {
                return _TcpConnectInStat;
            }
            set
            {
                _TcpConnectInStat = value;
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
            }
        }

        /// <summary>
        /// Assigning this replaces the "CSD:" label, and the new text stays until it is assigned
        /// again, because no reset restores it.
        /// </summary>
        public string CsdOrSimStr
        {
            get
            {
                return _CsdOrSimStr;
            }
            set
            {
                _CsdOrSimStr = value;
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
            }
        }

        public string EthernetStateStr
        {
            get
            {
                return _EthernetStateStr;
            }
            set
            {
                _EthernetStateStr = value;
            }
        }

        public string GainIpStateStr
        {
            get
            {
                return _GainIpStateStr;
            }
            set
            {
                _GainIpStateStr = value;
            }
        }

        /// <summary>
        /// Starts as Lang_NoData like the other status strings and is replaced only through this
        /// setter.
        /// </summary>
        public string AnntennStateStr
        {
            get
            {
                return _AnntennStateStr;
            }
            set
            {
                _AnntennStateStr = value;
            }
        }

        public string ModuleType
        {
            get
            {
                return _ModuleType;
            }
            set
            {
                _ModuleType = value;
            }
        }

        public string DalnovoState
        {
            get
            {
                return _DalnovoState;
            }
            set
            {
                _DalnovoState = value;
            }
        }

        /// <summary>
        /// CCID, Imei, Ip and Ipv6 are kept as free text and never parsed, so a malformed
        /// identifier or address is stored and shown exactly as received.
        /// </summary>
        public string CCID
        {
            get
            {
                return _CCID;
            }
            set
            {
                _CCID = value;
            }
        }

        public string Imei
        {
            get
            {
                return _Imei;
            }
            set
            {
                _Imei = value;
            }
        }

        public string Ip
        {
            get
            {
                return _Ip;
            }
            set
            {
                _Ip = value;
            }
        }

        public string Ipv6
        {
            get
            {
                return _Ipv6;
            }
            set
            {
                _Ipv6 = value;
            }
        }
    }
}
