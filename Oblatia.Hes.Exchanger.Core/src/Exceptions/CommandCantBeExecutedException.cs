namespace Oblatia.Hes.Exchanger.Core.Exceptions
{
    /// <summary>
    /// The device refused a command. CanContinueExecute tells whether the exchange may go on with
    /// the next command (true unless the thrower says otherwise).
    /// </summary>
    public class CommandCantBeExecutedException : Exception
    {
        public CommandCantBeExecutedException(string message, bool canContinueExecute = true) : base(message)
        {
            CanContinueExecute = canContinueExecute;
        }

        public bool CanContinueExecute { get; }
    }
}
