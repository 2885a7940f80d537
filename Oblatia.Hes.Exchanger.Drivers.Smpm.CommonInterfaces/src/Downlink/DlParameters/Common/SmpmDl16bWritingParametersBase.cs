/*
 * Supplies the 20-bit header that starts every writing-parameter downlink packet, and a dispatcher
 * that turns a raw buffer into the matching packet object. CommonSerialise writes the header and
 * returns the bit offset where a subclass continues packing its payload. CommonDeserialise checks
 * the size and the command id and returns the same offset for reading.
 * GetWritingParametersByParamNum peeks at the 9-bit parameter number in the header and passes the
 * whole buffer to that class's static Deserialise, which repeats the header check itself.
 */
using System.Runtime.CompilerServices;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common.Parameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

/// <summary>
/// Base classes for writing parameters downlink packets
/// </summary>
public abstract class SmpmDl16bWritingParametersBase
{
    /// <summary>
    /// Returns 0 when size is under 16 or SmpmCheckId rejects the id, and otherwise returns 20, the
    /// first payload bit. Callers treat 0 as failure, and a valid header never yields 0.
    /// </summary>
    protected static int CommonDeserialise(in byte[] buf, int size, SmpmPacketsDlId cmdNum, WriteSettingNumbers paramNum)
    {
        var startIndex = 0;
            if (size < 16) return startIndex;
            var isValidId = SmpmCommonBase.SmpmCheckId<SmpmPacketsDlId>(in buf, size, cmdNum, SmpmDffType.SmpmDff83);
            if (!isValidId) return startIndex;
            // The id is read LSB-first. Byte 0 bits 0-6 hold its low seven bits, byte 0 bit 7 is
            // the constant 1 flag, and byte 1 bits 0-1 hold its top two bits. For example,
            // buf[0]=0x85 and buf[1]=0x01 give 5 | (1 << 7) = 133.
            cmdNum = (SmpmPacketsDlId)((((buf[+1] & 3) << 7) | buf[+0] & 127));
            // 8 + 3 covers the seven low id bits, the flag, the two high id bits and the constant
            // 0 bit, 11 bits in all.
            startIndex += 8 + 3;
            // The 9-bit parameter number sits at bits 11-19. Byte 1 bits 3-7 give its low five
            // bits and byte 2 bits 0-3 give its high four. For example, buf[1]=0x28 and
            // buf[2]=0x01 give 5 | (1 << 5) = 37.
            paramNum = (WriteSettingNumbers)((((buf[+2] & 15) << 5) | (buf[+1] & 248) >> 3));
            startIndex += 5 + 4;
            return startIndex;
    }
    
    /// <summary>
    /// Fields are written in the order the readers expect: the low seven id bits, a constant 1, id
    /// bits 7-8, a constant 0, then the parameter number. Subclasses compare their final offset
    /// with 20 plus their payload width, for example 52 or 59.
    /// </summary>
    protected static uint CommonSerialise(ref byte[] buf, in SmpmPacketsDlId cmdNum, in WriteSettingNumbers paramNum)
    {
        var startIndex = (uint)0;
        startIndex += SmpmCommonBase.SmpmPackField((ulong)cmdNum & 127, 7, ref buf, startIndex);
        startIndex += SmpmCommonBase.SmpmPackField((ulong)1, 1, ref buf, startIndex);
        startIndex += SmpmCommonBase.SmpmPackField((ulong)cmdNum >> 7, 2, ref buf, startIndex);
        startIndex += SmpmCommonBase.SmpmPackField((ulong)0, 1, ref buf, startIndex);
        // The parameter number gets 9 bits, so only values 0 to 511 fit.
        startIndex += SmpmCommonBase.SmpmPackField((ulong)paramNum >> 0, 9, ref buf, startIndex);
        return startIndex;
    }

