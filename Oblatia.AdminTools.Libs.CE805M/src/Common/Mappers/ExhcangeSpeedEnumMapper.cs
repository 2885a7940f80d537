/*
 * Converts speed values in both directions between the driver's ExchangeSpeed enum and the local
 * ExchangeSpeedEnum, pairing members that have the same name. The two methods are inverses over
 * the eight listed speeds, so a round trip returns the starting value. Any other value, such as an
 * integer cast to the enum, throws ArgumentOutOfRangeException.
 */
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels;

namespace Oblatia.AdminTools.Libs.CE805M.Common.Mappers
{
    public static class ExhcangeSpeedEnumMapper
    {
        /// <summary>
        /// Maps a driver value to the local enum; for example, ExchangeSpeed.ExchangeSpeed9600
        /// becomes ExchangeSpeedEnum.ExchangeSpeed9600.
        /// </summary>
        public static ExchangeSpeedEnum ToExchangeSpeedList(this ExchangeSpeed exchangeSpeed)
        {
            // A speed added to either enum needs an arm here and in ToExchangeSpeedEnum, or that
            // speed falls to the throwing default arm.
            return exchangeSpeed switch
            {
                ExchangeSpeed.ExchangeSpeed2400 =>
                    ExchangeSpeedEnum.ExchangeSpeed2400,
                ExchangeSpeed.ExchangeSpeed4800 =>
                    ExchangeSpeedEnum.ExchangeSpeed4800,
                ExchangeSpeed.ExchangeSpeed9600 =>
                    ExchangeSpeedEnum.ExchangeSpeed9600,
                ExchangeSpeed.ExchangeSpeed19200 =>
                    ExchangeSpeedEnum.ExchangeSpeed19200,
                ExchangeSpeed.ExchangeSpeed38400 =>
                    ExchangeSpeedEnum.ExchangeSpeed38400,
                ExchangeSpeed.ExchangeSpeed57600 =>
                    ExchangeSpeedEnum.ExchangeSpeed57600,
                ExchangeSpeed.ExchangeSpeed115200 =>
                    ExchangeSpeedEnum.ExchangeSpeed115200,
                ExchangeSpeed.ExchangeSpeed500000 =>
                    ExchangeSpeedEnum.ExchangeSpeed500000,
                _ => throw new ArgumentOutOfRangeException(nameof(exchangeSpeed)),
            };
        }

        /// <summary>
        /// Despite its name, this returns the driver's ExchangeSpeed and undoes ToExchangeSpeedList
        /// member for member.
        /// </summary>
        public static ExchangeSpeed ToExchangeSpeedEnum(this ExchangeSpeedEnum exchangeSpeedList)
        {
            return exchangeSpeedList switch
            {
                ExchangeSpeedEnum.ExchangeSpeed2400 =>
                    ExchangeSpeed.ExchangeSpeed2400,
                ExchangeSpeedEnum.ExchangeSpeed4800 =>
                    ExchangeSpeed.ExchangeSpeed4800,
                ExchangeSpeedEnum.ExchangeSpeed9600 =>
                    ExchangeSpeed.ExchangeSpeed9600,
                ExchangeSpeedEnum.ExchangeSpeed19200 =>
                    ExchangeSpeed.ExchangeSpeed19200,
                ExchangeSpeedEnum.ExchangeSpeed38400 =>
                    ExchangeSpeed.ExchangeSpeed38400,
                ExchangeSpeedEnum.ExchangeSpeed57600 =>
                    ExchangeSpeed.ExchangeSpeed57600,
                ExchangeSpeedEnum.ExchangeSpeed115200 =>
                    ExchangeSpeed.ExchangeSpeed115200,
                ExchangeSpeedEnum.ExchangeSpeed500000 =>
                    ExchangeSpeed.ExchangeSpeed500000,
                _ => throw new ArgumentOutOfRangeException(nameof(exchangeSpeedList)),
            };
        }
    }
}
