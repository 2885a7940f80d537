/*
 * Converts limiter attributes between Gurux objects and exchange values by attribute index. A
 * relay choice for a threshold action is carried as a script-table logical name plus a script
 * selector. Reading maps a GXDLMSActionItem back to a RelayTypeForAction with ReturnRelay, and
 * writing builds the item with GetGXDLMSActionItem. Both use the same name constants and
 * selectors, so a written pair reads back as the same relays. Each write returns a new
 * GXDLMSLimiter with only the attribute for that index set.
 */
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using System;
using System.Linq;
using System.Text.Json;


namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters
{
    internal class LimiterConverter : IDlmsStateConverterReaderWriter
    {
        /// <summary>
        /// These are the script-table logical names, one per relay plus one for all relays.
        /// ReturnRelay matches them as substrings and GetGXDLMSActionItem writes them.
        /// </summary>
        private const string SCRIPT_TABEL_REL_LOAD = "0.0.10.0.106.255";
        private const string SCRIPT_TABEL_REL_1 = "0.1.10.0.106.255";
        private const string SCRIPT_TABEL_REL_2 = "0.2.10.0.106.255";
        private const string SCRIPT_TABEL_REL_3 = "0.3.10.0.106.255";
        private const string SCRIPT_TABEL_REL_4 = "0.4.10.0.106.255";
        private const string SCRIPT_TABEL_REL_ALL = "0.9.10.0.106.255";

        /// <summary>
        /// Selector 1 marks an over-threshold action and 2 an under-threshold action. Selector 0 is
        /// written when no relay is chosen.
        /// </summary>
        private const UInt16 SCRIPT_SELECTOR_OVER = 1;
        private const UInt16 SCRIPT_SELECTOR_UNDER = 2;
        private const UInt16 SCRIPT_SELECTOR_NONE = 0;


        string IDlmsStateConverterReader.Parse(object input, int index, DataType dataType)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            switch (index)
            {
                case 2:
                    if (input is GXDLMSRegister gXDLMSRegister)
                    {
                        return gXDLMSRegister.LogicalName;
                    }

                    return string.Empty;
                case 4:
                    // Thresholds are passed through float, so text that is not a number gives an
                    // empty string. Both the parse and the output use the current culture's number
                    // format.
                    if (float.TryParse(input?.ToString(), out float thresholdAsFloat))
                    {
                        return thresholdAsFloat.ToString();
                    }
                    return string.Empty;
                case 6:
                    return input.ToString();
                case 7:
                    return input.ToString();
                case 11:
                    // Expects an object array of two GXDLMSActionItem values, over-threshold first
                    // and under-threshold second. Any other input type throws
                    // InvalidCastException, and an array of another length gives an empty string.
                    object[] actionThresholdInformation = (object[])input;
                    if (actionThresholdInformation.Length == 2)
                    {
                        GXDLMSActionItem actionOverThreshold = (GXDLMSActionItem)actionThresholdInformation[0];
                        // An action counts only when its selector matches its position. An over
                        // action with selector 0 reads as None even if its logical name names a
                        // relay, which is how the selector-0 items written for None read back as
                        // None.
                        RelayTypeForAction overAction = actionOverThreshold.ScriptSelector == SCRIPT_SELECTOR_OVER
                            ? ReturnRelay(actionOverThreshold)
                            : RelayTypeForAction.None;

                        GXDLMSActionItem actionUnderThreshold = (GXDLMSActionItem)actionThresholdInformation[1];
                        RelayTypeForAction underAction = actionUnderThreshold.ScriptSelector == SCRIPT_SELECTOR_UNDER
                            ? ReturnRelay(actionUnderThreshold)
                            : RelayTypeForAction.None;

                        // The pair is serialized as a Tuple, so the JSON carries Item1 for the
                        // over relay and Item2 for the under relay.
                        return JsonSerializer.Serialize(new Tuple<RelayTypeForAction, RelayTypeForAction>(overAction, underAction));
                    }
                    return string.Empty;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps relay names in text form to RelayTypeForAction. The match is exact and
        /// case-sensitive, and any other text throws ArgumentException.
        /// </summary>
        internal static RelayTypeForAction GetRelayType(string relayType)
        {
            return relayType switch
            {
                "LOADRELAY1" => RelayTypeForAction.Load,
                "SIGNALRELAY1" => RelayTypeForAction.Relay1,
                "SIGNALRELAY2" => RelayTypeForAction.Relay2,
                "SIGNALRELAY3" => RelayTypeForAction.Relay3,
                "SIGNALRELAY4" => RelayTypeForAction.Relay4,
                _ => throw new ArgumentException("Unsupported relay type: " + relayType)
            };
        }

        private static RelayTypeForAction ReturnRelay(GXDLMSActionItem action)
        {
            // The checks run in this order and the first constant found as a substring of the
            // logical name wins. A name that matches none returns None.
            if (action.LogicalName.Contains(SCRIPT_TABEL_REL_LOAD))
                return RelayTypeForAction.Load;

            if (action.LogicalName.Contains(SCRIPT_TABEL_REL_1))
                return RelayTypeForAction.Relay1;

            if (action.LogicalName.Contains(SCRIPT_TABEL_REL_2))
                return RelayTypeForAction.Relay2;

            if (action.LogicalName.Contains(SCRIPT_TABEL_REL_3))
                return RelayTypeForAction.Relay3;

            if (action.LogicalName.Contains(SCRIPT_TABEL_REL_4))
                return RelayTypeForAction.Relay4;

            if (action.LogicalName.Contains(SCRIPT_TABEL_REL_ALL))
                return RelayTypeForAction.AllRelays;

            return RelayTypeForAction.None;
        }

        object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime rintime)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));

            var limiter = new GXDLMSLimiter();

            switch (index)
            {
                // Index 2 expects a boxed (byte, ObjectType, string) value tuple, and any other
                // input type throws InvalidCastException. Only the third item, the logical name,
                // is used to build the monitored register.
                case 2:
                    (byte, ObjectType, string) objectDescriptor = ((byte, ObjectType, string))input;
                    var registerObject = new GXDLMSRegister
                    {
                        LogicalName = objectDescriptor.Item3
                    };
                    limiter.MonitoredValue = registerObject;
                    // This branch runs only for index 2, so the monitored attribute index is
                    // always set to 2.
                    limiter.MonitoredAttributeIndex = index;
                    break;
                case 4:
                    if (input != null && float.TryParse(input.ToString(), out float threshold))
                    {
                        // The threshold is set only when the text parses and the caller reports
                        // Float32. Otherwise the limiter comes back with its threshold left at the
                        // default.
                        if (dataType == DataType.Float32)
                        {
                            limiter.ThresholdNormal = threshold;
                        }
                    }
                    break;
                case 6:
                    // Unboxing needs a boxed uint exactly. A boxed int or long holding the same
                    // number throws InvalidCastException.
                    limiter.MinOverThresholdDuration = (uint)input;
                    break;
                case 7:
                    limiter.MinUnderThresholdDuration = (uint)input;
                    break;
                // Expects the same Tuple shape the reader produces, over relay first and under
                // relay second; any other input type throws InvalidCastException.
                case 11:
                    (RelayTypeForAction overRelay, RelayTypeForAction underRelay) = 
                        ((Tuple<RelayTypeForAction, RelayTypeForAction>)input);
                    limiter.ActionOverThreshold = GetGXDLMSActionItem(overRelay, SCRIPT_SELECTOR_OVER);
                    limiter.ActionUnderThreshold = GetGXDLMSActionItem(underRelay, SCRIPT_SELECTOR_UNDER);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(index));
            }

            return limiter;
        }

        private GXDLMSActionItem GetGXDLMSActionItem(RelayTypeForAction relayType, ushort defaultSelector)
        {
            // None and AllRelays share SCRIPT_TABEL_REL_ALL and differ only in selector. For
            // example, (Relay2, 1) gives SCRIPT_TABEL_REL_2 with selector 1, while (None, 2) gives
            // SCRIPT_TABEL_REL_ALL with selector 0.
            string scriptTableRelayOrder = relayType switch
            {
                RelayTypeForAction.None => SCRIPT_TABEL_REL_ALL,
                RelayTypeForAction.AllRelays => SCRIPT_TABEL_REL_ALL,
                RelayTypeForAction.Load => SCRIPT_TABEL_REL_LOAD,
                RelayTypeForAction.Relay1 => SCRIPT_TABEL_REL_1,
                RelayTypeForAction.Relay2 => SCRIPT_TABEL_REL_2,
                RelayTypeForAction.Relay3 => SCRIPT_TABEL_REL_3,
                RelayTypeForAction.Relay4 => SCRIPT_TABEL_REL_4,
                _ => throw new UnsupportedDataException("Invalid relay type: " + relayType)
            };

            ushort scriptSelector = relayType == RelayTypeForAction.None 
                ? SCRIPT_SELECTOR_NONE 
                : defaultSelector;

            return new GXDLMSActionItem
            {
                LogicalName = scriptTableRelayOrder,
                ScriptSelector = scriptSelector
            };
        }
    }
}
