/*
 * The station role of a command; in a downlink R field, Slave also raises the module
 * identification flag.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums
{
    public enum StationRole : byte
    {
        Slave = 0,
        Active = 1
    }
}
