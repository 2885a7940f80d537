/*
 * A configuration page that keeps special-days data, saves it to a key-value store under one key,
 * and reads or writes it to the meter through shared helpers. Load and Save need Data to still be
 * the SpecialDaysPageData set in the constructor, and they throw if it is not. Exchange runs one
 * read or write, logs any failure, and then records the outcome in the data's ExecStates.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel.Tree;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE210.Pages.Confiugration.Tarification.TariffScheduler;

[AtLibraryKey("AT_LIB_NODE_SPECIAL_DAYS_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NOTE_TARIFICATION/AT_LIB_NODE_TARIFF_SCHEDULER/AT_LIB_NODE_SPECIAL_DAYS", NodesTypes.INFORMATION)]
public class SpecialDays : Page
{
    private readonly Runtime _runtime;
    /// <summary>
    /// Key under which Load and Save keep this page's data in the key-value store.
    /// </summary>
    private readonly string _pageStoreKey = "SPECIAL_DAYS";

    public SpecialDays(Runtime runtime)
    {
        _runtime = runtime;

        SpecialDaysPageData data = new SpecialDaysPageData();

        // Data is assigned once here, and Load, Save and Exchange each pattern-match it back to
        // SpecialDaysPageData.
        Data = data;
    }

    public override void Load(IKeyValueStore store)
    {
        // Throws if Data has been replaced by another type, so data of a different shape is never
        // loaded or saved under this key.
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
        Actions action = context.Action;
        
        // Unlike Load and Save, a mismatched Data type here returns quietly and changes no state.
        if (Data is not SpecialDaysPageData data)
            return;
        
        bool res = false;

        switch (action)
        {

            case Actions.READ_CNTR:
            {
                try
                {
                    // A false result and a thrown exception are logged with the same message
                    // format; only the exception case fills the detail argument, which is
                    // otherwise an empty string.
                    res = await Helper.ReadSpecialDays(data, context.Session, "ST_SPECIAL_DAYS_TABLE", cancellationToken);
                    if(!res) _runtime.LogError(string.Format(Main.GetString(Resources.Log_ReadError), Main.GetString(Resources.AT_LIB_NODE_SPECIAL_DAYS), string.Empty));
                }
                catch (Exception exception)
                {
                    _runtime.LogError(string.Format(Main.GetString(Resources.Log_ReadError), Main.GetString(Resources.AT_LIB_NODE_SPECIAL_DAYS), exception.Message));
                }
            }
                break;

            case Actions.WRITE:
            {
                try
                {
                    res = await Helper.WriteSpecialDays(data, context.Session, "ST_SPECIAL_DAYS_TABLE", cancellationToken);
                    if (!res) _runtime.LogError(string.Format(Main.GetString(Resources.Log_WriteError), Main.GetString(Resources.AT_LIB_NODE_SPECIAL_DAYS), string.Empty));
                }
                catch (Exception exception)
                {
                    _runtime.LogError(string.Format(Main.GetString(Resources.Log_WriteError), Main.GetString(Resources.AT_LIB_NODE_SPECIAL_DAYS), exception.Message));
                }
            }
                break;

            // Any action other than READ_CNTR or WRITE throws before ExecStates is touched.
            default:
                throw new InvalidOperationException();
        }
        
        // Both the success path and the caught-exception path reach this line; an exception leaves
        // res false, so the state becomes ERROR.
        data.ExecStates = res ? ParExecStates.SETVALUES : ParExecStates.ERROR;
    }
}
