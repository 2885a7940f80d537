/*
 * The communication way a command declares; the commands shown here all set PLC.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums
{
    public enum CommunicationWay : byte
    {
        RF = 1,
        PLC = 3
    }
}
