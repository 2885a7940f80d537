/*
 * Instant network parameters page; it reads through the shared data page base with the parameter
 * strategy and converts the result's timestamps to local time.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

namespace Oblatia.AdminTools.Libs.CE100.Pages.Datas
{
    [AtLibraryKey("AT_LIB_NODE_PARAMETERS_CE100")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_PARAMETERS_CE100", TreeNodesType.PageNode)]
    public class NetworkParametersCE100 : DataPageBase
    {
        public NetworkParametersCE100(DeviceVersion version)
            : base(
                "AT_LIB_NODE_PARAMETERS",
                Configs.PageData.Parameters,
                ReadingStrategies.Parameters)
        {
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellation)
        {
            // The type check happens before reading, so when Data is not measurement data the base
            // exchange is never called.
            var data = Data as MeasurementPageData;
            if (data == null)
                return;

            await base.Exchange(context, cancellation);

            foreach (var item in data.Store)
            {
                // Null fix times stay null; others are converted with ToLocalTime, which keeps the
                // same instant.
                item.FixDt = item.FixDt is DateTimeOffset time ? time.ToLocalTime() : item.FixDt;
            }

            if (data.From is not null)
                data.From = data.From.Value.ToLocalTime();

            if (data.To is not null)
                data.To = data.To.Value.ToLocalTime();
        }
    }
}
