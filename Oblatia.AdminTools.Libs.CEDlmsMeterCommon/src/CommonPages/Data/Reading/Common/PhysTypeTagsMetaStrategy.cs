/*
 * Reads measurements for the tags selected in the first tag category of the page and rebuilds the
 * page store from the replies. Exchange groups the selected tags by their Meta value, gets each
 * group's descriptors from GetDescriptorsToRead and calls session.ReadMeasurements once per group,
 * in sequence. A returned measurement becomes a MeasurementData row only when TryGetTags maps the
 * descriptor's tags back onto page tags and its PhysType symbol matches a page physical type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common
{
    public sealed class PhysTypeTagsMetaStrategy : ReadingStrategy
    {
        /// <summary>
        /// The class keeps no instance state, so this one object can serve every caller.
        /// </summary>
        public static PhysTypeTagsMetaStrategy Default { get; } = new PhysTypeTagsMetaStrategy();
        public override async Task Exchange(MeasurementPageData data, IDeviceSession session, CancellationToken cancellation)
        {
            var tagCategory = data.TagCategories.FirstOrDefault();

            if (tagCategory is null) return;

            // Only the first category is read; null entries, unselected tags and tags without Meta
            // are dropped, and with none left the store is not touched.
            var tags = tagCategory.Tags.Where(x => x != null && x.Selected && x.Meta is not null).ToList();

            if (tags.Count < 1) return;

            // Example: selected tags with Meta A, A and B form two groups, so the device is read
            // twice.
            var groupedMeta = tags.GroupBy(x => x.Meta);
            var responses = new List<KeyValuePair<MeasurementDescriptor, Oblatia.Hes.Exchanger.Core.Model.TimestampSequence<Oblatia.Hes.Exchanger.Core.Model.Measurement>>>();

            foreach (var group in groupedMeta)
            {
                var descriptors = GetDescriptorsToRead(data, group);

                var resp = await session.ReadMeasurements(descriptors, data.From.GetValueOrDefault(), data.To.GetValueOrDefault(), cancellation);
                responses.AddRange(resp);
            }

            // The store is cleared only when a reply arrived, so a read with no results keeps the
            // previous rows.
            if (responses.Count > 0)
            {
                data.Store.Clear();
                foreach (var it in responses)
                {
                    foreach (var sst in it.Value.ToArray())
                    {
                        // Rows whose tags or physical type have no match on the page are skipped
                        // without failing the read.
                        if (TryGetTags(data, it.Key.Tags, out var tgs))
                        {
                            var physType = data.PhysTypes.FirstOrDefault(x => it.Key.PhysType == x.Symbol);

                            if (physType is not null)
                            {
                                data.Store.Add(new MeasurementData
                                {
                                    FixDt = sst.Timestamp,
                                    Value = sst.Value.Value,
                                    PhysType = physType,
                                    Status = sst.Value.Status,
                                    Tags = tgs.ToDictionary(x => x.Key.Symbol, x => x.Value)
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the cross product of selected physical types and group tags; each descriptor
        /// carries one Meta-to-Symbol pair, so two selected types and three tags give six
        /// descriptors.
        /// </summary>
        private static List<MeasurementDescriptor> GetDescriptorsToRead(MeasurementPageData data, IGrouping<string, MeasurementDataTag> group)
        {
            var descriptors = new List<MeasurementDescriptor>();

            foreach (var item in data.PhysTypes.Where(x => x.Selected))
            {
                foreach (var it in group)
                {
                    if (it.Meta != null)
                    {
                        var descriptor = new MeasurementDescriptor(
                            validatorKind: data.DataType,
                            physType: item.Symbol,
                            new Dictionary<string, string> { { it.Meta, it.Symbol } },
                            Helper.TimePeriodKindToHesPeriodValue(data.TimePeriodKind),
                            (uint?)data.DateTimePeriodValue);
                        descriptors.Add(descriptor);
                    }
                }
            }
            return descriptors;
        }

        /// <summary>
        /// Every match is stored under the first category's key, so dataTags holds at most one
        /// entry, the last match; it returns false at the first unmatched pair and true for an
        /// empty tag set.
        /// </summary>
        private bool TryGetTags(MeasurementPageData data, IReadOnlyDictionary<string, string> tags, out Dictionary<MeasurementTagCategory, MeasurementDataTag> dataTags)
        {
            dataTags = new Dictionary<MeasurementTagCategory, MeasurementDataTag>();
            var tagCategory = data.TagCategories.FirstOrDefault();

            if (tagCategory is null) return false;

            foreach (var (tagCategorySymbol, tagSymbol) in tags)
            {
                var cat = tagCategory.Tags.FirstOrDefault(cat => cat.Symbol == tagSymbol && cat.Meta == tagCategorySymbol);

                if (cat is not null)
                {
                    dataTags[tagCategory] = cat;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }
    }
}
