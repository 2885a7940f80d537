/*
 * A two-value mode in which Broadcast is 0 and so the enum's default.
 */
namespace Oblatia.AdminTools.Libs.CE841.Pages.Commands.SendingCommands.Enums;

public enum ExchangeMode
{
    Broadcast,
    Address
}
