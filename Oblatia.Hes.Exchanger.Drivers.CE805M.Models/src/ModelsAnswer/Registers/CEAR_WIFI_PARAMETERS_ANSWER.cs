/*
 * Decodes a Wi-Fi settings reply of at least 136 bytes: byte 0 mode, byte 1 a flag field, then
 * channel, a 2-byte country code and power reduction. Four IPv4 addresses sit at bytes 6-21,
 * followed by a 50-byte SSID and a 64-byte key.
 */
using System;
using System.Net;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;

public class CEAR_WIFI_PARAMETERS_ANSWER
{
    public WifiSettings Answer { get; }

    public CEAR_WIFI_PARAMETERS_ANSWER(Memory<byte> bytes)
    {
        var buff = bytes.Span;

        // Byte 1 bits 0-1 hold the band and bits 2-6 one flag each; bit 7 is not read. Example:
        // 0x2D sets band 1, with HideSsid, AutoChannel and DynamicFrequencySelection true.
        Answer = new WifiSettings()
        {
            Mode = (WifiMode)buff[0],
            FrequencyBand = (WifiFrequencyBand)(buff[1] & 0x03),
            HideSsid = ((buff[1] >> 2) & 0x01) != 0,
            AutoChannel = ((buff[1] >> 3) & 0x01) != 0,
            TkipSupport = ((buff[1] >> 4) & 0x01) != 0,
            DynamicFrequencySelection = ((buff[1] >> 5) & 0x01) != 0,
            SpectrumManagement = ((buff[1] >> 6) & 0x01) != 0,
            Channel = buff[2],
            CountryCode = UspdTypeConverter.GetStringUTF8(buff.Slice(3, 2)),
            BeaconProbePowerReduction = buff[5],
            IpAddress = new IPAddress(buff.Slice(6, 4)),
            SubnetMask = new IPAddress(buff.Slice(10, 4)),
            DhcpRangeStartAddress = new IPAddress(buff.Slice(14, 4)),
            DhcpRangeEndAddress = new IPAddress(buff.Slice(18, 4)),
            Ssid = UspdTypeConverter.GetStringUTF8(buff.Slice(22, 50)),
            EncryptionKey = UspdTypeConverter.GetStringUTF8(buff.Slice(72, 64))
        };
    }
}
