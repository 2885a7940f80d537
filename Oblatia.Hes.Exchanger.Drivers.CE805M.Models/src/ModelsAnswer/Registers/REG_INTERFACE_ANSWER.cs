/*
 * Decodes interface settings from the first eight bytes: interface and connection type bytes, a
 * little-endian 32-bit baud rate at bytes 2-5, and a protocol byte. Byte 7 is handed to
 * ByteFormat, and the enum casts are not checked for defined values.
 */
using CEAR_CSD_PARS = Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CSD_PARS;
using System;
using System.Buffers.Binary;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;

public class REG_INTERFACE_ANSWER
{
    public InterfaceSettings Answer { get; }

    public REG_INTERFACE_ANSWER(Memory<byte> bytes)
    {
        var buff = bytes.Span;
        Answer = new InterfaceSettings()
        {
            Interface = (PhysInterfaceType)buff[0],
            ConnectionType = (ConnectionType)buff[1],
            BaudRate = BinaryPrimitives.ReadUInt32LittleEndian(buff.Slice(2, 4)),
            Protocol = (CEAR_CSD_PARS.CommunicationProtocol)buff[6],
            ByteFormat = new ByteFormat(buff[7])
        };
    }
}
