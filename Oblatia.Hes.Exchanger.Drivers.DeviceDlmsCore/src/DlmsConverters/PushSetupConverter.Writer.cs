using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using Gurux.DLMS.Objects.Enums;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters
{
    internal partial class PushSetupConverter
    {
        /// <summary>
        /// Turns what the push setup states write into the attribute values the protocol sets: the map
        /// objects of the push object list (2), the delivery method (3), the transmission window (4),
        /// randomisation (5), retries (6), repetition delay (7), the output port's setup object (8)
        /// and the client (9: a value the enum defines, else its position in the list, as the reader
        /// maps it). Anything else gives null, which rejects the write.
        /// </summary>
        object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime rintime)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            var text = input.ToString();
            switch (index)
            {
                case 2 when input is IEnumerable<MapObject> objects:
                    return objects.Select(o => new GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>(
                        new GXDLMSObject { ObjectType = o.DlmsObjectInfo.ObjectClass, LogicalName = o.DlmsObjectInfo.LogicalName },
                        new GXDLMSCaptureObject(o.DlmsObjectInfo.Index, 0))).ToList();
                case 3 when Enum.TryParse(text, true, out TransportServiceType service):
                    return (ServiceType)(int)service;
                case 4:
                    var window = JsonSerializer.Deserialize<MessageTransmissionDateTimeDTO>(text);
                    return window == null ? null
                        : new List<KeyValuePair<GXDateTime, GXDateTime>> { new(ParseGxDateTime(window.Start), ParseGxDateTime(window.End)) };
                case 5 when ushort.TryParse(text, out var interval):
                    return interval;
                case 6 when byte.TryParse(text, out var retries):
                    return retries;
                case 7:
                    if (ushort.TryParse(text, out var delay))
                        return delay;
                    var delays = JsonSerializer.Deserialize<InitiativeMessagesRepetitionDelayDTO>(text);
                    return delays == null ? null : new GXRepetitionDelay { Max = delays.Max, Min = delays.Min, Exponent = delays.Exponenta };
                case 8 when input is MapObject.DlmsObject port:
                    return new GXDLMSObject { ObjectType = port.ObjectClass, LogicalName = port.LogicalName };
                case 9 when Enum.TryParse(text, true, out ConnectionTypes client):
                    return (sbyte)(Enum.IsDefined(client) ? client : Enum.GetValues<ConnectionTypes>()[(int)client]);
            }
            return null;
        }
    }
}
