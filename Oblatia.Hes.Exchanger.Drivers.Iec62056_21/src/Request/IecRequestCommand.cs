/*
 * Holds a command id, name and value for RequestBuilder. R1 fixes the id to "R1" with an empty
 * value; W1 fixes it to "W1" and carries a value.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Request
{
    public class IecRequestCommand
    {
        public string Id { get; set; } = "";
        public string CmdName { get; set; } = "";
        public string CmdValue { get; set; } = "";

        public IecRequestCommand(string id, string cmdName, string cmdValue)
        {
            Id = id;
            CmdName = cmdName;
            CmdValue = cmdValue;
        }
    }

    public class R1 : IecRequestCommand
    {
        public R1(string cmdName) : base("R1", cmdName, "")
        {
            CmdName = cmdName;
        }
    }

    public class W1 : IecRequestCommand
    {
        public W1(string cmdName, string cmdValue) : base("W1", cmdName, cmdValue)
        {
            CmdName = cmdName;
            CmdValue = cmdValue;
        }
    }
}
