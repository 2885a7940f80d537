using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.DTOs;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;

public class StaInfoResponse
{
    public ushort TotalCount { get; set; }
    public int ReturnedCount { get; set; }
    public List<StaInfoEntry> Entries { get; } = [];

    /// <summary>
    /// "TotalCount=n", then the entries separated by ';', each beginning with "Addr".
    /// </summary>
    public override string ToString() => $"TotalCount={TotalCount}, Returned={ReturnedCount}; {string.Join("; ", Entries)}";
}
