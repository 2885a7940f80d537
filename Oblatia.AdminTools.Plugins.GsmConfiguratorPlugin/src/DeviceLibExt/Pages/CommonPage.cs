/*
 * A page object tied to one module type and one firmware version range, whose Exchange first saves
 * the node's settings for that module type. When the node's current module type matches, it finds
 * the first tree page that belongs to the same module, accepts the current module's version and
 * has an exchange delegate. It awaits that delegate and then saves again. Save hands persistence
 * to the connection-settings page in the same node. SetId and SetGuidFromGsmGroup only store
 * values on the page.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Utils;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Pages
{
    public class CommonPage : Page
    {
        /// <summary>
        /// Module type this page serves; Exchange compares it with the node's current module type
        /// and with the types of the other pages.
        /// </summary>
        public readonly ModuleType _ModuleType;
        private Main _Main;
        public bool ILast = false;

        public delegate Task CommonPageExchangeDelegate(PageExchangeContext context, CancellationToken token);

        public CommonPageExchangeDelegate ExchangeDel;


        public int _Id { get; private set; }

        public DeviceNodeStorage Node { get; private set; }

        /// <summary>
        /// Exchange reads elements 0 and 1 of this array as the lower and upper bounds for the
        /// version check, so it needs at least two entries.
        /// </summary>
        public ModuleVers[] VersRange { get; private set;}

        public CommonPage(IShell shell, ILogger logger, Main mainClass, ModuleType type, DeviceNodeStorage node, ModuleVers[] vers)
        {
            _Main = mainClass;
            Node = node; 
            Shell = shell;
            Logger = logger;
            _ModuleType = type;
            VersRange = vers;
        }

        public IShell Shell { get; }

        public ILogger Logger { get; }

        public void SetId(int _id)
        {
            this._Id = _id;
        }

        private string _guid = String.Empty;
        private string _StorageKey = String.Empty;

        /// <summary>
        /// The key joins the page's ToString text, the stored GUID and the model name for the type;
        /// until SetGuidFromGsmGroup runs the GUID is empty, so two underscores sit side by side.
        /// </summary>
        private string CreateStorageKey(ModuleType type)
        {
            return this.ToString() + "_" + _guid + "_" + DeviceNodeStorage.GetGsmModelName(type);
        }

        public void SetGuidFromGsmGroup(GsmParamGroup group)
        {
            _guid = group.GUID;
            var _newKey = CreateStorageKey(_ModuleType);
        }

        public override void Save(IKeyValueStore keyValueStore)
        {
            // The node is matched by its caption against the localized "ConnectionSetting" text;
            // First throws InvalidOperationException when no node has that caption.
            var connectNode = Node.MainTreeNodes.First(x => x.Caption == Main.GetString("ConnectionSetting", ResourceSource.Plagin));
            connectNode?.PageObj.Save(keyValueStore);
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken token)
        {
            // The range comes from the module model's FrimwareVersionFrom and
            // FrimwareVersionBefore values, and the save runs before the module check, so every
            // page saves even when its module is not current.
            var versRange = ModuleVers.CreateVersRange(Node.GetGsmModel(_ModuleType).FrimwareVersionFrom, Node.GetGsmModel(_ModuleType).FrimwareVersionBefore);
            Node.Save(_ModuleType, Shell.GetKeyValueStore(_Main), versRange);
            if (Node.CurrentModuleType != _ModuleType)
                return;
            if (this.ExchangeDel != null)
            {
                // The query is lazy and runs only at FirstOrDefault. It skips the connect page and
                // keeps CommonPages of this module type whose VersRange accepts the current
                // module's version and whose delegate is set, in tree order. The chosen page may
                // be this page or another one.
                var otherPages = Node.MainTreeNodes
                    .Where(x => x.Symbol != "GsmConfigurator_GsmConnectPage")
                    .Where(x =>
                    {
                        var commonPage = x.PageObj as CommonPage;
                        if (commonPage is null) return false;
                        var isSameModule = commonPage._ModuleType == _ModuleType;
                        var isValidVersion = ModuleVers.CheckOnEntry(Node.ModuleTypeAndVers[Node.CurrentModuleType], commonPage.VersRange[0], commonPage.VersRange[1]);
                        return isSameModule && isValidVersion;
                    })
                    .Where(x =>
                    {
                        var commonPage = x.PageObj as CommonPage;
                        return commonPage.ExchangeDel != null;
                    });
                    var firstPage = otherPages.FirstOrDefault();

                if (firstPage is null)
                    return;

                // While Main.SubExchangeStarted is set, no delegate runs, but the second save
                // below still happens.
                if (!Main.SubExchangeStarted && firstPage != null)
                {
                    await (firstPage.PageObj as CommonPage).ExchangeDel(context, token);
                }
            }
            // This second save runs after the delegate has been awaited, so the stored values
            // reflect the node after the exchange.
            Node.Save(_ModuleType, Shell.GetKeyValueStore(_Main), versRange);
        }
    }
}
