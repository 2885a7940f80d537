/*
 * Instant current page that delegates reading to the shared data page base using the physical-type
 * tag strategy, then converts the timestamps to local time.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

namespace Oblatia.AdminTools.Libs.CE100.Pages.Datas
{
    [AtLibraryKey("AT_LIB_NODE_CURRENT_PAGE_CE100")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_CURRENT_CE100", TreeNodesType.PageNode)]
    public class CurrentOnlyCE100 : DataPageBase
    {
        public string SelectedPhase { get; set; } = "A+";
        public CurrentOnlyCE100(DeviceVersion version) : base(
            "AT_LIB_NODE_CURRENT",
            Configs.PageData.Current,
            ReadingStrategies.PhysTypeTagsCombination)
        {
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellation)
        {
            await base.Exchange(context, cancellation);
            // Conversion is skipped when the base leaves data of another type, so only measurement
            // data is shifted.
            if (Data is MeasurementPageData data)
            {
                // Each stored item's fix time and the From and To bounds are converted; null
                // timestamps are left as they are.
                foreach (var item in data.Store)
                {
                    if (item.FixDt.HasValue)
                        item.FixDt = item.FixDt.Value.ToLocalTime();
                }

                if (data.From.HasValue)
                    data.From = data.From.Value.ToLocalTime();

                if (data.To.HasValue)
                    data.To = data.To.Value.ToLocalTime();

            }
        }
    }
}
