/*
 * Builds the read request for register 0x49, which is only the register identifier byte with no
 * data.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_METERS_EXCHANGE_BAN : RegisterAbstract
{
	public CEAR_METERS_EXCHANGE_BAN() => RegisterId = 0x49;

	public override Memory<byte> ToBytes()
	{
		Span<byte> data = [
			RegisterId
		];
		return data.ToArray();
	}
}
