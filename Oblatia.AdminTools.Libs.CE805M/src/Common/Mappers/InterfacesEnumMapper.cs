/*
 * Converts the four interface kinds in both directions between the driver's InterfaceType and the
 * local InterfaceListEnum. Unlike the speed mapper, the member names differ between the two sides,
 * so the pairs must be kept by hand. Unlisted values throw ArgumentOutOfRangeException.
 */
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels;

namespace Oblatia.AdminTools.Libs.CE805M.Common.Mappers
{
    public static class InterfacesEnumMapper
    {
        /// <summary>
        /// The renamed pairs include MeterCommunicationModule to CommModule, TCP to Tcp, and
        /// RS485_1 to Rs485_1.
        /// </summary>
        public static InterfaceListEnum ToInterfaceList(this InterfaceType interfaceList)
        {
            return interfaceList switch
            {
                InterfaceType.RS485_1 =>
                    InterfaceListEnum.Rs485_1,
                InterfaceType.RS485_2 =>
                    InterfaceListEnum.Rs485_2,
                InterfaceType.MeterCommunicationModule =>
                    InterfaceListEnum.CommModule,
                InterfaceType.TCP =>
                    InterfaceListEnum.Tcp,
                _ => throw new ArgumentOutOfRangeException(nameof(interfaceList)),
            };
        }

        /// <summary>
        /// Reverses ToInterfaceList pair for pair, so converting to the local enum and back yields
        /// the original InterfaceType.
        /// </summary>
        public static InterfaceType ToInterfaceTypeEnum(this InterfaceListEnum interfaceTypeList)
        {
            return interfaceTypeList switch
            {
                InterfaceListEnum.Rs485_1 =>
                    InterfaceType.RS485_1,
                InterfaceListEnum.Rs485_2 =>
                    InterfaceType.RS485_2,
                InterfaceListEnum.CommModule =>
                    InterfaceType.MeterCommunicationModule,
                InterfaceListEnum.Tcp =>
                    InterfaceType.TCP,
                _ => throw new ArgumentOutOfRangeException(nameof(interfaceTypeList)),
            };
        }
    }
}
