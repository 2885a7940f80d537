/*
 * Describes a device driver library: a fixed tag, symbol, version and protocol map names, a
 * localized name and description, and a device factory. GetDeviceFactory reads the Runtime
 * property at call time and passes it to each new DlmsDeviceFactory. All localized text comes from
 * one static localizer, whose culture SetCulture changes.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Oblatia.Hes.Exchanger.Drivers.CE307
{
    public class DlmsDeviceLib : IDeviceLibrary
    {
        public string TagDesc { get; } = "DLMS-D";
        public string Symbol { get; } = "DL_CE_307";

        public DlmsDeviceLib()
        {
            //доступные для устройства карты протоколов
            AvailableMaps = new string[] { "PROTO_MAP_SPODES_CE307_V1", "PROTO_MAP_SMP_M_CE307_V1", "PROTO_MAP_SMP_M_NERO_CE307_V1" };
        }

        #region ILibrary

        public Runtime Runtime { get; set; }

        public CeVersion Version => new CeVersion(1, 0, 0);

        /// <summary>
        /// A new empty dictionary is built on every read, so this library exposes no settings.
        /// </summary>
        public IReadOnlyDictionary<string, Setting> Settings => new Dictionary<string, Setting>();

        public SettingsForm Form { get; }

        public string[] AvailableMaps { get; }

        #endregion

        #region IDeviceLibrary

        public DeviceFactory GetDeviceFactory()
        {
            // Set Runtime before calling this; the factory keeps the value it receives, so later
            // changes to Runtime do not reach it.
            return new DlmsDeviceFactory(Runtime);
        }

        #endregion

        #region ILocalizable

        /// <summary>
        /// Static, so a SetCulture call on any instance changes the culture for every instance.
        /// </summary>
        internal static readonly StringLocalizer StringLocalizer = new StringLocalizer(Properties.Resources.ResourceManager);

        public void SetCulture(CultureInfo cultureInfo) => StringLocalizer.SetCulture(cultureInfo);

        #endregion

        #region ILibrary

        /// <summary>
        /// Looked up on each read, so this follows the most recent SetCulture.
        /// </summary>
        public string Name => StringLocalizer["LibName"];
        public string Description => StringLocalizer["LibDescription"];

        public byte[] LibraryIcon => null;

        #endregion
    }
}
