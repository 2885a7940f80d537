using System;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.Exceptions
{
    /// <summary>
    /// The unit answered with another command's code, or for another register, than was asked.
    /// </summary>
    public class WrongCommandException : Exception
    {
        public WrongCommandException(string message) : base(message) { }
    }
}
