namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;

public class SlaveNodeInfoResponse
{
    public ushort TotalCount { get; set; }
    public int ReturnedCount { get; set; }
    public List<string> NodeAddresses { get; } = [];

    /// <summary>
    /// "Total: n, Returned: m, Nodes: [a,b,...]": the addresses as a JSON array of numbers after the third colon.
    /// </summary>
    public override string ToString() => $"Total: {TotalCount}, Returned: {ReturnedCount}, Nodes: [{string.Join(",", NodeAddresses)}]";
}
