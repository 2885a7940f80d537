/*
 * Builds the read request for register 0x4A, which is only the register identifier byte with no
 * data.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_LOAD_PROF_INTER_CTRL : RegisterAbstract
{
	public CEAR_LOAD_PROF_INTER_CTRL() => RegisterId = 0x4A;

	public override Memory<byte> ToBytes()
	{
		Span<byte> data = [
			RegisterId
		];
		return data.ToArray();
	}
}
