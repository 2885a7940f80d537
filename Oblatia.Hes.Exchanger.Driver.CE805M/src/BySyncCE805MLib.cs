/*
 * Describes the CE805M device library to the host: fixed identity strings, version, settings and
 * exported assembly names, plus localization calls forwarded to LocalizationHelper. The host must
 * assign Runtime before calling GetDeviceFactory, because that value is handed to each factory it
 * builds.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using IDeviceLibrary = Oblatia.Hes.Exchanger.Core.Abstractions.IDeviceLibrary;
using ILocalizable = Oblatia.Hes.Exchanger.Core.Abstractions.ILocalizable;
using IRuntimeRequiredLibrary = Oblatia.Hes.Exchanger.Core.Abstractions.IRuntimeRequiredLibrary;

namespace Oblatia.Hes.Exchanger.Driver.CE805M
{
    /// <summary>
    /// Общая библиотеки
    /// </summary>
    public class BySyncCE805MLib : IDeviceLibrary, ILocalizable, IRuntimeRequiredLibrary
    {
        /// <inheritdoc />
        public Runtime Runtime { get; set; } = null!;

        public string[] AvailableMaps => Array.Empty<string>();

        public string[] ExportsAssembliesNames { get; } = new[] { "Oblatia.Hes.Exchanger.Drivers.CE805M.Models", "Oblatia.Hes.Exchanger.Drivers.BiSync" };

        public string Symbol => "DL_CE_805M";

        public string Name => "Тут имя библиотеки";

        public string Description => "Тут описание библиотеки";

        public byte[] LibraryIcon => null!;
        public string TagDesc => "DL_805M";
        public CeVersion Version => new(1, 0, 0);

        /// <summary>
        /// Each read builds a new settings dictionary, so changes made to a returned instance are
        /// not kept between reads.
        /// </summary>
        public IReadOnlyDictionary<string, Setting> Settings => new LibrarySettings();
        public SettingsForm Form => new SettingsForm();

        /// <inheritdoc />
        public DeviceFactory GetDeviceFactory()
        {
            // Makes code-page encodings available through Encoding.GetEncoding before any device
            // is created; registering the same provider again on later calls is harmless.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return new BySyncCe805MDeviceFactory(Runtime);
        }
        public void SetCulture(System.Globalization.CultureInfo cultureInfo)
        {
            LocalizationHelper.SetCulture(cultureInfo);
        }

        public string GetString(string key)
        {
            return LocalizationHelper.Get(key);
        }


    }
}
