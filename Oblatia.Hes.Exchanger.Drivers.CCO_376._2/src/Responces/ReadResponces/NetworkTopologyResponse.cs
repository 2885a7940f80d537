using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.DTOs;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;

public class NetworkTopologyResponse
{
    public ushort TotalNodes { get; set; }
    public ushort StartSequence { get; set; }
    public int ReturnedCount { get; set; }
    public List<NetworkTopologyEntry> Entries { get; } = [];

    /// <summary>
    /// "Total nodes: n", then the entries separated by ';', each beginning with "Addr".
    /// </summary>
    public override string ToString() => $"Total nodes: {TotalNodes}, Start: {StartSequence}, Returned: {ReturnedCount}; {string.Join("; ", Entries)}";
}
