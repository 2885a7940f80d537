/*
 * Copies a timestamped measurement sequence into the store of each measurement page in the current
 * configuration whose data type matches the descriptor and that lists its physical type, one
 * MeasurementData per point with its timestamp, value and status. The descriptor's tags decide
 * which physical type a page uses and whether the records carry tags.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;
using System.Linq;

namespace Oblatia.AdminTools.Libs.CEDevice;

public class InjectMeasurementStrategy : IInjectMeasurementStrategy
{
    public required Func<CEDeviceConfiguration> ConfigurationProvider { get; set; }
    /// <summary>
    /// The provider is called on every read, so Inject sees whatever configuration it returns at
    /// that moment.
    /// </summary>
    public CEDeviceConfiguration Configuration => ConfigurationProvider();

    public void Inject(MeasurementDescriptor measurementDescriptor, TimestampSequence<Measurement> dataSequence)
    {
        foreach (var pageData in Configuration.Pages.Select(x => x.Value.Data).OfType<MeasurementPageData>()
                     .Where(x => x.DataType == measurementDescriptor.DataType && x.PhysTypes.Any(y => y.Symbol == measurementDescriptor.PhysType)))
        {
            if (measurementDescriptor.Tags.Any() is true)
            {
                // If a page has a plain physical type for this symbol, it takes only the tagged
                // route; should a tag fail to map there, the additional-identifier match below is
                // not tried for this page.
                if (pageData.PhysTypes
                    .FirstOrDefault(x => x.AdditionalIdentifier is null && x.Symbol == measurementDescriptor.PhysType) is { } pts1)
                {
                    var tags = new List<(MeasurementTagCategory, MeasurementDataTag)>();
                    foreach (var (key, val) in measurementDescriptor.Tags)
                    {
                        // Tag keys are matched to category symbols and tag values to tag symbols.
                        // One unknown key or value empties the list, so nothing from the sequence
                        // is stored on this page; e.g. tags {phase: L1} need a category phase that
                        // holds a tag L1.
                        var tagCategory = pageData.TagCategories.FirstOrDefault(x => x.Symbol == key);
                        if (tagCategory is null)
                        {
                            tags.Clear();
                            break;
                        }
                        var tag = tagCategory.Tags.FirstOrDefault(y => y.Symbol == val);
                        if (tag is null)
                        {
                            tags.Clear();
                            break;
                        }

                        tags.Add((tagCategory, tag));
                    }
                    if (tags.Any())
                    {
                        foreach (var item in dataSequence.AsIEnumerable().Select(x => new MeasurementData
                        {
                            FixDt = x.Timestamp,
                            Value = x.Value.Value,
                            Status = x.Value.Status,
                            PhysType = pts1,
                            Tags = new Dictionary<string, MeasurementDataTag>(tags.Select(a => new KeyValuePair<string, MeasurementDataTag>(a.Item1.Symbol, a.Item2)))
                        }))
                        {
                            pageData.Store.Add(item);
                        }
                    }
                }
                else if (measurementDescriptor.Tags.Count is 1 && pageData.PhysTypes
                    .FirstOrDefault(x => x.AdditionalIdentifier == measurementDescriptor.Tags.First().Value && x.Symbol == measurementDescriptor.PhysType) is { } pts2)
                {
                    // Reached when the page has no plain physical type: with exactly one tag, e.g.
                    // {phase: L1}, a physical type whose AdditionalIdentifier is L1 stands in for
                    // the tag, and the records carry no tags.
                    foreach (var item in dataSequence.AsIEnumerable().Select(x => new MeasurementData
                    {
                        FixDt = x.Timestamp,
                        Value = x.Value.Value,
                        Status = x.Value.Status,
                        PhysType = pts2
                    }))
                    {
                        pageData.Store.Add(item);
                    }
                }
            }
            else if (!pageData.TagCategories.Any() && pageData.PhysTypes
                .FirstOrDefault(x => x.AdditionalIdentifier is null && x.Symbol == measurementDescriptor.PhysType) is { } pts3)
            {
                // Untagged descriptors go only to pages that define no tag categories at all.
                foreach (var item in dataSequence.AsIEnumerable().Select(x => new MeasurementData
                {
                    FixDt = x.Timestamp,
                    Value = x.Value.Value,
                    Status = x.Value.Status,
                    PhysType = pts3
                }))
                {
                    pageData.Store.Add(item);
                }
            }
        }
    }
}
