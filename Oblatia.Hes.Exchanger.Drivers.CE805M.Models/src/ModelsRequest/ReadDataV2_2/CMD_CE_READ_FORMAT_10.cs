/*
 * Builds format 10 of the read request (type byte 0x0D). One data type covers the whole request,
 * and each parameter then adds a record with its own tariff, channel and fixation time.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

public class CMD_CE_READ_FORMAT_10 : FormatReadAbstract
{
    public CMD_CE_READ_FORMAT_10(List<RequestParams> parameters)
    {
        requestType = 0x0D;
        requestParams = parameters;
    }

    public override Memory<byte> ToBytes()
    {
        var dynPartByte = GenerateDynamicPart(requestParams);
        // Only the first parameter's data type is sent, and an empty list throws when index 0 is
        // read.
        return new[] { requestType, (byte)requestParams[0].dataType }
            .Concat(dynPartByte)
            .ToArray();
    }

    private static byte[] GenerateDynamicPart(List<RequestParams> requests)
    {
        var outList = new List<byte>();
        foreach (var request in requests)
        {
            var tariff = (byte)request.tariff;
            var accountChN = (uint)request.accountingChannel;
            var fixationTimeBytes = ToUspdTypeConverter.GetDT32Byte(request.fixationTime);
            // The channel takes three bytes, low byte first, with the tariff in the high nibble of
            // the third byte. Channel 0x012345 with tariff 2 gives 45 23 21, followed by the DT32
            // time bytes.
            outList.AddRange(new List<byte>
            {
                (byte)accountChN,
                (byte)(accountChN >> 0x08),
                (byte)((tariff << 0x04) | (byte)(accountChN >> 0x010)),
            }.Concat(fixationTimeBytes));
        }
        return outList.ToArray();
    }
}
