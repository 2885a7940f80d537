/*
 * Page for the active tariff schedule, bound to a configuration tree node by its attributes. Its
 * TariffSchedulerPageData is persisted in a key-value store under a fixed key through Helper. On a
 * device read it is filled by Helper.ReadTariffScheduler from the session state
 * "ST_AC_ACTIVE_SHEDULE_EXTENDED". The outcome of the read is reported through the data's
 * ExecState and through localized error log entries.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler;

[AtLibraryKey("AT_LIB_NODE_TARIFF_SCHEDULER_ACTIVE_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NOTE_TARIFICATION/AT_LIB_NODE_TARIFF_SCHEDULER/AT_LIB_NODE_TARIFF_SCHEDULER_ACTIVE", TreeNodesType.TariffSchedulerActive)]
public class TariffSchedulerActive : Page
{
    private readonly Runtime _runtime;
    private readonly ICEStringLocalizer _localizer;
    private readonly string _pageStoreKey = "TARIFF_SCHEDULER_ACTIVE";

    public TariffSchedulerActive(Runtime runtime, ICEStringLocalizer localizer)
    {
        _runtime = runtime;
        _localizer = localizer;

        Data = new TariffSchedulerPageData(false);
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
        // Only reads are supported; any other action type, writes included, throws before the
        // data's state is touched.
        if (context.DeviceActionType != DeviceActionType.Read)
        {
            throw new InvalidOperationException();
        }

        if (Data is not TariffSchedulerPageData data)
            return;
        // NONE_READING marks the data as in progress until the final state is set below.
        data.ExecState = ParameterExecutionState.NONE_READING;
        var res = false;
        try
        {
            res = await Helper.ReadTariffScheduler(data, context.Session, "ST_AC_ACTIVE_SHEDULE_EXTENDED", cancellationToken);
            if (!res)
            {
                // A false result carries no exception text, so the detail slot of the message is
                // left empty.
                _runtime.LogError(string.Format(_localizer["Log_ReadError"], _localizer["Log_ActiveSchedule"], string.Empty));
            }
        }
        catch (Exception ex)
        {
            // Every exception, cancellation included, is logged here rather than propagated, and
            // leaves res false so the state ends as READING_FALSE.
            _runtime.LogError(string.Format(_localizer["Log_ReadError"], _localizer["Log_ActiveSchedule"], ex.Message));
        }
        data.ExecState = res ? ParameterExecutionState.READING_TRUE : ParameterExecutionState.READING_FALSE;
    }
}
