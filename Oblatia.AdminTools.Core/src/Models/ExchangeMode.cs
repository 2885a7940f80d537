/*
 * Selects whether an exchange targets one device or all selected devices.
 */
namespace Oblatia.AdminTools.Core.Models;

public enum ExchangeMode
{
    SingleDevice,
    AllSelectedDevices,
}
