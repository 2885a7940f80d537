/*
 * Registers the CE401 meter model with the host as a device library. The constructor fills in the
 * descriptive properties, the allowed channel and protocol identifiers, the panel icon and the
 * list of supported device versions. LanguageSet switches every localization source the library
 * draws strings from to one culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE401.Properties;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core.Abstractions;

using SkiaSharp;

using CommStrings = Oblatia.AdminTools.Libs.CE401.Properties.Resources;


namespace Oblatia.AdminTools.Libs.CE401
{
    public class MainFs : DeviceLibraryFs
    {
        #region IDeviceLibraryFs

        /// <summary>
        /// Sets the same culture on all four string sources, so text from the shared localizer, the
        /// common DLMS library, the shared strings and this library's own resources stays in one
        /// language.
        /// </summary>
        public override void LanguageSet(CultureInfo culture)
        {
            #region Внешняя библиотека строк локализации 
            Main.StringLocalizer.SetCulture(culture);
            #endregion Внешняя библиотека строк локализации

            #region Внешняя библиотека классов DLMS протокола обмена 
            CEDlmsMeterCommon.Properties.Resources.Culture = culture;
            #endregion Внешняя библиотека классов DLMS протокола обмена 

            #region Проект библиотеки общих строк
            SharedResources.Properties.Resources.Culture = culture;
            #endregion Проект библиотеки общих строк

            Properties.Resources.Culture = culture;
        }

        #endregion IDeviceLibraryFs

        public MainFs()
        {
            DeviceClass = DeviceClasses.Meter;
            Caption = "CE401";
            Description = "CE401";
            Symbol = "AT_DEVICE_LIB_CE_401";
            PanelDevicesImage = GetImage();
            // Only these channel identifiers (TCP and RS232; no GSM channel library exists) are offered for this model; a channel not
            // listed here cannot be chosen for it.
            CommChannelsIds = [
                    "CHAN_TYPE_TCP",
                    "CHAN_TYPE_RS232"
                    ];
            ExchProtocolsIds = [
                    "PROTO_DLMS"
                   ];
            // Only the SPODES v4 version is registered here, although the page attributes also
            // name the v2 symbol.
            DevVersions = GetVersions();
        }

        #region Вспомогательные методы

        /// <summary>
        /// Reads the icon embedded under the given manifest name and decodes it with SkiaSharp. Any
        /// exception from loading or decoding is rethrown, so it escapes the constructor.
        /// </summary>
        private SKImage? GetImage()
        {
            SKImage? image = null;
            try
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                var resourceName = $"Oblatia.AdminTools.Libs.CE401.img.CE401.ico";
                using var stream = assembly.GetManifestResourceStream(resourceName)!;

                using var bitmap = SKBitmap.Decode(stream);
                image = SKImage.FromBitmap(bitmap);
            }
            catch (Exception ex)
            {
                throw;
            }

            return image;
        }

        private List<DeviceVersion> GetVersions()
        {
            return
            [
				new DeviceVersion(this)
				{
					Caption = Consts.Symbols.Versions.SPODESv4,
					ScopDescription = CommStrings.CE401Scopes,
					Symbol = Consts.Symbols.Versions.SPODESv4,
					RequiredDeviceSessionSettings = DeviceSessionRequiredSettings.RequiredNetworkAddress | DeviceSessionRequiredSettings.RequiredSecurityKeys,
					Features = new HashSet<DeviceVersionFeatures>()
				}
			];
        }

        #endregion Вспомогательные методы
    }
}
