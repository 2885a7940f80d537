/*
 * Reads values for every selected physical type in one session call and replaces the page's stored
 * measurements with them. Each selected type becomes a descriptor with its optional phase tag and
 * the page's period settings; each returned value is matched back to a page type by symbol and
 * tag.
 */
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

public class ParametersStrategy : ReadingStrategy
{
    public override async Task Exchange(MeasurementPageData data, IDeviceSession session, CancellationToken cancellation)
    {
        var measurementDescriptors = data.PhysTypes
            .Where(x => x.Selected)
            .Select(x => new MeasurementDescriptor(
                data.DataType,
                x.Symbol,
                x.AdditionalIdentifier != null 
                    ? new Dictionary<string, string> { { "TAG_CAT_PHASE", x.AdditionalIdentifier.ToString() } }
                    : new Dictionary<string, string>(),
                Helper.TimePeriodKindToHesPeriodValue(data.TimePeriodKind),
                (uint?)data.DateTimePeriodValue
            )).ToList();

        // Both bounds are the same current UTC instant; the page's From and To are not used here.
        var results = await session.ReadMeasurements(measurementDescriptors, DateTime.UtcNow, DateTime.UtcNow, cancellation);

        // An empty result keeps the existing rows, so a read returning nothing leaves earlier
        // values on the page.
        if (results.Any())
        {
            data.Store.Clear();
        }

        foreach (var result in results)
        {
            foreach (var value in result.Value.ToArray())
            {
                var tag = result.Key.Tags.FirstOrDefault().Value;
                var physType = data.PhysTypes.FirstOrDefault(x => (result.Key.PhysType == x.Symbol) && (x.AdditionalIdentifier == tag));

                data.Store.Add(new MeasurementData
                {
                    FixDt = value.Timestamp,
                    Value = value.Value.Value,
                    PhysType = physType,
                    Status = value.Value.Status,
                });
            }
        }
    }
}
