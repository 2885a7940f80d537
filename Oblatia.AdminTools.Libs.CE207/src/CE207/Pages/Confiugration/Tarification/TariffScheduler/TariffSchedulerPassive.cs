/*
 * Provides the editable passive tariff schedule page. Its TariffSchedulerPageData, built with
 * true, is persisted under TARIFF_SCHEDULER_PASSIVE and is read and written through Helper with
 * the ST_AC_PASSIVE_SHEDULE_EXTENDED name. The constructor also attaches a TariffCommandActivate
 * button. Exchange dispatches on the context action, and for command execution it runs each
 * selected command, calling Helper.ActivateTariffScheduler with FUNC_ACTIVATE_TARIFF_SCHEDULE. A
 * failure is logged, and each completed action ends by setting Success or Fail on the data.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Tarification.TariffScheduler.Commands;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Tarification.TariffScheduler
{
    [AtLibraryKey("AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE_PAGE")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NOTE_TARIFICATION/AT_LIB_NODE_TARIFF_SCHEDULER/AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE", NodesTypes.TableList)]
    public class TariffSchedulerPassive : Page
    {
        private readonly Runtime _runtime;
        private readonly string _pageStoreKey = "TARIFF_SCHEDULER_PASSIVE";

        public TariffSchedulerPassive(Runtime runtime)
        {
            _runtime = runtime;

            Data = new TariffSchedulerPageData(true);

            // As built here, the page offers this one command, and Exchange rejects any other
            // selected command type.
            Commands = new ObservableCollection<AtCommand>(
                new List<AtCommand>
                {
                    new TariffCommandActivate()
                }
            );
        }

        public override void Load(IKeyValueStore store)
        {
            if (Data is not TariffSchedulerPageData data)
                throw new ArgumentNullException(nameof(data));

            Helper.LoadData(_pageStoreKey, data, store);
        }

        public override void Save(IKeyValueStore store)
        {
            if (Data is not TariffSchedulerPageData data)
                throw new ArgumentNullException(nameof(data));

            Helper.SaveData(_pageStoreKey, data, store);
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var action = context.Action;
            // Unlike the active page, the action is not checked first, so a Data of the wrong type
            // returns before an unknown action can throw.
            var data = Data as TariffSchedulerPageData;

            if (data == null)
                return;

            // Starts false, so a thrown helper call or an empty command selection leaves the page
            // marked Fail.
            bool res = false;

            switch (action)
            {
                case Actions.Read:
                    try
                    {
                        res = await Helper.ReadTariffScheduler(data, context.Session, "ST_AC_PASSIVE_SHEDULE_EXTENDED",
                            cancellationToken);

                        if (!res)
                            _runtime.LogError(string.Format(Main.GetString(Resources.Log_ReadError),
                                Main.GetString(Resources.Log_PassiveSchedule), string.Empty));
                    }
                    catch (Exception e)
                    {
                        _runtime.LogError(string.Format(Main.GetString(Resources.Log_ReadError),
                            Main.GetString(Resources.Log_PassiveSchedule), e.Message));
                    }
                    break;
                case Actions.Write:
                    try
                    {
                        res = await Helper.WriteTariffScheduler(data, context.Session, "ST_AC_PASSIVE_SHEDULE_EXTENDED",
                            cancellationToken);

                        if (!res)
                            _runtime.LogError(string.Format(Main.GetString(Resources.Log_WriteError),
                                Main.GetString(Resources.Log_PassiveSchedule), string.Empty));
                    }
                    catch (Exception e)
                    {
                        _runtime.LogError(string.Format(Main.GetString(Resources.Log_WriteError),
                            Main.GetString(Resources.Log_PassiveSchedule), e.Message));
                    }
                    break;
                case Actions.CommandExecution:
                    // Where is evaluated lazily, so the filter runs while the loop below iterates
                    // and reads each command's selection state at that moment.
                    IEnumerable<AtCommand> selected = Commands.Where(x => x.State == AtCommandState.Selected);

                    // With no command selected, the loop body never runs, res stays false and the
                    // page is marked Fail. With several selected, each result overwrites res, so
                    // the last processed command decides the final state.
                    foreach (AtCommand at_command in selected)
                    {
                        // Matched by type; the string identifier passed to the command's base is
                        // not consulted.
                        if (at_command is TariffCommandActivate)
                        {
                            try
                            {
                                // Passes the page data and the function name to the helper. For
                                // example, one selected Activate command whose call returns true
                                // gives Success.
                                res = await Helper.ActivateTariffScheduler(data, context.Session, "FUNC_ACTIVATE_TARIFF_SCHEDULE",
                                    cancellationToken);

                                if (!res)
                                    _runtime.LogError(string.Format(Main.GetString(Resources.Log_CommandError),
                                        Main.GetString(Resources.Log_Activate), string.Empty));
                            }
                            catch (Exception e)
                            {
                                _runtime.LogError(string.Format(Main.GetString(Resources.Log_CommandError),
                                    Main.GetString(Resources.Log_Activate), e.Message));
                            }
                        }
                        else
                        {
                            // A selected command of any other type aborts Exchange with an
                            // exception and skips the ExecStates update. Results of commands
                            // processed earlier in the loop are then not recorded.
                            throw new Exception("Invalid command");
                        }
                    }
                    break;
                default:
                    // Read, Write and CommandExecution are the only actions this page accepts.
                    throw new InvalidOperationException();
            }

            // Reflects only the last helper call made in this exchange; a caught exception counts
            // as Fail.
            data.ExecStates = res ? ParExecStates.Success : ParExecStates.Fail;
        }
    }
}
