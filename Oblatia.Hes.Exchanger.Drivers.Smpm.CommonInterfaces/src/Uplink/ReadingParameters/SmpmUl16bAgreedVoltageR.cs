/*
 * Builds and reads the uplink reading-parameters packet whose payload is one 32-bit agreed
 * voltage. Serialise has the base class's CommonSerialize write the shared header, then packs
 * Voltage after it. Deserialise has CommonDeserialise check that header and return the bit offset
 * where Voltage starts.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bAgreedVoltageR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;

    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.AgreeVoltage;

    public SmpmUl16bAgreedVoltageR(uint voltage)
    {
        Voltage = voltage;
    }

    public SmpmUl16bAgreedVoltageR()
    {
    }

    public uint Voltage { get; set; }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }
    
    public bool Serialise(ref byte[] buf)
    {
        var res = false;

        uint resSize = 0;
        resSize += CommonSerialize(ref buf, CmdNum, ReadParamNum);
        // A zero count from the header step means it failed, so nothing more is packed and false
        // is returned.
        if (resSize == 0)
            return res;
        resSize += SmpmCommonBase.SmpmPackField(Voltage, 32, ref buf, resSize);

        // If the voltage field adds 32 bits, reaching exactly 52 means the common header
        // contributed 20.
        res = resSize == 52;
        
        return res;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
    {
        var offset = CommonDeserialise(buf, size, CmdNum, ReadParamNum);
        
        if (offset == 0)
            return null;

        // The read advances offset past the 32 bits it consumes.
        var voltage = (uint)SmpmCommonBase.SmpmGetValFromField(buf, ref offset, 32);

        return new SmpmUl16bAgreedVoltageR(voltage);
    }
    
    public int GetPacketSize()
    {
        return 16;
    }
}
