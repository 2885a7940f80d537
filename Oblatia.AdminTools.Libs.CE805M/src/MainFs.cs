/*
 * Describes the CE805M meter library to the admin tools: the constructor fills in its identity,
 * supported channel and protocol ids, a panel icon loaded from an embedded resource, and a list of
 * device versions. Each version is built by one helper that falls back to a default set of session
 * flags and an empty feature set. LanguageSet points the shared localizer and three resource
 * classes at one culture, and Utils turns a version plus runtime into a UI device object.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Properties;
using Oblatia.Cloud.Primitives;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using SkiaSharp;
using System.Globalization;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CE805M
{
    public class MainFs : DeviceLibraryFs
    {
        public override void LanguageSet(CultureInfo culture)
        {
            // Switching all four resource sources together keeps strings from the shared,
            // meter-common and local resources in the same language.
            Main.StringLocalizer.SetCulture(culture);
            CEDlmsMeterCommon.Properties.Resources.Culture = culture;
            SharedResources.Properties.Resources.Culture = culture;
            Properties.Resources.Culture = culture;
        }

        #region Конструкторы
        public MainFs()
        {
            DeviceClass = DeviceClasses.AT_DEVCLASS_UNKNOWN;
            Caption = "CE805M";
            Description = "CE805M";
            Symbol = "AT_DEVICE_LIB_CE_805";
            // Any exception while reading or decoding the icon is rethrown unchanged, so a loading
            // failure aborts construction.
            PanelDevicesImage = GetImage();

            CommChannelsIds = ["CHAN_TYPE_TCP",
                               "CHAN_TYPE_RS232",
                               "CHAN_TYPE_DALNOVO"];

            ExchProtocolsIds = ["PROTO_BISYNC"];

            DevVersions = GetVersions();
        }
        #endregion Конструкторы

        private SKImage GetImage()
        {
            SKImage? image = null;
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                // Embedded resource names follow the default namespace plus folder path, so moving
                // or renaming the icon file changes this string.
                const string resourceName = "Oblatia.AdminTools.Libs.CE805M.img.CE805M.ico";
                using Stream? resourceStream = assembly.GetManifestResourceStream(resourceName);
                using SKBitmap? bitmap = SKBitmap.Decode(resourceStream);
                image = SKImage.FromBitmap(bitmap);
            }
            catch (Exception)
            {
                throw;
            }

            return image;
        }

        private List<DeviceVersion> GetVersions()
        {
            // No caption is passed, so each symbol such as "CE805M v4.16" also becomes that
            // version's Caption, while "4.16" goes to ScopDescription.
            return
            [
                CreateDeviceVersion("CE805M v4.16",
                "4.16"),

                CreateDeviceVersion("CE805M v4.17",
                "4.17"),
            ];
        }

        #region Методы
        private DeviceVersion CreateDeviceVersion(
string symbol,
string description,
string? caption = null,
DeviceSessionRequiredSettings? requiredSessionSettings = null)
        {
            // Used only when the caller passes no settings; five flags are combined into one
            // value.
            const DeviceSessionRequiredSettings defaultSettings =
                DeviceSessionRequiredSettings.REQUIRED_ATTRIBUTE |
                DeviceSessionRequiredSettings.AVAILABLE_ATTRIBUTE |
                DeviceSessionRequiredSettings.SESSION_ID_ATTRIBUTE |
                DeviceSessionRequiredSettings.AUTHENTICATION_ATTRIBUTE |
                DeviceSessionRequiredSettings.ENCRYPTION_ATTRIBUTE;

            return new DeviceVersion(this)
            {
                Caption = caption ?? symbol,
                ScopDescription = description,
                Symbol = symbol,
                RequiredDeviceSessionSettings = requiredSessionSettings ?? defaultSettings,
                Features = new HashSet<DeviceVersionFeatures>()
            };
        }
        #endregion Методы
    }






    internal static class Utils
    {
        public static AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime)
        {

            // The version is not inspected here, so every version gets the same UI device type.
            return new CeUiLibraryUspd(version, runtime);
        }
    }
}
