/*
 * Describes the CE307 device library to the host: its device class, captions, symbol, panel icon,
 * supported channels and protocols, and three versions. The constructor fills all of these once,
 * decoding the icon from a resource embedded in this assembly. LanguageSet switches the composite
 * localizer and the three resource classes to the same culture, so that strings looked up through
 * Main and the pages follow the chosen language.
 */
using System.Reflection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using SkiaSharp;

namespace Oblatia.AdminTools.Libs.CE307;

public class MainFs : DeviceLibraryFs
{
    public override void LanguageSet(System.Globalization.CultureInfo culture)
    {
        Main.StringLocalizer.SetCulture(culture);
        CEDlmsMeterCommon.Properties.Resources.Culture = culture;
        SharedResources.Properties.Resources.Culture = culture;
        CE307.Properties.Resources.Culture = culture;
    }

    public MainFs()
    {
        DeviceClass = DeviceClasses.Meter;
        Caption = "CE307";
        Description = "CE307";
        Symbol = "AT_DEVICE_LIB_CE_307";
        PanelDevicesImage = GetImage();
        CommChannelsIds = ["CHAN_TYPE_TCP", "CHAN_TYPE_DALNOVO", "CHAN_TYPE_RS232", "CHAN_TYPE_UDP", "CHAN_TYPE_CE805M_DIRECT"];
        // The protocols whose maps the library gives (Main.GetProtocolMap): DLMS and SMP-M.
        ExchProtocolsIds = ["PROTO_DLMS", "PROTO_SMP_M"];
        DevVersions = GetVersions();
    }

    private static SKImage GetImage()
    {
        using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Oblatia.AdminTools.Libs.CE307.img.CE307.ico");
        using var bitmap = SKBitmap.Decode(stream);
        return SKImage.FromBitmap(bitmap);
    }

    private List<DeviceVersion> GetVersions() =>
    [
        Version(Consts.Symbols.Versions.SPODESv2, "10.x.307x.x.x.x"),
        Version(Consts.Symbols.Versions.SPODESv4, "12.x.307x.x.x.x"),
        Version(Consts.Symbols.Versions.SMPMv1, "SMP-M v1"),
    ];

    /// <summary>
    /// Each version is bound to this library instance and uses its symbol as its caption. The scope
    /// text is shown as its description. The required session settings are timeout, destination
    /// address and password, which are the same three fields that Main.GetDefaultSessionData fills
    /// in.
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
