/*
 * Builds the host-facing description of the CE308 library once, in the constructor: meter class,
 * caption, symbol, panel icon, supported channel and protocol ids, and two device versions. Each
 * version comes from CreateVersion, so both get the same required session settings and their own
 * features object. LanguageSet moves the shared localizer and both resource classes to one culture
 * together.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using SkiaSharp;

namespace Oblatia.AdminTools.Libs.CE308
{
    /// <summary>
    /// Describes the library to the host: icon, the ids of supported channels and protocols, and the device
    /// versions, whose symbols are those of Consts.Symbols.Versions that the pages name.
    /// </summary>
    public class MainFs : DeviceLibraryFs
    {
        public MainFs()
        {
            DeviceClass = DeviceClasses.Meter;
            Caption = "CE308";
            Description = "CE308";
            Symbol = "AT_DEVICE_LIB_CE_308";
            PanelDevicesImage = GetImage();
            CommChannelsIds = new List<string> { "CHAN_TYPE_TCP", "CHAN_TYPE_DALNOVO", "CHAN_TYPE_RS232", "CHAN_TYPE_UDP", "CHAN_TYPE_CE805M_DIRECT" };
            ExchProtocolsIds = new List<string> { "PROTO_DLMS" };
            // Two versions, SPODES v2 and v4; the scope text is only a description, while the
            // symbol is what the [AtDeviceVersion] attributes and
            // CeUiLibraryMeter.GetDlmsDeviceVersion compare against.
            DevVersions = new List<DeviceVersion>
            {
                CreateVersion(Consts.Symbols.Versions.SPODESv2, "10.x.308x.x.x.x"),
                CreateVersion(Consts.Symbols.Versions.SPODESv4, "12.x.308x.x.x.x"),
            };
        }

        public override void LanguageSet(CultureInfo culture)
        {
            Main.StringLocalizer.SetCulture(culture);
            CEDlmsMeterCommon.Properties.Resources.Culture = culture;
            SharedResources.Properties.Resources.Culture = culture;
        }

        /// <summary>
        /// Caption and symbol are both the version symbol; the three required settings match the
        /// timeout, address and password that Main.GetDefaultSessionData fills, and Features is a
        /// new object built from DefaultSettings.DefaultFeatures for each call.
        /// </summary>
        private DeviceVersion CreateVersion(string symbol, string scope) => new(this)
        {
            Caption = symbol,
            ScopDescription = scope,
            Symbol = symbol,
            RequiredDeviceSessionSettings = DeviceSessionRequiredSettings.Timeout | DeviceSessionRequiredSettings.DestinationAddress1 | DeviceSessionRequiredSettings.DevicePassword1,
            Features = new(DefaultSettings.DefaultFeatures)
        };

        /// <summary>
        /// Decodes the embedded icon into a bitmap and wraps it as an SKImage; the stream and
        /// bitmap are disposed when the method returns, and the resource name must match the
        /// embedded path exactly.
        /// </summary>
        private static SKImage GetImage()
        {
            using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Oblatia.AdminTools.Libs.CE308.img.CE308.ico");
            using var bitmap = SKBitmap.Decode(stream);
            return SKImage.FromBitmap(bitmap);
        }
    }
}
