/*
 * Record naming a measurement by data type, physical type, tags and an optional archive period
 * with its value.
 */
using System.Collections.Generic;
using System.Linq;

namespace Oblatia.Hes.Exchanger.Core.Model;

public record MeasurementDescriptor(
    string DataType, 
    string PhysType, 
    IReadOnlyDictionary<string, string> Tags,
    ArchivePeriod Period = ArchivePeriod.none,
    uint? PeriodValue = null)
{
    
    public override string ToString()
    {
        // Prints, for example, "[HOURS : 1] Tags: [a=1;b=2]"; a null Tags throws inside Select.
        return $"{this.DataType} {this.PhysType} [{Period} : {PeriodValue}] Tags: [{string.Join(";", this.Tags.Select(x => x.Key+"="+x.Value))}]";
    }
};
