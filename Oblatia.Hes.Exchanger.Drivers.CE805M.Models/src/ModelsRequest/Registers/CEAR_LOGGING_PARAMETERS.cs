/*
 * Builds the read request for register 0x34, which is only the register identifier byte with no
 * data.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_LOGGING_PARAMETERS : RegisterAbstract
{
	public CEAR_LOGGING_PARAMETERS() => RegisterId = 0x34;

	public override Memory<byte> ToBytes()
	{
		Span<byte> data = [
			RegisterId
		];
		return data.ToArray();
	}
}
