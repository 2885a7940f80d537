/*
 * Builds a three-byte write request for register 0x49. It holds the register id followed by the
 * ushort parameter as two bytes.
 */
using System.Runtime.InteropServices;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_METERS_EXCHANGE_BAN_WRITE : RegisterAbstract
{
	public CEAR_METERS_EXCHANGE_BAN_WRITE(ushort parameter)
	{
		RegisterId = 0x49;
		RequestParameter = parameter;
	}

	private ushort RequestParameter { get; }

	public override Memory<byte> ToBytes()
	{
		byte registerId = RegisterId;
		// On a little-endian host, 5 becomes 05 00, so the full request is 49 05 00.
		byte[] data = BitConverter.GetBytes(RequestParameter);
		
		int totalSize = sizeof(byte) + data.Length;
		List<byte> bytesList = new(totalSize);
		CollectionsMarshal.SetCount(bytesList, totalSize);
		Span<byte> bytesSpan = CollectionsMarshal.AsSpan(bytesList);
		
		// [{command=1}] [{dataSize=2}]
		int offset = 0;
		bytesSpan[offset] = registerId; offset += sizeof(byte);
		ReadOnlySpan<byte> dataSpan = new (data); dataSpan.CopyTo(bytesSpan.Slice(offset, dataSpan.Length)); offset += dataSpan.Length;
		return bytesList.ToArray();
	}
}
