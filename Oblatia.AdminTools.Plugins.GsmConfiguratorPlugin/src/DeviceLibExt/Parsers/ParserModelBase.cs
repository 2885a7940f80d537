/*
 * Base model for the parsed values shared by device parsers: CCID, Imei, Ip and Ipv6, each
 * starting as the localized no-data text and firing its callback on every set. It also declares
 * the StateValueUpdated delegate that derived models reuse for their own callbacks, and it carries
 * a Scope value that has no callback.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference;
using System.Text;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers
{
    public class ParserModelBase
    {
        private string _CCID = GetNoDataString();
        private string _Imei = GetNoDataString();
        private string _Ip = GetNoDataString();
        private string _Ipv6 = GetNoDataString();
        /// <summary>
        /// No initializer, so Scope holds its type's default value until something assigns it.
        /// </summary>
        private Scsd _Scope;

        /// <summary>
        /// A null callback is skipped by the setters, so subscribing is optional.
        /// </summary>
        public StateValueUpdated OnCCIDUpdated;
        public StateValueUpdated OnIPUpdated;
        public StateValueUpdated OnIPv6Updated;
        public StateValueUpdated OnImeiUpdated;

        public string CCID
        {
            get
            {
                return _CCID;
            }

            set
            {
                _CCID = value;
                OnCCIDUpdated?.Invoke(value);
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
                OnImeiUpdated?.Invoke(value);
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
                OnIPUpdated?.Invoke(value);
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
                OnIPv6Updated?.Invoke(value);
            }
        }

        /// <summary>
        /// Unlike the string properties, setting Scope notifies nobody.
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
            }
        }

        private static string GetNoDataString()
        {
            return Main.GetString("Lang_NoData", ResourceSource.UsbGsmTools);
        }

        #region Delegates

        /// <summary>
        /// Receives the new value as it was assigned, including empty strings.
        /// </summary>
        public delegate void StateValueUpdated(string value);
        #endregion
    }
}
