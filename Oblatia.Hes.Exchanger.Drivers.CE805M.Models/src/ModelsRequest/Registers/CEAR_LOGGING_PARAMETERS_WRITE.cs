/*
 * Builds a two-byte write request for register 0x34. It holds the register id followed by one mode
 * byte packed from the two LoggingSettings flags.
 */
using System.Runtime.InteropServices;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_LOGGING_PARAMETERS_WRITE : RegisterAbstract
{
	public CEAR_LOGGING_PARAMETERS_WRITE(LoggingSettings parameter)
	{
		RegisterId = 0x34;
		RequestParameter = parameter;
	}

	private LoggingSettings RequestParameter { get; }

	public override Memory<byte> ToBytes()
	{
		// UpperLevelExchange sets bit 1 (0x02) and Nero3Router sets bit 0 (0x01). Both true gives
		// 0x03, and both false gives 0x00.
		byte nero3Mode = (byte)((RequestParameter.UpperLevelExchange ? 0x02 : 0x00) |
		                        (RequestParameter.Nero3Router ? 0x01 : 0x00));
		
        int totalSize = sizeof(byte) + sizeof(byte);
        List<byte> bytesList = new(totalSize);
        // SetCount fixes the list length at 2 so the span over its backing array can be written by
        // index.
        CollectionsMarshal.SetCount(bytesList, totalSize);
        Span<byte> bytesSpan = CollectionsMarshal.AsSpan(bytesList);
        
        // [{command=1}] [{nero3Mode}]
        int offset = 0;
        bytesSpan[offset] = RegisterId; offset += sizeof(byte);
        bytesSpan[offset] = nero3Mode; offset += sizeof(byte);
        return bytesList.ToArray();
	}
}

public class LoggingSettings
{
	public bool Nero3Router { get; set; }
	public bool UpperLevelExchange { get; set; }
}
