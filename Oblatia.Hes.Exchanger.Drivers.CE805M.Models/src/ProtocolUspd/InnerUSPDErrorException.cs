namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;

/// <summary>
/// The unit refused a command with a result code other than ER_OK.
/// </summary>
public class InnerUSPDErrorException : Exception
{
    public InnerUSPDErrorException(BscErr errorCode) : this(errorCode, $"USPD error code {(byte)errorCode:X2} {errorCode}") { }

    public InnerUSPDErrorException(BscErr errorCode, string message) : base(message)
    {
        ErrorCode = errorCode;
    }

    public BscErr ErrorCode { get; }

    public string message => Message;
}
