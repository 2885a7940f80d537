/*
 * Builds a two-byte write request for register 0x98. It holds the register id followed by the
 * chosen InterfacesPriorityEnum value cast to one byte.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_INTERFACES_PRIORITY_WRITE : RegisterAbstract
{
    public CEAR_INTERFACES_PRIORITY_WRITE(InterfacesPriorityEnum parameter)
    {
        RegisterId = 0x98;
        RequestParameter = parameter;
    }

    private InterfacesPriorityEnum RequestParameter { get; }

	public override Memory<byte> ToBytes()
	{
		Span<byte> data = [
			RegisterId,
			(byte)RequestParameter
		];
		return data.ToArray();
	}
}
