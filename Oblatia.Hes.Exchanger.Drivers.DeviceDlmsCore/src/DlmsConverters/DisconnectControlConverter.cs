/*
 * Converts the values of a disconnect-control object, chosen by attribute index, between the Gurux
 * device form and the text or enum form used by the exchange layer. The public Parse turns device
 * values into strings. The explicit writer Parse turns strings back into the values sent to the
 * device. Indices 2, 3 and 4 are handled; any other index, or text that does not parse, gives
 * null.
 */
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects.Enums;
using System;
using System.Linq;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters
{
    internal class DisconnectControlConverter : IDlmsStateConverterReaderWriter
    {
        public string Parse(object input, int index, DataType dataType=DataType.None)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            if (index == 2)
            {
                if (input != null && bool.TryParse(input.ToString(), out bool outputOutState))
                {
                    return outputOutState.ToString();
                }
            }
            else if (index == 3)
            {
                // ControlState and SwitchControlState are matched by member name. The parsed
                // ControlState's name is parsed again as SwitchControlState, so a name missing
                // from either enum gives null.
                if (input != null && Enum.TryParse(input.ToString(), out ControlState controlState) &&
                    Enum.TryParse(controlState.ToString(), out SwitchControlState cs))
                {
                    return cs.ToString();
                }
            }
            else if (index == 4)
            {
               var value = input?.ToString();
                if (value != null)
                {
                    // Text without "Mode" gets the prefix so it can match DioControlMode member
                    // names, e.g. "3" becomes "Mode3" and is matched by name, not by numeric
                    // value. Text that already contains "Mode", or equals the ModeA name ignoring
                    // case, is left as it is.
                    value = !value.Contains("Mode") && string.Compare(value, DioControlMode.ModeA.ToString(), true) != 0 
                        ? "Mode"+value 
                        : value;
                    if (Enum.TryParse(value, out DioControlMode lc))
                    {
                        return lc.ToString()
;                    }
                }
            }
            return null;
        }

        object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime rintime)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            if (index == 2)
            {
                if (input != null && bool.TryParse(input.ToString(), out bool outputOutState))
                {
                    return outputOutState;
                }
            }
            else if (index == 3)
            {
                // This mirrors the reader's mapping: the SwitchControlState name is parsed again
                // as Gurux ControlState, and the enum value itself is returned.
                if (input != null && Enum.TryParse(input.ToString(), out SwitchControlState switchControlState) &&
                    Enum.TryParse(switchControlState.ToString(), out ControlState cs))
                {
                    return cs;
                }
            }
            else if (index == 4)
            {
                var value = input?.ToString();
                if (value != null)
                {
                    // A Gurux ControlMode name goes to the device as its integer value. Text that
                    // is not a ControlMode name but contains "Mode" is returned with "Mode"
                    // removed, so "ModeX" becomes the string "X", not a number.
                    if (Enum.TryParse(value.ToString(), out ControlMode lc))
                    {
                        return (int)lc;
                    }
                    else if (value.Contains("Mode"))
                    {
                        value = value.Replace("Mode", "");
                       return value;
                    }
                }
            }
            return null;
        }

    }
}
