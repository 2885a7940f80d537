using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Constants;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Interfaces;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Frames;

/// <summary>
/// Information field R of an uplink frame, 6 bytes, laid out as the downlink one: the communication
/// module flag in byte 1 bit 2, the message sequence number in byte 6.
/// </summary>
public class UplinkRField : IRField
{
    public bool CommunicationModuleIdentification { get; set; }

    public byte MessageSequenceNumber { get; set; }

    public byte[] ToBytes() =>
        [CommunicationModuleIdentification ? ProtocolConstants.COMM_MODULE_ID_MASK : (byte)0, 0, 0, 0, 0, MessageSequenceNumber];
}
