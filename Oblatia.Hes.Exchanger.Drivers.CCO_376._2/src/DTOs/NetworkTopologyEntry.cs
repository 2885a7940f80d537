using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.DTOs;

/// <summary>
/// One node of the network topology.
/// </summary>
public class NetworkTopologyEntry
{
    public string Address { get; set; } = null!;
    public ushort NodeTei { get; set; }
    public ushort ProxyTei { get; set; }
    public bool UsesRf { get; set; }
    public NodeRole Role { get; set; }
    public byte NetworkLevel { get; set; }

    /// <summary>
    /// Fields in the order the topology table reads them: address, TEI, proxy TEI, role, level, link.
    /// </summary>
    public override string ToString() =>
        $"Addr: {Address}, TEI: {NodeTei}, ProxyTEI: {ProxyTei}, Role: {Role}, Level: {NetworkLevel}, Link: {(UsesRf ? "RF" : "PLC")}";
}
