/*
 * Builds the downlink PLC command AFN 0x11, Fn 2, listing the slave nodes to remove as parsed from
 * the argument by SlaveNodeValidator.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.DTOs;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Validators;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class RemoveSlaveNodeCommand : CcoSetCommand
{
    private readonly List<SlaveNodeInfo> _nodes;

    public RemoveSlaveNodeCommand(object nodes)
    {
        _nodes = SlaveNodeValidator.ParseAndValidate(nodes, 1, 20);

        AFN = 0x11;        // 17
        Fn = 2;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }

    protected override byte[] BuildPayload()
    {
        // Layout is one count byte, then six bytes per node taken from the start of
        // node.ToBytes(); two nodes give 1 + 2 × 6 = 13 bytes. The count is stored in a single
        // byte.
        byte[] buffer = new byte[1 + _nodes.Count * 6];
        int i = 0;
        buffer[i++] = (byte)_nodes.Count;

        foreach (var node in _nodes)
        {
            Array.Copy(node.ToBytes(), 0, buffer, i, 6);
            i += 6;
        }

        return buffer;
    }
}
