/*
 * Turns interface type event codes into localized port names: CanHandle accepts symbols starting
 * with INTERFACE_TYPE, and Format returns a mapper whose labels for codes 1 to 3 depend on whether
 * the value starts with INTERFACE_TYPE_CE401.
 */
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading.ValueFormatters;

public sealed class InterfaceTypeFormatter : IEventParameterValueFormatter
{
    private ICEStringLocalizer cu;
    public InterfaceTypeFormatter(ICEStringLocalizer localizer) => cu = localizer;

    public bool CanHandle(string symbol) => symbol.StartsWith("INTERFACE_TYPE");
    public Func<string, string> Format(string value)
    {
        var incomingStateValue = value[15..(value.Length - 1)];
        var forCE401 = value.StartsWith("INTERFACE_TYPE_CE401");

        // Codes outside 0 to 7 are returned unchanged, for example "9" maps to "9".
        return step => step switch
        {
            "0" => cu["PORT_NotDefined"],
            "1" => forCE401 ? cu["PORT_P1_USB"] : cu["PORT_OPTO"],
            "2" => forCE401 ? cu["PORT_P2_GSM"] : cu["PORT_COM1"],
            "3" => forCE401 ? cu["PORT_P3_Bluetooth"] : cu["PORT_COM2"],
            "4" => cu["PORT_COM3"],
            "5" => cu["PORT_ForOtherCommPorts"],
            "6" => cu["PORT_InternalReason"],
            "7" => cu["PORT_MeteringDeviceButtons"],
            _ => step,
        };
        
    }
}
