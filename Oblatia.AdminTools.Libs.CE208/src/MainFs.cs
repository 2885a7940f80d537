/*
 * MainFs describes the CE208 as a meter in the device catalogue: its caption, symbol and icon, the
 * communication channels it accepts, the DLMS protocol and two device versions, SPODES v2 and v4.
 * The constructor fills all of this in once. LanguageSet moves the composite localizer and the
 * three resource classes to the same culture together. That way, strings fetched through
 * Main.StringLocalizer agree with strings read straight from a Resources class.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.SharedResources;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CE208
{
    public class MainFs : AdminTools.DataModel.DeviceLibraryFs
    {
        public override void LanguageSet(System.Globalization.CultureInfo culture)
        {
            Main.StringLocalizer.SetCulture(culture);
            CEDlmsMeterCommon.Properties.Resources.Culture = culture;
            SharedResources.Properties.Resources.Culture = culture;
            Libs.CE208.Properties.Resources.Culture = culture;
        }
        public MainFs()
        {
            DeviceClass = AdminTools.DataModel.DeviceClasses.Meter;
            Caption = "CE208";
            Description = "CE208";
            Symbol = "AT_DEVICE_LIB_CE_208";
            // Any exception while loading the icon is rethrown by GetImage, so it aborts
            // construction of the descriptor.
            PanelDevicesImage = GetImage();

            CommChannelsIds = new List<string>
            {
                "CHAN_TYPE_TCP",
                "CHAN_TYPE_DALNOVO",
                "CHAN_TYPE_RS232",
                "CHAN_TYPE_UDP",
                "CHAN_TYPE_CE805M_DIRECT"
            };
            // DLMS is the only exchange protocol, which matches the DLMS protocol defaults that
            // Main supplies.
            ExchProtocolsIds = new List<string> { "PROTO_DLMS" };
            DevVersions = GetVersions();
        }

        private SKImage GetImage()
        {
            SKImage image = default;
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                // Manifest resource name: the default namespace followed by the img folder path,
                // joined with dots.
                string resourceName = "Oblatia.AdminTools.Libs.CE208.img.ce208.ico";
                using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                using (var original = SKBitmap.Decode(stream))
                {
                    image = SKImage.FromBitmap(original);
                }
                return image;

            }
            catch (Exception)
            {
                throw;
            }
        }

        private List<DeviceVersion> GetVersions()
        {
            return new List<DeviceVersion>()
            {
                new DeviceVersion(this)
                {
                    // The Symbol must read exactly "CE208 (SPODES v2)". CeUiLibraryMeter finds
                    // versions by formatting "CE{deviceType} (SPODES v{spodesVersion})", so
                    // deviceType "208" and spodesVersion "2" produce this string.
                    // CommandsOtherParameter also tests the symbol for "SPODES v4".
                    Caption = "CE208 (SPODES v2)",
                    ScopDescription = "10.x.208x.x.x.x",
                    Symbol = "CE208 (SPODES v2)",
                    RequiredDeviceSessionSettings = DataModel.DeviceSessionRequiredSettings.Timeout | DataModel.DeviceSessionRequiredSettings.DestinationAddress1 | DataModel.DeviceSessionRequiredSettings.DevicePassword1,
                    Features = new(DefaultSettings.DefaultFeatures)
                },
                new DeviceVersion(this)
                {
                    Caption = "CE208 (SPODES v4)",
                    ScopDescription = "12.x.208x.x.x.x",
                    Symbol = "CE208 (SPODES v4)",
                    RequiredDeviceSessionSettings = DataModel.DeviceSessionRequiredSettings.Timeout | DataModel.DeviceSessionRequiredSettings.DestinationAddress1 | DataModel.DeviceSessionRequiredSettings.DevicePassword1,
                    Features = new(DefaultSettings.DefaultFeatures)
                }
            };
        }
    }
}
