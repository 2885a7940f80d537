using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Constants;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Interfaces;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Frames;

/// <summary>
/// Information field R of a downlink frame, 6 bytes: byte 1 bit 2 is the communication module flag
/// (an address field follows), bytes 2 to 5 stay zero, byte 6 is the message sequence number.
/// </summary>
public class DownlinkRField : IRField
{
    public bool CommunicationModuleIdentification { get; set; }

    public byte MessageSequenceNumber { get; set; }

    public byte[] ToBytes() =>
        [CommunicationModuleIdentification ? ProtocolConstants.COMM_MODULE_ID_MASK : (byte)0, 0, 0, 0, 0, MessageSequenceNumber];
}
