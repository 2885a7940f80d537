/*
 * Three-bit codes for the energy kind, laid out like InstantPowerType.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets
{
    public enum TotalEnergyType
    {
        A = 0b000,
        R = 0b100,
        APlus = 0b010,
        RPlus = 0b110,
        AMinus = 0b011,
        RMinus = 0b111
    }
}
