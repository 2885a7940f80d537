/*
 * Builds a request for register 0x17. It holds the register id followed by one byte per meter type
 * in array order. An empty array gives a one-byte request, and a null array makes Select throw.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_MWDI_DFLT_PASSWORD : RegisterAbstract
{
	public CEAR_MWDI_DFLT_PASSWORD(Ce805mMeterType[] meterTypes)
	{
		RegisterId = 0x17;
		RequestParameter = meterTypes;
	}

	private Ce805mMeterType[] RequestParameter { get; }

	public override Memory<byte> ToBytes()
	{
	    var result = new List<byte>
	    {
	        RegisterId
	    };
	    result.AddRange(RequestParameter.Select(x => (byte)x));
	    return result.ToArray();
	}
}