    /// <summary>
    /// The parameter number is read from bytes 1 and 2 before any length check, so buf must hold at
    /// least three bytes. The command id and size are checked only inside the chosen Deserialise.
    /// The result is null for an unlisted number or when that Deserialise fails.
    /// </summary>
    public static ISmpmPacket<SmpmPacketsDlId>? GetWritingParametersByParamNum(byte[] buf, int length)
    {
        var paramNum =
            (WriteSettingNumbers)((((buf[+2] & 15) << 5) | (buf[+1] & 248) >> 3));

        ISmpmPacket<SmpmPacketsDlId>? smpmPacket;
        switch (paramNum)
        {
            default:
                smpmPacket = null;
                break;
           case WriteSettingNumbers.ProfileIntervalTime:
                smpmPacket =
                    SmpmDl16bProfileIntervalTimeW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.NetTopology:
                smpmPacket =
                    SmpmDl16bNetTopologyW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.MeshChnlNum:
                smpmPacket =
                    SmpmDl16bMeshChnlNumW.Deserialise(in buf, length);
                break;

            case WriteSettingNumbers.LimPVal: 
                smpmPacket =
                    SmpmDl16bLimPValW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.LimPTime: 
                smpmPacket =
                    SmpmDl16bLimPTimeW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.LimIVal: 
                smpmPacket =
                    SmpmDl16bLimIValW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.LimITime: 
                smpmPacket =
                    SmpmDl16bLimITimeW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.LimUVal: 
                smpmPacket =
                    SmpmDl16bLimUValW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.LimUTime: 
                smpmPacket =
                    SmpmDl16bLimUTimeW.Deserialise(in buf, length);
                break;

            case WriteSettingNumbers.LimMagTime: 
                smpmPacket =
                    SmpmDl16bLimMagTimeW.Deserialise(in buf, length);
                break;

            case WriteSettingNumbers.LimDiffVal: 
                smpmPacket =
                    SmpmDl16bLimDiffValW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.LimDiffTime: 
                smpmPacket =
                    SmpmDl16bLimDiffTimeW.Deserialise(in buf, length);
                break;

            case WriteSettingNumbers.LimTemVal: 
                smpmPacket =
                    SmpmDl16bLimTemValW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.LimTemTime: 
                smpmPacket =
                    SmpmDl16bLimTemTimeW.Deserialise(in buf, length);
                break;

            case WriteSettingNumbers.TransKI: 
                smpmPacket =
                    SmpmDl16bTransKIW.Deserialise(in buf, length);
                break;

            case WriteSettingNumbers.RelayLoadState: 
                smpmPacket =
                    SmpmDl16bRelayLoadStateW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.RelayLoadStatus: 
                smpmPacket =
                    SmpmDl16bRelayLoadStatusW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.RelayLoadMode: 
                smpmPacket =
                    SmpmDl16bRelayLoadModeW.Deserialise(in buf, length);
                break;

            case WriteSettingNumbers.PayDay: 
                smpmPacket =
                    SmpmDl16bPayDayW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.DayProfPassiv: 
                smpmPacket =
                    SmpmDl16bDayProfPassivW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.DayProfActive: 
                smpmPacket =
                    SmpmDl16bDayProfActiveW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.WeekProfPassiv: 
                smpmPacket =
                    SmpmDl16bWeekProfPassivW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.WeekProfActive: 
                smpmPacket =
                    SmpmDl16bWeekProfActiveW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.WeekSeasPassiv: 
                smpmPacket =
                    SmpmDl16bWeekSeasPassivW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.WeekSeasActive: 
                smpmPacket =
                    SmpmDl16bWeekSeasActiveW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.NameProfPassiv: 
                smpmPacket =
                    SmpmDl16bNameProfPassivW.Deserialise(in buf, length);
                break;
            case WriteSettingNumbers.NameProfActive: 
                smpmPacket =
                    SmpmDl16bNameProfActiveW.Deserialise(in buf, length);
                break;

            case WriteSettingNumbers.DataPassivActivation: 
                smpmPacket =
                    SmpmDl16bDataPassivActivationW.Deserialise(in buf, length);
                break;

            case WriteSettingNumbers.MeterPointId: 
                smpmPacket =
                    SmpmDl16bMeterPointIdW.Deserialise(in buf, length);
                break;

            case WriteSettingNumbers.RelayMonitorFilter: 
                smpmPacket =
                    SmpmDl16bRelayMonitorFilterW.Deserialise(in buf, length);
                break;

            case WriteSettingNumbers.SpecialDaysTable:
                {
                    // Two packet classes share the special-days-table parameter number, so
                    // choosing between them also needs the method selector from the payload.
                    smpmPacket = SmpmDl16bSpecialDaysTableDeserialise(buf, length);
                }
                break;
        }

        return smpmPacket;
    }

    private static ISmpmPacket<SmpmPacketsDlId>? SmpmDl16bSpecialDaysTableDeserialise(byte[] buf, int length)
    {
        // Bit 20 is the first payload bit, where SmpmDl16bSpecialDayTableBaseW writes its 2-bit
        // selector. This read checks neither length nor header; the chosen class's Deserialise
        // does that.
        var pos = 20;

        var indexMethod =
            (SpecialDaysTableMethods)SmpmCommonBase.SmpmGetValFromField(in buf, ref pos, 2);

        switch (indexMethod)
        {
            case SpecialDaysTableMethods.Insert: 
                return SmpmDl16bSpecialDaysTableInsertW.Deserialise(in buf, length);
            case SpecialDaysTableMethods.Remove: 
                return SmpmDl16bSpecialDaysTableRemoveW.Deserialise(in buf, length);
            default:
                // A selector that is neither Insert nor Remove throws, whereas the outer switch
                // returns null for unknown parameter numbers.
                throw new SwitchExpressionException(indexMethod);
        }
    }
}
