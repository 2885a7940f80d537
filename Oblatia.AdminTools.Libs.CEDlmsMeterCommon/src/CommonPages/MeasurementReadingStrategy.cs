/*
 * Fills a measurement page's store by reading from a device session, using one of several
 * interchangeable strategies, each reached through a static property. Two strategies hand the work
 * straight to Helper. The common-profile strategy first turns the device's averaging-interval
 * state into the page's period, then reads without tariffs. The parameters strategy asks for the
 * selected physical types over the current time. The combination strategy sends one descriptor for
 * each selected physical type and each cross-product of selected tags, reads the page's time
 * range, and maps the results back onto the page's own objects.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;
using MeasPageData = Oblatia.AdminTools.DataModel.MeasurementPageData;
using TagCategory = Oblatia.AdminTools.DataModel.MeasurementTagCategory;
using DataTag = Oblatia.AdminTools.DataModel.MeasurementDataTag;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages
{
    public abstract class MeasurementReadingStrategy
    {
        public abstract Task Exchange(MeasPageData data, IDeviceSession session, CancellationToken cancellation);

        /// <summary>
        /// Each access builds a new instance; none of the shown strategy classes hold fields, so
        /// instances are interchangeable.
        /// </summary>
        public static MeasurementReadingStrategy WithTariff => new ReadMeasurementWithTariffsStrategy();
        public static MeasurementReadingStrategy WithoutTariffs => new ReadMeasurementWithoutTariffsStrategy();
        public static MeasurementReadingStrategy CommonProfile => new ReadCommonProfileStrategy();
        public static MeasurementReadingStrategy Parameters => new ReadParametersStrategy();
        public static MeasurementReadingStrategy PhysTypeTagsCombination => new PhysTypeTagsCombinationStrategy();

        private class ReadMeasurementWithTariffsStrategy : MeasurementReadingStrategy
        {
            public override Task Exchange(MeasPageData data, IDeviceSession session, CancellationToken cancellation)
            {
                return Helper.ReadMeasurementWithTariffs(data, session, cancellation);
            }
        }

        private class ReadMeasurementWithoutTariffsStrategy : MeasurementReadingStrategy
        {
            public override Task Exchange(MeasPageData data, IDeviceSession session, CancellationToken cancellation)
            {
                return Helper.ReadMeasurementWithoutTariffs(data, session, cancellation);
            }
        }

        private class ReadCommonProfileStrategy : MeasurementReadingStrategy
        {
            public override async Task Exchange(MeasPageData data, IDeviceSession session, CancellationToken cancellation)
            {
                var periodSt = await session.ReadState("ST_PROFILE_AVERAGING_INTERVAL", cancellation);
                // The prefix is matched without regard to case, and the substring drops exactly
                // its nine characters, leaving only the number.
                if (periodSt.StartsWith("Interval_", StringComparison.OrdinalIgnoreCase))
                {
                    periodSt = periodSt.Substring(9);
                }

                // The device value is divided by 60, so "Interval_900" becomes 900 and then 15.
                // Text that does not parse falls back to 60.
                int realPeriod = int.TryParse(periodSt, out var p) ? p / 60 : 60;
                // Parsed values from 0 to 59 divide down to 0, and negative values go below it.
                // Both are replaced by 60, so the period is at least 1.
                if (realPeriod < 1) realPeriod = 60;

                data.DateTimePeriodValue = realPeriod;
                await Helper.ReadMeasurementWithoutTariffs(data, session, cancellation);
            }
        }

        private class ReadParametersStrategy : MeasurementReadingStrategy
        {
            public override async Task Exchange(MeasPageData data, IDeviceSession session, CancellationToken cancellation)
            {
                // Builds one descriptor per selected physical type. A non-null
                // AdditionalIdentifier is passed as the TAG_CAT_PHASE tag; otherwise the tag set
                // is empty. The period comes from the page's TimePeriodKind and
                // DateTimePeriodValue.
                var mds = data.PhysTypes.Where(x => x.Selected).Select(x => new MeasurementDescriptor(
                    data.DataType,
                    x.Symbol,
                    x.AdditionalIdentifier != null
                        ? new Dictionary<string, string>
                        {
                            ["TAG_CAT_PHASE"] = x.AdditionalIdentifier.ToString()!
                        }
                        : new Dictionary<string, string>(),
                    Helper.TimePeriodKindToHesPeriodValue(data.TimePeriodKind),
                    (uint?)data.DateTimePeriodValue
                )).ToList();
                // Both bounds of the request are taken from the current UTC time.
                var measurements = await session.ReadMeasurements(mds, DateTime.UtcNow, DateTime.UtcNow, cancellation);

                // The store is cleared only when something came back, so an empty reply leaves the
                // earlier results on the page.
                if (measurements.Any())
                {
                    data.Store.Clear();
                }

                foreach (var seq in measurements)
                {
                    var measurementDatas = seq.Value.ToArray();
                    foreach (var md in measurementDatas)
                    {
                        // Only the first tag of the result key is used for matching. A key with no
                        // tags gives a null value here.
                        var tag = seq.Key.Tags.FirstOrDefault().Value;
                        // This searches every physical type, not only the selected ones. If none
                        // matches, the entry is still stored with a null PhysType.
                        var foo = data.PhysTypes.FirstOrDefault(x => x.Symbol == seq.Key.PhysType && x.AdditionalIdentifier == tag);
                        data.Store.Add(new MeasurementData
                        {
                            FixDt = md.Timestamp,
                            Value = md.Value.Value,
                            PhysType = foo,
                            Status = md.Value.Status
                        });
                    }
                }
            }
        }

        internal sealed class PhysTypeTagsCombinationStrategy : MeasurementReadingStrategy
        {
            /// <summary>
            /// Checks that every tag category has at least one selected tag, and throws an error
            /// naming the first category that has none. It then builds descriptors for the selected
            /// physical types across all tag combinations and reads From..To. Results whose tags or
            /// physical type can't be resolved back to page objects are dropped.
            /// </summary>
            public override async Task Exchange(
                MeasPageData data,
                IDeviceSession session,
                CancellationToken cancellation)
            {
                var mds = new List<MeasurementDescriptor>();

                var categories = new Dictionary<string, List<string>>();
                foreach (var category in data.TagCategories)
                {
                    var selectedTags = category
                        .Tags
                        .Where(x => x.Selected)
                        .Select(x => x.Symbol)
                        .ToList();
                    if (selectedTags.Count < 1) // не было выбрано ничего
                    {
                        throw new Exception($"{Resources.ERROR_SELECTED_ITEM} {category.Caption}");
                    }
                    // Categories are keyed by symbol, so a later category with the same symbol
                    // replaces an earlier one.
                    categories[category.Symbol] = selectedTags;
                }

                //        y1 y2
                // x1     1, 2
                // x2     3, 4
                //
                // 1 - (x1, y1)
                // 2 - (x1, y2)
                // 3 - (x2, y1)
                // 4 - (x2, y2)
                static IEnumerable<(string, string)[]> GetCombinations(Dictionary<string, List<string>> data)
                {
                    // Keys are sorted, so the combination order does not depend on dictionary
                    // order. Index i is read as a mixed-radix number with the last key as the
                    // fastest-changing digit. For example, with a (2 tags) and b (3 tags) there
                    // are 6 combinations, and i=4 gives b[4%3=1], then temp=1, then a[1%2=1].
                    var keys = data.Keys.OrderBy(x => x).ToArray();
                    var values = keys.Select(x => data[x]).ToArray();
                    // With no categories, the product keeps its seed of 1. That yields one empty
                    // combination, so each physical type still gets one descriptor with no tags.
                    var combinationsAmount = values.Aggregate(1, (acc, it) => acc * it.Count);

                    for (int i = 0; i < combinationsAmount; i++)
                    {
                        var combination = new (string key, string val)[keys.Length];
                        for (int temp = i, j = keys.Length - 1; j >= 0; j--)
                        {
                            var keyValues = values[j];
                            var combinationValue = keyValues[temp % keyValues.Count];
                            combination[j] = (keys[j], combinationValue);
                            temp /= keyValues.Count;
                        }

                        yield return combination;
                    }
                }

                // The combinations are materialized once because they are reused for every
                // selected physical type.
                var combinations = GetCombinations(categories).ToArray();

                foreach (var physType in data.PhysTypes.Where(x => x.Selected))
                {
                    var physTypeSymbol = physType.Symbol;
                    foreach (var combination in combinations)
                    {
                        var tags = combination.ToDictionary(x => x.Item1, x => x.Item2);

                        mds.Add(new MeasurementDescriptor(
                            data.DataType,
                            physTypeSymbol,
                            tags,
                            Helper.TimePeriodKindToHesPeriodValue(data.TimePeriodKind),
                            (uint?)data.DateTimePeriodValue
                        ));
                    }
                }

                // Each tag list holds at least one entry, so there is always at least one
                // combination. This error therefore fires only when no physical type is selected.
                if (mds.Count < 1) throw new Exception($"{Resources.ERROR_SELECTED_ITEM} {Resources.PhysType}");

                // A missing From or To falls back to the current UTC time.
                var since = data.From?.ToUniversalTime() ?? DateTime.UtcNow;
                var till = data.To?.ToUniversalTime() ?? DateTime.UtcNow;
                var measurements = await session.ReadMeasurements(mds, since, till, cancellation);

                if (measurements.Length > 0)
                {
                    data.Store.Clear();
                }

                foreach (var seq in measurements)
                {
                    var measurementDatas = seq.Value.ToArray();
                    foreach (var md in measurementDatas)
                    {
                        // A result is skipped unless every one of its tags maps to a known
                        // category and a tag within it.
                        if (!TryGetTags(data, seq.Key.Tags, out var dataTags))
                        {
                            continue;
                        }

                        // Matching is by symbol alone, across all physical types on the page,
                        // selected or not.
                        var physTypeSelected = data.PhysTypes.FirstOrDefault(x => x.Symbol == seq.Key.PhysType);
                        if (physTypeSelected == null)
                        {
                            continue;
                        }

                        data.Store.Add(new MeasurementData
                        {
                            FixDt = md.Timestamp,
                            Value = md.Value.Value,
                            PhysType = physTypeSelected,
                            Status = md.Value.Status,
                            Tags = dataTags.ToDictionary(x => x.Key.Symbol, x => x.Value)
                        });
                    }
                }
            }

            /// <summary>
            /// Returns false at the first key or value that has no matching category or tag;
            /// dataTags may be partly filled by then. An empty tag set returns true with an empty
            /// dictionary.
            /// </summary>
            private bool TryGetTags(
                MeasPageData data,
                IReadOnlyDictionary<string, string> tags,
                out Dictionary<TagCategory, DataTag> dataTags)
            {
                dataTags = new Dictionary<TagCategory, DataTag>();
                foreach (var (k, v) in tags)
                {
                    var category = data.TagCategories.FirstOrDefault(x => x.Symbol == k);
                    if (category != null)
                    {
                        var tag = category.Tags.FirstOrDefault(cat => cat.Symbol == v);
                        if (tag != null)
                        {
                            dataTags[category] = tag;

                            continue;
                        }
                    }

                    return false;
                }

                return true;
            }
        }
    }
}
