/*
 * Builds the read request for register 0xCE, which is the single register identifier byte with no
 * data.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_INTERFACES_LOCKING : RegisterAbstract
{
	public CEAR_INTERFACES_LOCKING() => RegisterId = 0xCE;

	public override Memory<byte> ToBytes()
	{
		Span<byte> data = [
			RegisterId
		];
		return data.ToArray();
	}
}
