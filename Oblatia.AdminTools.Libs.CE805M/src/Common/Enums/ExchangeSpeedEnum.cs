/*
 * Selectable exchange speeds, numbered by position from zero, so ExchangeSpeed9600 has value two.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Common.Enums;

public enum ExchangeSpeedEnum
{
    ExchangeSpeed2400,
    ExchangeSpeed4800,
    ExchangeSpeed9600,
    ExchangeSpeed19200,
    ExchangeSpeed38400,
    ExchangeSpeed57600,
    ExchangeSpeed115200,
    ExchangeSpeed500000,
}
