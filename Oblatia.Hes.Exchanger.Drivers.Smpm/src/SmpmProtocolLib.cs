/*
 * Tells the host about the SMP-M protocol library: localized name and description, capability
 * flags all set to false, a version, and two range-checked settings with a form to edit them. It
 * also hands out a protocol factory that carries the Runtime set through the required property.
 */
using Oblatia.Hes.Exchanger.Core;
using System.Collections.Generic;
using System.Globalization;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm;

internal class SmpmProtocolLib : IProtocolLibrary, IRuntimeRequiredLibrary
{
        /// <summary>
        /// A static localizer, so calling SetCulture on any instance changes the strings that every
        /// instance returns.
        /// </summary>
        internal static readonly StringLocalizer StringLocalizer = new StringLocalizer(Resources.ResourceManager, null);
        /// <summary>
        /// Must be set in the object initializer, because GetProtocolFactory passes it to every
        /// protocol it creates.
        /// </summary>
        public required Runtime Runtime { get; set; }

        public ProtocolFactory GetProtocolFactory()
        {
                return new SmpmProtocolFactory(Runtime);
        }

        public void SetCulture(CultureInfo cultureInfo) => StringLocalizer.SetCulture(cultureInfo);

        public string Name => StringLocalizer["LibName"];
        public string Description => StringLocalizer["LibDescription"];
        public string TagDesc { get; } = "SMP-M";
        public byte[] LibraryIcon => null;
        public bool IsSessionBasedProtocol { get; } = false;
        public bool IsServerProtocol { get; } = false;
        public bool IsPushSupported { get; } = false;
        public bool IsClientProtocol { get; } = false;
        public string Symbol { get; } = "PROTO_SMP_M";
        public CeVersion Version { get; } = new CeVersion(1, 0, 0);
        /// <summary>
        /// The wait time defaults to 30 seconds and may range from 1 second to 5 minutes. The
        /// resend count defaults to 3, within 1 to 10. Captions are lambdas, so their text follows
        /// the culture active when they are read.
        /// </summary>
        public IReadOnlyDictionary<string, Setting> Settings { get; } = new LibrarySettings
        {
                ["SMPM_WAIT_TIME"] = new Setting(() => StringLocalizer["SMPM_WAIT_TIME"], typeof(TimeSpan), TimeSpan.FromSeconds(30),
                        SmpmProtocolLibValidators.MinMaxValidator(TimeSpan.FromSeconds(1), TimeSpan.FromMinutes(5), () => StringLocalizer["SMPM_WAIT_TIME"])),
                ["SMPM_RESEND_COUNT"] = new Setting(() => StringLocalizer["SMPM_RESEND_COUNT"], typeof(int), 3,
                        SmpmProtocolLibValidators.MinMaxValidator(1, 10, () => StringLocalizer["SMPM_RESEND_COUNT"]))
        };
        /// <summary>
        /// Each read builds a new form over the same Settings dictionary.
        /// </summary>
        public SettingsForm Form => new SmpmProtocolSettingsForm(Settings);
}
