/*
 * Models register 0xCF, which holds TCP server settings. The read request sends the register id
 * followed by a fixed one-byte code. The write request turns a TcpServerParams into five bytes:
 * register id, port low byte, port high byte, protocol, and server state as 1 or 0.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers.TcpServerParams;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Регистр CEAR_TCP_SERVER_PARAMS
/// </summary>
public class CEAR_TCP_SERVER_PARAMS : RegisterAbstract
{
    public CEAR_TCP_SERVER_PARAMS()
    {
        RegisterId = 0xCF;
    }
    // Внутренний код версии ПО (ВКВПО) - INTERNAL_SOFTWARE_VERSION_CODE
    private static readonly byte INTERNAL_SOFTWARE_VERSION_CODE = 0x0C;

    /// <summary>
    /// The read body is always two bytes: the id, then the constant code.
    /// </summary>
    public override Memory<byte> ToBytes()
    {
        return new List<byte> { RegisterId, INTERNAL_SOFTWARE_VERSION_CODE }.ToArray();
    }
}


/// <summary>
/// Регистр CEAR_TCP_SERVER_PARAMS_WRITE
/// </summary>
public class CEAR_TCP_SERVER_PARAMS_WRITE : RegisterAbstract
{
    private TcpServerParams RequestParameter { get; }

    public CEAR_TCP_SERVER_PARAMS_WRITE(TcpServerParams parameter)
    {
        RegisterId = 0xCF;
        RequestParameter = parameter;
    }


    public override Memory<byte> ToBytes()
    {
        // The port is sent low byte first, and the shift binds tighter than &, so port 502
        // (0x01F6) becomes F6 01.
        var portBytes = new byte[]
        {
            (byte)(RequestParameter.Port & 0xff),
            (byte)(RequestParameter.Port >> 8 & 0xff)
        };
        // The spread places both port bytes between the id and the protocol byte.
        List<byte> raw =
        [
            RegisterId,
            ..portBytes,
            (byte)RequestParameter.Protocol,
            (byte)(RequestParameter.ServerState == true ? 1 : 0)
        ];
        return raw.ToArray();
    }
}
