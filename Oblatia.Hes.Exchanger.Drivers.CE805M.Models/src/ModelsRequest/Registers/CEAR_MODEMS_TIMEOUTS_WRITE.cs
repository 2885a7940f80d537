/*
 * Builds the write request for register 0x48 from MdiWaitingTime. The request is the register id
 * followed by thirteen ushort timeouts in a fixed order, with four two-byte zero gaps between
 * them. The total is 1 + 13×2 + 4×2 = 35 bytes. Each value is written by BitConverter in host byte
 * order. Because every field sits at a fixed offset, adding, removing or reordering a line shifts
 * every later field on the wire.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_MODEMS_TIMEOUTS_WRITE : RegisterAbstract
{
	public CEAR_MODEMS_TIMEOUTS_WRITE(MdiWaitingTime parameter)
	{
		RegisterId = 0x48;
		RequestParameter = parameter;
	}

	private MdiWaitingTime RequestParameter { get; }

	public override Memory<byte> ToBytes()
	{
		// The same two zero bytes fill every reserved gap. AddRange copies their values and
		// nothing modifies the array, so each gap stays zero.
		var reserved = new byte[2];

		List<byte> data =
		[
			RegisterId
		];
		
		// The first reserved gap comes before DirectConnection, so DirectConnection occupies bytes
		// 3–4 of the request.
		data.AddRange(reserved);
		data.AddRange(BitConverter.GetBytes(RequestParameter.DirectConnection));
		data.AddRange(reserved); // ЗАРЕЗЕРВИРОВАННО
		
		data.AddRange(BitConverter.GetBytes(RequestParameter.Ce831));
		data.AddRange(BitConverter.GetBytes(RequestParameter.Ce832C4));
		data.AddRange(BitConverter.GetBytes(RequestParameter.Ce833));
		data.AddRange(BitConverter.GetBytes(RequestParameter.Ce834));

		// The third gap sits between Ce834 and Ce832C5, so Ce832C5 starts at byte 15.
		data.AddRange(reserved); // ЗАРЕЗЕРВИРОВАННО
		
		data.AddRange(BitConverter.GetBytes(RequestParameter.Ce832C5));
		data.AddRange(BitConverter.GetBytes(RequestParameter.Ce836C1));
		data.AddRange(BitConverter.GetBytes(RequestParameter.Ce831C1_03));
		data.AddRange(BitConverter.GetBytes(RequestParameter.Nero3));
		data.AddRange(BitConverter.GetBytes(RequestParameter.Ce838));
		data.AddRange(BitConverter.GetBytes(RequestParameter.Ce850));

		// The last gap puts Wisun at bytes 31–32 and Ce860 at bytes 33–34.
		data.AddRange(reserved); // ЗАРЕЗЕРВИРОВАННО
		
		data.AddRange(BitConverter.GetBytes(RequestParameter.Wisun));
		data.AddRange(BitConverter.GetBytes(RequestParameter.Ce860));
		
		return data.ToArray();
	}
}

/// <summary>
/// Each property becomes two bytes of the 0x48 write request, and its wire position is set by
/// ToBytes, not by the order of the declarations.
/// </summary>
public class MdiWaitingTime
{
	public ushort DirectConnection { get; set; }
	public ushort Ce831 { get; set; }
	public ushort Ce832C4 { get; set; }
	public ushort Ce833 { get; set; }
	public ushort Ce834 { get; set; }
	public ushort Ce832C5 { get; set; }
	public ushort Ce836C1 { get; set; }
	public ushort Ce831C1_03 { get; set; }
	public ushort Nero3 { get; set; }
	public ushort Ce838 { get; set; }
	public ushort Ce850 { get; set; }
	public ushort Wisun { get; set; }
	public ushort Ce860 { get; set; }
}
