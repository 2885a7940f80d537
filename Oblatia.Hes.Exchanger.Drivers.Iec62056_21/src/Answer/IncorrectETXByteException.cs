/*
 * Exception type for an incorrect ETX byte in a meter answer. It is serializable and has the three
 * standard constructors.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Answer;

[Serializable]
internal class IncorrectETXByteException : Exception
{
    public IncorrectETXByteException()
    {
    }

    public IncorrectETXByteException(string message) : base(message)
    {
    }

    public IncorrectETXByteException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
