/*
 * Builds a three-byte write request for register 0xB9. It holds the register id followed by the
 * ushort parameter as two bytes.
 */
using System.Runtime.InteropServices;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_MAX_METERS_NUMBER_WRITE : RegisterAbstract
{
	public CEAR_MAX_METERS_NUMBER_WRITE(ushort parameter)
	{
		RegisterId = 0xB9;
		RequestParameter = parameter;
	}

	private ushort RequestParameter { get; }

	public override Memory<byte> ToBytes()
	{
		byte registerId = RegisterId;
		// Host byte order applies here. On a little-endian host, 300 (0x012C) becomes 2C 01,
		// giving the request B9 2C 01.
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
