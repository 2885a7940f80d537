/*
 * Builds the write request for register 0x35. It holds the register id followed by the bytes that
 * ToUspdTypeConverter.GetDT32Byte produces for the given DateTime.
 */
using System.Runtime.InteropServices;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_LOGGING_OFF_DATE_TIME_WRITE : RegisterAbstract
{
	public CEAR_LOGGING_OFF_DATE_TIME_WRITE(DateTime parameter)
	{
		RegisterId = 0x35;
		RequestParameter = parameter;
	}

	private DateTime RequestParameter { get; }

	public override Memory<byte> ToBytes()
	{
		byte registerId = RegisterId;
		byte[] data = ToUspdTypeConverter.GetDT32Byte(RequestParameter);
	
		// The buffer size follows the converter's output length rather than a fixed 5, so the
		// request grows or shrinks with whatever GetDT32Byte returns.
		int totalSize = sizeof(byte) + data.Length;
		List<byte> bytesList = new(totalSize);
		// SetCount gives the list its full length so that AsSpan exposes writable slots. Without
		// it the span would be empty and the writes below would throw.
		CollectionsMarshal.SetCount(bytesList, totalSize);
		Span<byte> bytesSpan = CollectionsMarshal.AsSpan(bytesList);
		
		// [{command=1}] [{dataSize=4}]
		int offset = 0;
		bytesSpan[offset] = registerId; offset += sizeof(byte);
		ReadOnlySpan<byte> dataSpan = new (data); dataSpan.CopyTo(bytesSpan.Slice(offset, dataSpan.Length)); offset += dataSpan.Length;
		return bytesList.ToArray();
	}
}
