/*
 * Builds the read request for register 0x48, which is only the register identifier byte with no
 * data.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_MODEMS_TIMEOUTS : RegisterAbstract
{
	public CEAR_MODEMS_TIMEOUTS() => RegisterId = 0x48;

	public override Memory<byte> ToBytes()
	{
		Span<byte> data = [
			RegisterId
		];
		return data.ToArray();
	}
}
