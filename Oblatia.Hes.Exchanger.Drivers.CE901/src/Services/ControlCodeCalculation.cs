/*
 * Appends a block check character to a command. It is the XOR of every byte after the first SOH,
 * or after the first STX when there is no SOH, up to and including the first ETX.
 */
using System;
using System.Text;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE901;
using Oblatia.Hes.Exchanger.Drivers.CE901.Constants;

namespace Oblatia.Hes.Exchanger.Drivers.CE901.Services;

/// <summary>
///     Вспомогательный класс для обработки команд в соответствии с решением ГНМЦМ ВНИИМС №2102/7-ру-21.
/// </summary>
public class ControlCodeCalculation
{
    public static string AppendBcc(string command)
    {
        var bytes = Encoding.ASCII.GetBytes(command);

        var stxIndex = Array.IndexOf(bytes, DeviceConstants.SOH);

        if (stxIndex < 0)
        {
            stxIndex = Array.IndexOf(bytes, DeviceConstants.STX);
        }

        if (stxIndex < 0)
        {
            throw new ArgumentException(LocalizationHelper.Get("Error_BccExecution"));
        }

        stxIndex += 1;

        var etxIndex = Array.IndexOf(bytes, DeviceConstants.ETX);

        // For example, a start mark at index 0 and an ETX at index 5 give the XOR of bytes 1 to 5.
        // An ETX placed before the start mark throws.
        if (etxIndex < 0 || etxIndex < stxIndex)
        {
            throw new ArgumentException(LocalizationHelper.Get("Error_BccExecution"));
        }

        byte bcc = 0;
        for (var i = stxIndex; i <= etxIndex; i++)
        {
            bcc ^= bytes[i];
        }

        return command + (char)bcc;
    }
}
