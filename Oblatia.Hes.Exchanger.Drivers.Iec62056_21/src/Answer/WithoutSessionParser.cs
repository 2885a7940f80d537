using System.Text;
using Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Calculation;
using Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Request;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Answer
{
    public class WithoutSessionParser
    {

        public IecRequestAnswer Parse(byte[] rawAnswer, IecRequestCommand cmd)
        {
            // The shortest frame checked is STX, at least two body bytes, ETX and BCC.
            if (rawAnswer.Length < 5)
                return null; //меньше 5 байт – не хватает данных для проверки. счетчик ничего  интересного не вернул
            if (rawAnswer[0] != (byte)PackageSymbol.STX)
                throw new IncorrectSTXByteException();
            if (rawAnswer[rawAnswer.Length - 2] != (byte)PackageSymbol.ETX)
                throw new IncorrectETXByteException();

            if (rawAnswer[0] == (byte)PackageSymbol.STX)
            {
                // The BCC covers everything after STX up to and including ETX. Neither STX nor the
                // BCC byte itself is included.
                var myBcc = BccCalculator.CalculateBcc(rawAnswer[1..^1]);
                var meterBcc = rawAnswer[^1];
                if (myBcc != meterBcc)
                    throw new IncorrectBccException();
            }

            if (rawAnswer[1] == (byte)PackageSymbol.LEFT_PARENTHESIS &&
                rawAnswer[2] == 'E' &&
                rawAnswer[3] == 'R' &&
                rawAnswer[4] == 'R')
                return new IecRequestAnswer(cmd.CmdName + Encoding.ASCII.GetString(rawAnswer[1..^2])); //ошибка возвращена, перезапрос не имеет смысла


            // The reply must start with the command name. The whole name(value) text is taken,
            // up to the byte before ETX.
            if (
                rawAnswer.Length > cmd.CmdName.Length + 3 && //вторая проверка корректности принятого message
                string.Equals(cmd.CmdName, Encoding.ASCII.GetString(rawAnswer[1..(cmd.CmdName.Length + 1)]),
                    System.StringComparison.Ordinal))

                return new IecRequestAnswer(Encoding.ASCII.GetString(rawAnswer[1..^2]));
            // A reply for a different command yields null.
            return null;
        }
    }
}
