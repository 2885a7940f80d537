/*
 * Provides the special days page of the tariff scheduler tree. It keeps a SpecialDaysPageData
 * instance and persists it to a key-value store under the SPECIAL_DAYS key. It also reads that
 * data from, or writes it to, the exchange session through Helper using the ST_SPECIAL_DAYS_TABLE
 * name. Exchange turns each helper failure, whether a false result or a caught exception, into a
 * logged error and a Fail exec state on the data instead of a thrown error.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Tarification.TariffScheduler
{
    [AtLibraryKey("AT_LIB_NODE_SPECIAL_DAYS_PAGE")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NOTE_TARIFICATION/AT_LIB_NODE_TARIFF_SCHEDULER/AT_LIB_NODE_SPECIAL_DAYS",
        NodesTypes.Page)]
    public class SpecialDays : Page
    {
        private readonly Runtime _runtime;
        /// <summary>
        /// Load and Save both use this key, so they must stay identical for saved data to be found
        /// again.
        /// </summary>
        private readonly string _pageStoreKey = "SPECIAL_DAYS";

        public SpecialDays(Runtime runtime)
        {
            _runtime = runtime;
            // Load, Save and Exchange all depend on Data being a SpecialDaysPageData.
            Data = new SpecialDaysPageData();
        }

        public override void Load(IKeyValueStore store)
        {
            // Load and Save throw when Data has the wrong type, whereas Exchange returns quietly
            // in the same case.
            if (Data is not SpecialDaysPageData data)
                throw new ArgumentNullException(nameof(data));

            Helper.LoadData(_pageStoreKey, data, store);
        }

        public override void Save(IKeyValueStore store)
        {
            if (Data is not SpecialDaysPageData data)
                throw new ArgumentNullException(nameof(data));

            Helper.SaveData(_pageStoreKey, data, store);
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var action = context.Action;
            var data = Data as SpecialDaysPageData;

            if (data == null)
                return;

            // Starts false so that an exception thrown before the helper returns leaves the page
            // marked Fail.
            bool res = false;

            switch (action)
            {
                case Actions.Read:
                    try
                    {
                        res = await Helper.ReadSpecialDays(data, context.Session, "ST_SPECIAL_DAYS_TABLE",
                            cancellationToken);

                        // A false return carries no reason, so the message slot of the log text
                        // gets an empty string. The catch branch fills that slot with the
                        // exception message instead.
                        if (!res)
                            _runtime.LogError(string.Format(Main.GetString(Resources.Log_ReadError),
                                Main.GetString(Resources.AT_LIB_NODE_SPECIAL_DAYS), string.Empty));
                    }
                    catch (Exception e)
                    {
                        _runtime.LogError(string.Format(Main.GetString(Resources.Log_ReadError),
                            Main.GetString(Resources.AT_LIB_NODE_SPECIAL_DAYS), e.Message));
                    }

                    break;
                case Actions.Write:
                    try
                    {
                        res = await Helper.WriteSpecialDays(data, context.Session, "ST_SPECIAL_DAYS_TABLE",
                            cancellationToken);

                        if (!res)
                            _runtime.LogError(string.Format(Main.GetString(Resources.Log_WriteError),
                                Main.GetString(Resources.AT_LIB_NODE_SPECIAL_DAYS), string.Empty));
                    }
                    catch (Exception e)
                    {
                        _runtime.LogError(string.Format(Main.GetString(Resources.Log_WriteError),
                            Main.GetString(Resources.AT_LIB_NODE_SPECIAL_DAYS), e.Message));
                    }

                    break;
                default:
                    // Any action other than Read or Write throws here, before ExecStates is
                    // touched, so the previous state stays in place.
                    throw new InvalidOperationException();
            }

            // Set after the switch on both paths, so a caught exception and a false result end the
            // same way: Fail.
            data.ExecStates = res ? ParExecStates.Success : ParExecStates.Fail;
        }
    }
}
