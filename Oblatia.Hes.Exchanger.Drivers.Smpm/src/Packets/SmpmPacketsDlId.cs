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

    // Names the Nero device core uses for the same commands: data request, set time, relay.
    AllProfilesGetIndicatedExt = SmpmDl16bGetDataId,
    PrecondFrameVoid = SmpmDl8bSetTimeId,
    RelayPackVoid = SmpmDl8bSetLCRId,
}
