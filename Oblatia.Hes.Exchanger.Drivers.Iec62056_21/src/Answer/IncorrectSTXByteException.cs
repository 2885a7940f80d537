/*
 * Exception type for an incorrect STX byte in a meter answer. It is serializable and has the three
 * standard constructors.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Answer;

[Serializable]
internal class IncorrectSTXByteException : Exception
{
    public IncorrectSTXByteException()
    {
    }

    public IncorrectSTXByteException(string message) : base(message)
    {
    }

    public IncorrectSTXByteException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
