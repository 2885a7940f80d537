using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.DTOs;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Validators;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

/// <summary>
/// Adds slave nodes to the archive (AFN 0x11 F1): a count byte, then per node its 6 address bytes
/// and the protocol type byte.
/// </summary>
public class AddSlaveNodeCommand : CcoSetCommand
{
    private readonly List<SlaveNodeInfo> _nodes;

    public AddSlaveNodeCommand(object nodes)
    {
        _nodes = SlaveNodeValidator.ParseAndValidate(nodes, 1, 20);

        AFN = 0x11;
        Fn = 1;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }

    protected override byte[] BuildPayload()
    {
        var buffer = new List<byte>(1 + _nodes.Count * 7) { (byte)_nodes.Count };
        foreach (var node in _nodes)
            buffer.AddRange(node.ToBytes());
        return buffer.ToArray();
    }
}
