namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PARS47;

/// <summary>
/// A meter protocol version that does not fit the register's 16-bit field.
/// </summary>
public class InvalidVersionException : Exception
{
    public InvalidVersionException(string message) : base(message) { }
}
