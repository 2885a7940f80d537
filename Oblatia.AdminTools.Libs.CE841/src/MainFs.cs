/*
 * Describes the CE841 library to the host: device class, captions, symbol, icon, the supported
 * channel types (TCP and RS232), the single CCO 376.2 protocol, and four device versions. All of
 * this is filled in once in the constructor. LanguageSet switches the culture of the shared
 * localizer and three resource classes together, so localized strings and resource properties stay
 * in step.
 */
using Oblatia.AdminTools.DataModel;
using SkiaSharp;
using System.Globalization;
using System.Reflection;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using ResourcesCE841 = Oblatia.AdminTools.Libs.CE841.Properties.Resources;

namespace Oblatia.AdminTools.Libs.CE841;

public class MainFs : DeviceLibraryFs
{
    /// <summary>
    /// All four targets must change together; otherwise strings from the localizer and direct
    /// resource reads could come back in different languages.
    /// </summary>
    public override void LanguageSet(CultureInfo culture)
    {
        Main.StringLocalizer.SetCulture(culture);
        Resources.Culture = culture;
        Oblatia.AdminTools.SharedResources.Properties.Resources.Culture = culture;
        ResourcesCE841.Culture = culture;
    }

    public MainFs()
    {
        DeviceClass = DeviceClasses.MeterUi;
        Caption = "CE841";
        Description = "CE841";
        Symbol = "AT_DEVICE_LIB_CE_841";

        // The icon is decoded from an embedded resource during construction, so every MainFs
        // instance loads it anew.
        PanelDevicesImage = GetImage();

        // The list capacities match the number of entries added.
        CommChannelsIds = new List<string>(2) { "CHAN_TYPE_TCP", "CHAN_TYPE_RS232" };

        ExchProtocolsIds = new List<string>(1) { "PROTO_CCO_376.2" };

        DevVersions = GetVersions();
    }

    /// <summary>
    /// The resource name follows the manifest convention of root namespace, folder and file name.
    /// Both the stream and the bitmap are disposed when the method returns.
    /// </summary>
    private SKImage GetImage()
    {
        var assembly = Assembly.GetExecutingAssembly();
        var imageName = "Oblatia.AdminTools.Libs.CE841.img.CE841.ico";

        using var stream = assembly.GetManifestResourceStream(imageName);
        using var bitmap = SKBitmap.Decode(stream);
        return SKImage.FromBitmap(bitmap);
    }

    /// <summary>
    /// Each version is bound to this MainFs, requires the SearchUniqueName session setting and
    /// starts with an empty feature set. For the G3 entry, the Symbol differs from the Caption.
    /// </summary>
    private List<DeviceVersion> GetVersions()
    {
        return new List<DeviceVersion>
        {
            new (this)
            {
                Caption = "CE841 (PLC G3)",
                ScopDescription = "CE841 PLC (G3)",
                Symbol = "CE841 (G3-PLC+RF)",
                RequiredDeviceSessionSettings = DeviceSessionRequiredSettings.SearchUniqueName,
                Features = new HashSet<DeviceVersionFeatures>()
            },
            new (this)
            {
                Caption = "CE841 (HPLC+HRF)",
                ScopDescription = "CE841 HPLC+HRF",
                Symbol = "CE841 (HPLC+HRF)",
                RequiredDeviceSessionSettings = DeviceSessionRequiredSettings.SearchUniqueName,
                Features = new HashSet<DeviceVersionFeatures>()
            },
            new (this)
            {
                Caption = "CE841 (HPLC+HRF) V2",
                ScopDescription = "CE841 HPLC+HRF V2",
                Symbol = "CE841 (HPLC+HRF) V2",
                RequiredDeviceSessionSettings = DeviceSessionRequiredSettings.SearchUniqueName,
                Features = new HashSet<DeviceVersionFeatures>()
            },
            new (this)
            {
                Caption = "CE841 (HPLC+HRF) V3",
                ScopDescription = "CE841 HPLC+HRF V3",
                Symbol = "CE841 (HPLC+HRF) V3",
                RequiredDeviceSessionSettings = DeviceSessionRequiredSettings.SearchUniqueName,
                Features = new HashSet<DeviceVersionFeatures>()
            },
        };
    }
}
