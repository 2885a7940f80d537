/*
 * Decodes SSH server settings: byte 0 is the version, bytes 1-2 a little-endian port, and
 * everything from byte 3 to the end one UTF-8 client address string. The reply length therefore
 * sets that field's length, and a 3-byte reply gives an empty slice.
 */
using System;
using System.Buffers.Binary;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;

public class CEAR_SSH_SERVER_PARAMS_ANSWER
{
    public SshServerParameters Answer { get; }

    public CEAR_SSH_SERVER_PARAMS_ANSWER(Memory<byte> bytes)
    {
        var buff = bytes.Span;

        Answer = new SshServerParameters()
        {
            SoftwareVersion = buff[0],
            Port = BinaryPrimitives.ReadUInt16LittleEndian(buff.Slice(1, 2)),
            ClientAddresses = UspdTypeConverter.GetStringUTF8(buff.Slice(3, buff.Length - 3))
        };
    }
}
