/*
 * Device UI library for the BiSync path. It resolves a device version from the reported device
 * type, falling back to a fixed entry when none matches. It also attaches a confirmed apply
 * command to the configuration and meters nodes before base processing.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Common;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M
{
    internal sealed class CeUiLibraryUspd : CeUiLibraryUspdBiSync
    {
        private readonly Runtime mt;

        public CeUiLibraryUspd(DeviceVersion version, Runtime runtime) : base(version, runtime)
        {
            mt = runtime;
        }

        protected override DeviceVersion GetBiSyncDeviceVersion(string deviceType)
        {
            // A null device type is compared as an empty string, so it matches only a version
            // whose ScopDescription is empty.
            var deviceVersion = this.Version.DeviceLibrary.DevVersions.FirstOrDefault(x => x.ScopDescription == (deviceType ?? ""));

			if (deviceVersion == null)
			{
				// When no version matches, an info message is logged and the "4.16" entry is used;
				// the result is still null if that entry is also absent.
				mt.LogInfo(Main.GetString("Error_VersionLower"));
				deviceVersion = this.Version.DeviceLibrary.DevVersions.FirstOrDefault(x => x.ScopDescription == "4.16");
			}
			return deviceVersion;
        }
        protected override void OnConfigurationResolved(CEDeviceConfiguration config)
        {
            // ConfirmationDialogSymbol is the same symbol Main registers as a confirmation dialog,
            // so its texts come from that registration.
            AtCommand applyCommand = new AtCommand("APPLY_CONFIGURATION_CMD")
            {
                Caption = Main.StringLocalizer[Main.GetString(Properties.Resources.Apply)],
                Description = Main.StringLocalizer[Main.GetString(Properties.Resources.Apply)],
                ConfirmationRequired = true,
                ConfirmationDialogSymbol = "USPD805m.Dialogs.ApplyConfiguration",
                CommandIcon = Oblatia.AdminTools.SharedResources.Properties.Resources.ICONS_APPLY,
            };

            // One command instance is shared by both nodes; a node missing from the dictionary is
            // skipped by the null-conditional call.
            config.Nodes.GetValueOrDefault("AT_LIB_NODE_CONFIGURATION")?.Commands.Add(applyCommand);
            config.Nodes.GetValueOrDefault("AT_LIB_NODE_METERS")?.Commands.Add(applyCommand);

            base.OnConfigurationResolved(config);
        }
    }
}
