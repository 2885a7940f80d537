/*
 * Describes the CE310 library to the host with the same layout as the CE308 one: meter class, icon
 * from an embedded resource, five channel ids, the DLMS protocol and two SPODES versions. The
 * constructor fills each property once, and GetVersions builds the versions through the Version
 * helper, which passes this MainFs to each new DeviceVersion.
 */
using System.Reflection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CE310.Consts;
using SkiaSharp;

namespace Oblatia.AdminTools.Libs.CE310
{
    public class MainFs : DeviceLibraryFs
    {
        /// <summary>
        /// Puts the library localizer and both resource classes on the same culture in one call.
        /// </summary>
        public override void LanguageSet(System.Globalization.CultureInfo culture)
        {
            Main.StringLocalizer.SetCulture(culture);
            CEDlmsMeterCommon.Properties.Resources.Culture = culture;
            SharedResources.Properties.Resources.Culture = culture;
        }

        public MainFs()
        {
            DeviceClass = DeviceClasses.Meter;
            Caption = "CE310";
            Description = "CE310";
            Symbol = "AT_DEVICE_LIB_CE_310";
            PanelDevicesImage = GetImage();
            CommChannelsIds = new List<string>
            {
                "CHAN_TYPE_TCP",
                "CHAN_TYPE_DALNOVO",
                "CHAN_TYPE_RS232",
                "CHAN_TYPE_UDP",
                "CHAN_TYPE_CE805M_DIRECT"
            };
            ExchProtocolsIds = new List<string> { "PROTO_DLMS" };
            // Built in the constructor, so each DeviceVersion is created with this instance
            // already in place.
            DevVersions = GetVersions();
        }

        /// <summary>
        /// Decodes the embedded icon into a bitmap and wraps it as an SKImage; the stream and
        /// bitmap are disposed on return.
        /// </summary>
        private static SKImage GetImage()
        {
            using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Oblatia.AdminTools.Libs.CE310.img.CE310.ico");
            using var bitmap = SKBitmap.Decode(stream);
            return SKImage.FromBitmap(bitmap);
        }

        /// <summary>
        /// The scope strings are only descriptions; the symbols are what [AtDeviceVersion] and
        /// GetDlmsDeviceVersion compare against.
        /// </summary>
        private List<DeviceVersion> GetVersions() =>
        [
            Version(Symbols.Versions.SPODESv2, "10.x.310x.x.x.x"),
            Version(Symbols.Versions.SPODESv4, "12.x.310x.x.x.x"),
        ];

        /// <summary>
        /// Caption and symbol are both the version symbol, and each call constructs a new features
        /// object from DefaultSettings.DefaultFeatures.
        /// </summary>
        private DeviceVersion Version(string symbol, string scope) => new(this)
        {
            Caption = symbol,
            ScopDescription = scope,
            Symbol = symbol,
            RequiredDeviceSessionSettings = DeviceSessionRequiredSettings.Timeout | DeviceSessionRequiredSettings.DestinationAddress1 | DeviceSessionRequiredSettings.DevicePassword1,
            Features = new(DefaultSettings.DefaultFeatures)
        };
    }
}
