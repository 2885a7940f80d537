/*
 * Data-model description of the CE210 library: electricity class, five channel symbols, the DLMS
 * protocol, one device version and an icon read from an embedded resource. The constructor fills
 * all of these when the library is instantiated. LanguageSet switches the shared localizer and the
 * three resource classes together, so Main's strings and the pages' strings change culture as a
 * set.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using SkiaSharp;

namespace Oblatia.AdminTools.Libs.CE210;

public class MainFs : DeviceLibraryFs
{
    public override void LanguageSet(CultureInfo culture)
    {
        // The composite and each resource class keep their own culture, so all four must be set
        // for lookups to agree.
        Main.StringLocalizer.SetCulture(culture);
        CEDlmsMeterCommon.Properties.Resources.Culture = culture;
        SharedResources.Properties.Resources.Culture = culture;
        CE210.Properties.Resources.Culture = culture;
    }

    public MainFs()
    {
        DeviceClass = DeviceClasses.Electricity;
        Caption = "CE210";
        Description = "CE210";
        Symbol = "AT_DEVICE_LIB_CE_210";
        // GetImage runs inside the constructor, so a missing or undecodable icon resource throws
        // out of new MainFs().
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
        DevVersions = GetVersions();
    }

    /// <summary>
    /// Decodes the embedded .ico stream into an SKBitmap and wraps it as an SKImage. The stream and
    /// the bitmap are disposed when the using block ends.
    /// </summary>
    private SKImage? GetImage()
    {
        SKImage? ret = null;
        try
        {
            var assembly = Assembly.GetExecutingAssembly();
            var resourceName = "Oblatia.AdminTools.Libs.CE210.img.CE210.ico";
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            using (var bitmap = SKBitmap.Decode(stream))
            {
                ret = SKImage.FromBitmap(bitmap);
            }
        }
        catch
        {
            throw;
        }

        return ret;
    }

    private List<DeviceVersion> GetVersions()
    {
        // A single version is listed. Its Symbol must match the string
        // CeUiLibraryMeter.GetDlmsDeviceVersion builds, for example deviceType "210" and
        // spodesVersion "4" give "CE210 (SPODES v4)". The "SPODES v4" substring also selects the
        // extra initiative messages in CommandsOtherParameter.
        return new List<DeviceVersion>
        {
            new(this)
            {
                Caption = $"CE210 (SPODES v4)",
                ScopDescription = "14.x.210x.x.x.x",
                Symbol = $"CE210 (SPODES v4)",
                RequiredDeviceSessionSettings = DeviceSessionRequiredSettings.Timeout | DeviceSessionRequiredSettings.DestinationAddress1 | DeviceSessionRequiredSettings.DevicePassword1,
                Features = new(DefaultSettings.DefaultFeatures)
            }
        };
    }
}
