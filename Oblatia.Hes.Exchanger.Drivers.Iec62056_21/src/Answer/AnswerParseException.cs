/*
 * Exception raised by IecRequestAnswer when an answer does not fit the key(value) form or the
 * expected command name.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Answer;

[Serializable]
internal class AnswerParseException : Exception
{
    public AnswerParseException()
    {
    }

    public AnswerParseException(string message) : base(message)
    {
    }

    public AnswerParseException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
