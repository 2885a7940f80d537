/*
 * Shows the active tariff schedule as a read-only page. The constructor gives it data created with
 * a false flag. Load and Save persist that data under a fixed page key through Helper. Exchange
 * accepts only Read: it asks Helper to fill the data from the device object key, logs a failure
 * result or an exception, and records Pass or Fail.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE210.Pages.Confiugration.Tarification.TariffScheduler;

[AtNode(@"AT_LIB_NODE_CONFIGURATION/AT_LIB_NOTE_TARIFICATION/AT_LIB_NODE_TARIFF_SCHEDULER/AT_LIB_NODE_TARIFF_SCHEDULER_ACTIVE", NodesTypes.Page)]
[AtLibraryKey("AT_LIB_NODE_TARIFF_SCHEDULER_ACTIVE_PAGE")]
public class TariffSchedulerActive : Page
{
    private readonly Runtime _runtime;
    /// <summary>
    /// This is the store key for this page's data, separate from the passive page's key.
    /// </summary>
    private readonly string _pageStoreKey = "TARIFF_SCHEDULER_ACTIVE";

    public TariffSchedulerActive(Runtime runtime)
    {
        _runtime = runtime;
        Data = new TariffSchedulerPageData(false);
    }

    public override void Load(IKeyValueStore store)
    {
        // This throws if Data has been replaced with another type, so load never runs against the
        // wrong shape.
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
        // Any action other than Read throws before the session is touched, which makes this page
        // read-only.
        switch (context.Action)
        {
            case Actions.Read:
                break;
            default:
                throw new InvalidOperationException();
        }

        // If Data is not the expected type, the method returns here without setting ExecStates.
        if (Data is not TariffSchedulerPageData data) return;

        // res stays false when the read throws, so an exception ends as Fail as well as being
        // logged.
        var res = false;

        try
        {
            res = await Helper.ReadTariffScheduler(data, context.Session, "ST_AC_ACTIVE_SHEDULE_EXTENDED", cancellationToken);
            if (!res)
                _runtime.LogError(string.Format(Main.GetString(Resources.Log_ReadError), Main.GetString(Resources.Log_ActiveSchedule), string.Empty));
        }
        catch (Exception e)
        {
            // The exception message fills the last format slot, which is left empty when the read
            // merely returns false.
            _runtime.LogError(string.Format(Main.GetString(Resources.Log_ReadError), Main.GetString(Resources.Log_ActiveSchedule), e.Message));
        }

        // The result is written to the page data only after logging, whether the read succeeded or
        // not.
        data.ExecStates = res ? ParExecStates.Pass : ParExecStates.Fail;
    }
}
