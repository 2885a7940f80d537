/*
 * Exception type for an incorrect block check character. It is serializable and has the three
 * standard constructors.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Calculation;

[Serializable]
internal class IncorrectBccException : Exception
{
    public IncorrectBccException()
    {
    }

    public IncorrectBccException(string message) : base(message)
    {
    }

    public IncorrectBccException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
