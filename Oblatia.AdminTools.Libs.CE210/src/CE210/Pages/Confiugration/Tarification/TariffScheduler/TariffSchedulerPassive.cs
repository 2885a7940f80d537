/*
 * Handles the passive tariff schedule page, which supports read, write and an activate command.
 * Its data, created with a true flag, is persisted under its own page key through Helper. Exchange
 * first confirms the data type, then dispatches on the action. Read and Write call Helper with the
 * passive schedule object key. Command runs each command whose state is On, and only the activate
 * command is accepted. Failure results and exceptions are logged rather than rethrown, and the
 * last result decides Pass or Fail. Unknown actions and unknown commands throw instead.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE210.Pages.Confiugration.Tarification.TariffScheduler.Commands;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE210.Pages.Confiugration.Tarification.TariffScheduler;

[AtNode(@"AT_LIB_NODE_CONFIGURATION/AT_LIB_NOTE_TARIFICATION/AT_LIB_NODE_TARIFF_SCHEDULER/AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE", NodesTypes.Page)]
[AtLibraryKey("AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE_PAGE")]
public class TariffSchedulerPassive : Page
{
    private readonly Runtime _runtime;
    private readonly string _pageStoreKey = "TARIFF_SCHEDULER_PASSIVE";

    public TariffSchedulerPassive(Runtime runtime)
    {
        _runtime = runtime;
        // The flag is true here and false on the active page; it is the only constructor
        // difference in their data.
        Data = new TariffSchedulerPageData(true);

        // Activate is the only command registered, so it is the only one Exchange can find in the
        // On state.
        Commands = [
            new TariffCommandActivate()
        ];
    }

    public override void Load(IKeyValueStore store)
    {
        var data = Data as TariffSchedulerPageData ?? throw new ArgumentNullException(nameof(data));
        Helper.LoadData(_pageStoreKey, data, store);
    }

    public override void Save(IKeyValueStore store)
    {
        var data = Data as TariffSchedulerPageData ?? throw new ArgumentNullException(nameof(data));
        Helper.SaveData(_pageStoreKey, data, store);
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var action = context.Action;
        // The data check comes before the switch, so with the wrong data type even an unknown
        // action returns silently instead of throwing.
        if (Data is not TariffSchedulerPageData data) return;
        // res starts false, so a read or write that throws ends as Fail.
        var res = false;

        switch (action)
        {
            case Actions.Read:

                try
                {
                    res = await Helper.ReadTariffScheduler(data, context.Session, "ST_AC_PASSIVE_SHEDULE_EXTENDED", cancellationToken);
                    if (!res)
                        _runtime.LogError(string.Format(Main.GetString(Resources.Log_ReadError), Main.GetString(Resources.Log_PassiveSchedule), string.Empty));
                }
                catch (Exception e)
                {
                    _runtime.LogError(string.Format(Main.GetString(Resources.Log_ReadError), Main.GetString(Resources.Log_PassiveSchedule), e.Message));
                }
                break;
            case Actions.Write:
                try
                {
                    res = await Helper.WriteTariffScheduler(data, context.Session, "ST_AC_PASSIVE_SHEDULE_EXTENDED", cancellationToken);
                    if (!res)
                        _runtime.LogError(string.Format(Main.GetString(Resources.Log_WriteError), Main.GetString(Resources.Log_PassiveSchedule), string.Empty));
                }
                catch (Exception e)
                {
                    _runtime.LogError(string.Format(Main.GetString(Resources.Log_WriteError), Main.GetString(Resources.Log_PassiveSchedule), e.Message));
                }
                break;

            case Actions.Command:
                // Only commands switched On are run; if none are On, res stays false and the page
                // is marked Fail.
                var selected = Commands.Where(x => x.State == AtCommandState.On);

                foreach (var command in selected)
                {
                    switch (command)
                    {
                        case TariffCommandActivate:
                            try
                            {
                                // Each activation overwrites res, so with several selected
                                // commands the final state reflects only the last one.
                                res = await Helper.ActivateTariffScheduler(data, context.Session, "FUNC_ACTIVATE_TARIFF_SCHEDULE", cancellationToken);
                                if (!res)
                                    _runtime.LogError(string.Format(Main.GetString(Resources.Log_CommandError), Main.GetString(Resources.Log_Activate), string.Empty));
                                // continue moves on to the next selected command instead of
                                // reaching the default branch.
                                continue;
                            }
                            catch (Exception e)
                            {
                                _runtime.LogError(string.Format(Main.GetString(Resources.Log_CommandError), Main.GetString(Resources.Log_Activate), e.Message));
                                continue;
                            }
                        // An On command of any other type throws out of Exchange, leaving
                        // ExecStates unchanged.
                        default:
                            // Invalid command
                            throw new Exception("Invalid command");
                    }
                }
                break;
            default:
                // Actions other than Read, Write and Command throw, so they never reach the status
                // update below.
                throw new InvalidOperationException();
        }

        // Read, Write and Command all end here, and their logged failures become Fail.
        data.ExecStates = res ? ParExecStates.Pass : ParExecStates.Fail;
    }
}
