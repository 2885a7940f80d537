/*
 * Provides the read-only active tariff schedule page, a table list whose TariffSchedulerPageData
 * is persisted under the TARIFF_SCHEDULER_ACTIVE key. Exchange accepts only the Read action. It
 * loads the schedule through Helper.ReadTariffScheduler using the ST_AC_ACTIVE_SHEDULE_EXTENDED
 * name, logs any failure, and records Success or Fail on the data.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Tarification.TariffScheduler
{
    [AtLibraryKey("AT_LIB_NODE_TARIFF_SCHEDULER_ACTIVE_PAGE")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NOTE_TARIFICATION/AT_LIB_NODE_TARIFF_SCHEDULER/AT_LIB_NODE_TARIFF_SCHEDULER_ACTIVE", NodesTypes.TableList)]
    public class TariffSchedulerActive : Page
    {
        private readonly Runtime _runtime;
        private readonly string _pageStoreKey = "TARIFF_SCHEDULER_ACTIVE";

        public TariffSchedulerActive(Runtime runtime)
        {
            _runtime = runtime;
            // The passive page builds the same data type with true; this argument is the only
            // difference between the two data objects at construction.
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
            var action = context.Action;

            // This check comes before the data type test, so a Write or command request throws
            // even when Data is not a TariffSchedulerPageData.
            if (action != Actions.Read)
                throw new InvalidOperationException();

            var data = Data as TariffSchedulerPageData;

            if (data == null)
                return;

            bool res = false;

            try
            {
                // Uses the same helper as the passive page, but with the active-schedule name.
                // This page offers no write or command path.
                res = await Helper.ReadTariffScheduler(data, context.Session, "ST_AC_ACTIVE_SHEDULE_EXTENDED",
                    cancellationToken);

                // Logs with Log_ActiveSchedule as the subject and an empty reason when the helper
                // reports failure without throwing.
                if (!res)
                    _runtime.LogError(string.Format(Main.GetString(Resources.Log_ReadError),
                        Main.GetString(Resources.Log_ActiveSchedule), string.Empty));
            }
            catch (Exception e)
            {
                _runtime.LogError(string.Format(Main.GetString(Resources.Log_ReadError),
                    Main.GetString(Resources.Log_ActiveSchedule), e.Message));
            }

            // Exceptions are caught above, so reaching this line with res false means Fail whether
            // the helper returned false or threw.
            data.ExecStates = res ? ParExecStates.Success : ParExecStates.Fail;
        }
    }
}
