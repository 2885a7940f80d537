/*
 * Builds the read request for register 0x35, which is only the register identifier byte with no
 * data.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_LOGGING_OFF_DATE_TIME : RegisterAbstract
{
	public CEAR_LOGGING_OFF_DATE_TIME() => RegisterId = 0x35;

	public override Memory<byte> ToBytes()
	{
		Span<byte> data = [
			RegisterId
		];
		return data.ToArray();
	}
}
