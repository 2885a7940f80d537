namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;

/// <summary>
/// Ids up to 0x07F fit the 7-bit header used by SetTime. Larger ids also need the 2 high header
/// bits.
/// </summary>
public enum SmpmPacketsDlId
{
    Dummy = 0x00,

    //downlink
    SmpmDl8bSetTimeId = 0x002,
    SmpmDl8bSetLCRId = 0x0AA,
    SmpmDl16bGetDataId = 0x08C,
    SmpmDl16bWritingParametersId = 0x1DF,
}
