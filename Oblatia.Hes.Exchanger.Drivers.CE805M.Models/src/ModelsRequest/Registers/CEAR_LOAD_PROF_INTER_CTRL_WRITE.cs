/*
 * Builds a two-byte write request for register 0x4A. It holds the register id followed by the
 * caller's byte, sent unchanged and without range checks.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_LOAD_PROF_INTER_CTRL_WRITE : RegisterAbstract
{
	public CEAR_LOAD_PROF_INTER_CTRL_WRITE(byte parameter)
	{
		RegisterId = 0x4A;
		RequestParameter = parameter;
	}

	private byte RequestParameter { get; }

	public override Memory<byte> ToBytes()
	{
		Span<byte> data = [
			RegisterId,
			RequestParameter
		];
		return data.ToArray();
	}
}
