/*
 * Builds the read request for register 0x98, which is the single register identifier byte with no
 * data.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_INTERFACES_PRIORITY : RegisterAbstract
{
	public CEAR_INTERFACES_PRIORITY() => RegisterId = 0x98;

	public override Memory<byte> ToBytes()
	{
		Span<byte> data = [
			RegisterId
		];
		return data.ToArray();
	}
}
