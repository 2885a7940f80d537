/*
 * Builds format 11 of the read request (type byte 0x0E). Tariff and data type are shared by the
 * whole request, and each parameter adds its channel and fixation time.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

public class CMD_CE_READ_FORMAT_11 : FormatReadAbstract
{
    public CMD_CE_READ_FORMAT_11(List<RequestParams> parameters)
    {
        requestType = 0x0E;
        requestParams = parameters;
    }

    public override Memory<byte> ToBytes()
    {
        var dataType = (byte)requestParams[0].dataType;
        var tariff = requestParams[0].tariff;
        var dynPartByte = GenerateDynamicPart(requestParams);
        // The tariff fills the high nibble and the data type the low nibble, both taken from the
        // first parameter; the values in later parameters are not sent.
        return new[] { requestType, (byte)((byte)tariff << 4 | dataType) }
            .Concat(dynPartByte).ToArray();
    }

    private static byte[] GenerateDynamicPart(List<RequestParams> requests)
    {
        var outList = new List<byte>();
        foreach (var request in requests)
        {
            var accountChN = (uint)request.accountingChannel;
            var fixationTimeBytes = ToUspdTypeConverter.GetDT32Byte(request.fixationTime);
            // Here the channel gets all three bytes, low byte first, so 0x012345 gives 45 23 01,
            // followed by the DT32 time bytes.
            outList.AddRange(new List<byte>
            {
                (byte)accountChN,
                (byte)(accountChN >> 0x08),
                (byte)(accountChN >> 0x010),
            }.Concat(fixationTimeBytes));
        }
        return outList.ToArray();
    }
}
