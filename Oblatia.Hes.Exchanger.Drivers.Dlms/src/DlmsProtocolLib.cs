/*
 * Describes the DLMS driver to its host: a localized name and description, the shared
 * Global.Settings definitions, a settings form, the Gurux assemblies it exports, and flags marking
 * it as neither a session, server nor push protocol. Runtime should be set before
 * GetProtocolFactory, since each new factory keeps the value it receives then and uses it for
 * logging.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Gurux.DLMS.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;
using System.Resources;

namespace Oblatia.Hes.Exchanger.Drivers.Dlms
{
    public class DlmsProtocolLib : IProtocolLibrary, IRuntimeRequiredLibrary
    {
        public Runtime Runtime { get; set; }

        /// <summary>
        /// Changes the culture of the shared Global.StringLocalizer, so Name, Description and
        /// GetString follow it.
        /// </summary>
        public void SetCulture(CultureInfo cultureInfo)
        {
            Global.StringLocalizer.SetCulture(cultureInfo);
        }

        public string GetString(string key)
        {
            return Global.StringLocalizer[key];
        }

        public string Name => Global.StringLocalizer["LibName"];

        public string Description => Global.StringLocalizer["LibDescription"];

        public byte[]? LibraryIcon => null;

        public bool IsSessionBasedProtocol { get; } = false;

        public bool IsServerProtocol { get; } = false;

        public bool IsPushSupported { get; } = false;

        /// <summary>
        /// Has no initializer, so it reads false like the flags above.
        /// </summary>
        public bool IsClientProtocol { get; }

        public IReadOnlyDictionary<string, Setting> Settings => Global.Settings;

        /// <summary>
        /// Each read creates a new form, just as each read of ExportsAssembliesNames creates a new
        /// array.
        /// </summary>
        public SettingsForm Form => new DlmsProtocolSettingsForm();

        public string[] ExportsAssembliesNames => new[] { "Gurux.DLMS", "Gurux.Net" };

        public ProtocolFactory GetProtocolFactory()
        {
            return new DlmsProtocolFactory(Runtime);
        }

        public string TagDesc { get; } = "DLMS";

        public string Symbol { get; } = "PROTO_DLMS";

        public CeVersion Version { get; } = new(1, 0, 0);
    }
}
