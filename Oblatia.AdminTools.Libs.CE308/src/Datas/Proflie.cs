/*
 * Builds the interval profile table page around one measurement data set with six unselected
 * physical types and a window from yesterday to now. Load and Save persist that set under a single
 * store key. A Read exchange fetches the device's profile period state, turns it into the page's
 * period value on the main thread, and then reads the measurements. Any other exchange action
 * throws.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Datas;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using System;
using System.Threading;
using System.Threading.Tasks;

[AtLibraryKey("AT_LIB_NODE_PROFILE_PAGE")]
[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTERVAL/AT_LIB_NODE_PROFILE", NodesTypes.Table)]
public class Proflie : Page
{
    /// <summary>
    /// Load and Save share this key, so data saved by one page instance is found again by the next
    /// Load.
    /// </summary>
    private readonly string _pageStoreKey = "PROFILE";
    public Proflie()
    {
        // The six types, captioned A+ through W-, all start unselected, and the tag category list
        // is empty.
        Data = new MeasPageData("DT_INTERVAL", DateTimePeriodKind.Day, 60, 4, new PhysType[]
                    {
                        new PhysType("PHT_WAI") { Selected = false, Caption = "A+" },
                        new PhysType("PHT_WAE") { Selected = false, Caption = "A-" },
                        new PhysType("PHT_WRI") { Selected = false, Caption = "R+" },
                        new PhysType("PHT_WRE") { Selected = false, Caption = "R-" },
                        new PhysType("PHT_WI") { Selected = false, Caption = "W+" },
                        new PhysType("PHT_WE") { Selected = false, Caption = "W-" }
                    }, new TagCategory[0])
        {
            // The default window runs from local midnight yesterday to construction time. For
            // example, a page created at 14:30 covers yesterday 00:00 through today 14:30.
            From = DateTime.Now.Date.AddDays(-1),
            To = DateTime.Now
        };
    }

    public override void Load(IKeyValueStore store)
    {
        MeasPageData data = Data as MeasPageData;
        // Throws if Data is no longer a MeasPageData, instead of skipping the load.
        if (data == null)
            throw new ArgumentNullException("data");

        Helper.LoadData(_pageStoreKey, data, store);
    }

    public override void Save(IKeyValueStore store)
    {
        MeasPageData data = Data as MeasPageData;
        if (data == null)
            throw new ArgumentNullException("data");

        Helper.SaveData(_pageStoreKey, data, store);
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        switch (context.Action)
        {
            case Actions.Read:
                var data = Data as MeasPageData;

                // Unlike Load and Save, Read returns quietly when Data is not a MeasPageData.
                if (data == null)
                    return;


                var period = await context.Session.ReadState("ST_PROFILE_PERIOD", cancellationToken);

                // Integer division by 60 converts the state. "1800" gives 30 and "90" gives 1,
                // while text that does not parse gives 60.
                var realPeriod = int.TryParse(period, out var min) ? min / 60 : 60;
                // A result below 1 falls back to 60. This happens when the state is under 60, as
                // with "30" (which gives 0), or negative.
                if (realPeriod < 1)
                    realPeriod = 60;

                // The period is assigned through the main-thread dispatcher rather than directly
                // from this async continuation.
                GlobalAdminToolsRuntimeContext.GetConfig().MainThreadDispatcher.Invoke(() =>
                {
                    data.DateTimePeriodValue = realPeriod;
                });

                // Measurements are read after the period update, over the same session that
                // supplied the state.
                await Helper.ReadMeasurementWithout(data, context.Session, cancellationToken);
                break;
            default:
                // Every action other than Read throws.
                throw new InvalidOperationException();
        }
    }
}
