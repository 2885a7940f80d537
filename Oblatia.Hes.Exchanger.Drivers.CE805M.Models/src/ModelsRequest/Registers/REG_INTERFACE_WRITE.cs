/*
 * Builds the write request for register 0x50 from InterfaceSettings. In order it holds the
 * register id, the interface and connection type bytes, the baud rate bytes, the protocol byte and
 * the byte format byte.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class REG_INTERFACE_WRITE : RegisterAbstract
{
	public REG_INTERFACE_WRITE(InterfaceSettings parameter)
	{
		RegisterId = 0x50;
		RequestParameter = parameter;
	}

	private InterfaceSettings RequestParameter { get; }

	public override Memory<byte> ToBytes()
	{
	    var data = new List<byte>
	    {
	        RegisterId,
	        (byte)RequestParameter.Interface,
	        (byte)RequestParameter.ConnectionType
	    };
	    // The number of bytes written depends on the declared type of BaudRate, and they are
	    // written in host byte order. Everything after this point shifts with that width.
	    data.AddRange(BitConverter.GetBytes(RequestParameter.BaudRate));
	    data.Add((byte)RequestParameter.Protocol);
	    // The byte format is reduced to a single byte by its own ToByte method, and that byte
	    // closes the request.
	    data.Add(RequestParameter.ByteFormat.ToByte());
	
	    return data.ToArray();
	}
}
