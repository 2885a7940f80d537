/*
 * Three whitelist queries that differ only in AFN and Fn; the request layout and reply parsing
 * come from GetWhitelistFeatureCommandBase, so each sends no payload and reads a single enabled
 * flag.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands.ReadBase;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    public class GetWhitelistFeatureCommandG3 : GetWhitelistFeatureCommandBase
    {
        public GetWhitelistFeatureCommandG3()
        {
            AFN = 0x03;
            Fn = 113;
        }
    }

    public class GetWhitelistFeatureCommandHPLC : GetWhitelistFeatureCommandBase
    {
        public GetWhitelistFeatureCommandHPLC()
        {
            AFN = 0x03;
            Fn = 131;
        }
    }

    public class GetWhitelistSwitchCommand : GetWhitelistFeatureCommandBase
    {
        public GetWhitelistSwitchCommand()
        {
            AFN = 0xF0;
            Fn = 5;
        }
    }
}
