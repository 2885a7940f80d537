/*
 * Builds format 12 of the read request (type byte 0x0F). It names one channel, tariff and data
 * type taken from the first parameter, then lists a fixation time for every parameter.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

public class CMD_CE_READ_FORMAT_12 : FormatReadAbstract
{
    public CMD_CE_READ_FORMAT_12(List<RequestParams> parameters)
    {
        requestType = 0x0F;
        requestParams = parameters;
    }

    public override Memory<byte> ToBytes()
    {
        var dataType = (byte)requestParams[0].dataType;
        var tariff = (byte)requestParams[0].tariff;
        var accountChN = (uint)requestParams[0].accountingChannel;
        var dynPartByte = GenerateDynamicPart(requestParams);
        // The third channel byte keeps only bits 16 to 19 of the channel, so channel 0x0A2345
        // gives 45 23 0A.
        return new List<byte>
        {
            requestType,
            (byte)(tariff << 4 | dataType),
            (byte)accountChN,
            (byte)(accountChN >> 0x08),
            (byte)((accountChN >> 0x010) & ~0xF0),
        }.Concat(dynPartByte).ToArray();
    }

    private static byte[] GenerateDynamicPart(List<RequestParams> requests)
    {
        // The channels, tariffs and data types of later parameters are ignored; only their times
        // are appended, in list order.
        return requests.SelectMany(request => ToUspdTypeConverter.GetDT32Byte(request.fixationTime))
            .ToArray();
    }
}
