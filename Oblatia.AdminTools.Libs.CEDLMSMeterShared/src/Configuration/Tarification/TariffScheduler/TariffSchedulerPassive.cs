/*
 * Configuration page for the passive tariff schedule. It holds a TariffSchedulerPageData created
 * with true, keeps it in the local key-value store under a fixed key, and exchanges it with the
 * meter. Read and Write go through the extended passive schedule state. Exec runs the enabled
 * activate command through the tariff schedule activation function. Exceptions from these calls
 * are logged and end in a failed ExecState instead of propagating.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler.Commands;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler
{
    /// <summary>
    /// Схема тарифного расписания (пассивный календарь). Страница конфигурации.
    /// </summary>
    [AtLibraryKey("AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE_PAGE")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NOTE_TARIFICATION/AT_LIB_NODE_TARIFF_SCHEDULER/AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE", TreeNodesType.Page)]
    public class TariffSchedulerPassive : Page
    {
        #region Private fields

        private readonly Runtime _runtime;

        private readonly ICEStringLocalizer _localizer;

        /// <summary>
        /// Fixed key under which Load and Save keep the page data in the store.
        /// </summary>
        private readonly string _pageStoreKey;

        #endregion Private fields

        #region Ctor

        /// <summary>
        /// Конструктор схемы тарифного расписания (пассивного)
        /// </summary>
        public TariffSchedulerPassive(Runtime runtime, ICEStringLocalizer localizer)
        {
            _pageStoreKey = "TARIFF_SCHEDULER_PASSIVE";
            _runtime = runtime;
            _localizer = localizer;

            var data = new TariffSchedulerPageData(true);
            Data = data;

            Commands = new ObservableCollection<AtCommand>()
            {
                new TariffCommandActivate(_localizer),
            };
        }

        #endregion Ctor

        #region public methods

        public override void Load(IKeyValueStore store)
        {
            // Load and Save throw when Data is not TariffSchedulerPageData, while Exchange just
            // returns in that case.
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
            var dactionType = context.DeviceActionType;

            if (Data is not TariffSchedulerPageData data)
                return;

            // Holds the result of the last operation run. It stays false when Exec finds no
            // enabled command, so that case ends as Failure.
            bool res = false;

            switch (dactionType)
            {
                case DeviceActionType.Read:

                    try
                    {
                        // A false result and an exception are logged with the same message, the
                        // exception adding its text; neither is rethrown, and Write below follows
                        // the same pattern.
                        res = await Helper.ReadTariffScheduler(data, context.Session, $"ST_AC_PASSIVE_SHEDULE_EXTENDED", cancellationToken);

                        if (!res)
                            _runtime.LogError(string.Format(_localizer["Log_ReadError"], _localizer["Log_PassiveSchedule"], string.Empty));
                    }
                    catch (Exception ex)
                    {
                        _runtime.LogError(string.Format(_localizer["Log_ReadError"], _localizer["Log_PassiveSchedule"], ex.Message));
                    }

                    break;

                case DeviceActionType.Write:

                    try
                    {
                        res = await Helper.WriteTariffScheduler(data, context.Session, $"ST_AC_PASSIVE_SHEDULE_EXTENDED", cancellationToken);

                        if (!res)
                            _runtime.LogError(string.Format(_localizer["Log_WriteError"], _localizer["Log_PassiveSchedule"], string.Empty));
                    }
                    catch (Exception ex)
                    {
                        _runtime.LogError(string.Format(_localizer["Log_WriteError"], _localizer["Log_PassiveSchedule"], ex.Message));
                    }

                    break;

                case DeviceActionType.Exec:
                    // Only enabled commands run; when several activate commands are enabled,
                    // ExecState reflects the last one.
                    var commands = Commands.Where(x => x.State == AtCommandState.Enabled);

                    foreach (AtCommand command in commands)
                    {
                        if (command is TariffCommandActivate)
                        {
                            try
                            {
                                res = await Helper.ActivateTariffScheduler(data, context.Session, $"FUNC_ACTIVATE_TARIFF_SCHEDULE", cancellationToken);

                                if (!res)
                                    _runtime.LogError(string.Format(_localizer["Log_CommandError"], _localizer["Log_Activate"], string.Empty));
                            }
                            catch (Exception ex)
                            {
                                _runtime.LogError(string.Format(_localizer["Log_CommandError"], _localizer["Log_Activate"], ex.Message));
                            }

                            continue;
                        }

                        // Any enabled command other than TariffCommandActivate aborts the exchange
                        // with an exception, before ExecState is set.
                        throw new Exception("Invalid command");
                    }

                    break;

                default:
                    // Action types other than Read, Write and Exec throw before ExecState is set.
                    throw new InvalidOperationException();
            }

            // The page-wide state comes from res alone, so an exception that was caught and logged
            // yields Failure.
            data.ExecState = res ? ParameterExecutionState.Success : ParameterExecutionState.Failure;
        }

        #endregion public methods
    }
}
