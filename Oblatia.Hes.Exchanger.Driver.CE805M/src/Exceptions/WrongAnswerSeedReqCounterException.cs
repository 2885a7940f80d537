using System;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.Exceptions
{
    /// <summary>
    /// The seed answer carries another request counter than the seed request sent.
    /// </summary>
    public class WrongAnswerSeedReqCounterException : Exception
    {
        public WrongAnswerSeedReqCounterException(string message) : base(message) { }
    }
}
