/*
 * Decodes TCP server settings from four bytes: a little-endian port at 0-1, a protocol byte at 2,
 * and byte 3 as ServerState, true when nonzero.
 */
using System;
using System.Buffers.Binary;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers.TcpServerParams;

public class CEAR_TCP_SERVER_PARAMS_ANSWER
{
    public TcpServerParams Answer { get; }

    public CEAR_TCP_SERVER_PARAMS_ANSWER(Memory<byte> bytes)
    {
        var buff = bytes.Span;
        Answer = new TcpServerParams()
        {
            Port = BinaryPrimitives.ReadUInt16LittleEndian(buff.Slice(0, 2)),
            Protocol = (TcpServerProtocol)buff[2],
            ServerState = buff[3] != 0
        };
    }
}
