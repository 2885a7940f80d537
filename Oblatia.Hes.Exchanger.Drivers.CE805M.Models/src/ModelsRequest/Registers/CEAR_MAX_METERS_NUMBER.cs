/*
 * Builds the read request for register 0xB9, which is only the register identifier byte with no
 * data.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_MAX_METERS_NUMBER : RegisterAbstract
{
	public CEAR_MAX_METERS_NUMBER() => RegisterId = 0xB9;

	public override Memory<byte> ToBytes()
	{
		Span<byte> data = [
			RegisterId
		];
		return data.ToArray();
	}
}
