/*
 * A command page that holds the injected configure-command parameter in one group with no table or
 * title and links that parameter back to its group. Exchange does not send the command itself. It
 * only makes sure the library's localization dictionary exists for the device session and
 * refreshes the sender through a callback. A cancellation is logged through Logger alone, while
 * any other exception also goes to NLog, and neither reaches the caller.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Common;
using Oblatia.AdminTools.Libs.CE805M.Logger;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Commands.ConfigurationPage
{
    [AtLibraryKey("AT_CONFIGURATE_PAGE")]
    [AtNode(@"AT_LIB_NODE_COMMANDS/1AT_LIB_NODE_CONFIGURATE_PAGE", TreeNodesType.Command)]
    public class ConfigurationPage : Page
    {
        private readonly Parameter _CONFIGURATE_COMMAND;

        private readonly Runtime _runtime;

        /// <summary>
        /// The parameter is resolved by the same AT_CONFIGURATE_COMMAND key that ConfigurateMode
        /// carries, so the page shows that instance.
        /// </summary>
        public ConfigurationPage(Runtime runtime, [AtLibraryKey("AT_CONFIGURATE_COMMAND")] Parameter CONFIGURATE_COMMAND)
        {
            _runtime = runtime;
            Editable = false;

            Groups = new ObservableCollection<Group>()
            {
                new Group
                {
                    Visible = true,
                    Symbol = "ConfigurationPage_ConfigurationGroup",
                    Editable = true,
                    ShowTable = false,
                    ShowTitle = false,
                    Parameters = new ObservableCollection<Parameter> {CONFIGURATE_COMMAND }
                }
            };

            _CONFIGURATE_COMMAND = CONFIGURATE_COMMAND;

            // Sets GroupObj so each parameter knows the group that contains it, as the
            // DecoratorVersionPage constructor does.
            foreach (Group g in Groups)
            {
                foreach (Parameter p in g.Parameters)
                {
                    p.GroupObj = g;
                }
            }
        }

        public override async System.Threading.Tasks.Task Exchange(PageExchangeContext context, System.Threading.CancellationToken cancellationToken)
        {
            IDeviceSession deviceSession = context.DeviceSession;

            try
            {
                // The callback ignores its sender argument and only asks the context to refresh.
                await Main.Localizator.CreateLibraryDictionaryIfNeed(deviceSession, context.PageTask, sender => context.RefreshSender());
            }
            catch (System.OperationCanceledException ex)
            {
                // The cancellation is swallowed after logging, so Exchange completes normally when
                // cancelled.
                Logger.Logger.Error(null, ex.Message);
            }
            catch (System.Exception ex)
            {
                await NLogLogger.Instance.Error(ex);
                Logger.Logger.Error(null, ex.Message);
            }
        }
    }
}
