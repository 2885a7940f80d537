/*
 * Converts the arbitrator's event-state attributes between the device's DLMS encodings and the
 * platform's per-event dictionaries. The writer flattens index 3 flag maps into strings of 0/1
 * digits and index 4 weight maps into ushort arrays, with one entry per DioControlEventType in
 * enum order. The reader reverses these, turning positional strings and arrays back into
 * dictionaries keyed by event and position. It also decodes the action list (index 2), a second
 * flag table (index 5) and a byte timeout (index 6). Reader results other than the timeout are
 * returned as JSON text.
 */
using Oblatia.Cloud.Primitives.Exchange.Arbitrator;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters
{
    /// <summary>
    /// Конвертер для Режимов дополнительных интерфейсов устройства
    /// </summary>
    internal class ArbitratorConverter :
        IDlmsStateConverterReaderWriter
    {
        /// <summary>
        /// Writer entry: returns a string[] for index 3 and a ushort[][] for index 4. Any other
        /// index, or an input of the wrong dictionary shape, gives null.
        /// </summary>
        object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Core.Abstractions.Runtime rintime)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            switch (index)
            {
                case 3:
                    if (input is Dictionary<DioControlEventType, Dictionary<int, bool>> statesll)
                    {
                        if (statesll != null)
                        {
                            var statesArray = new List<string>();
                            // Every DioControlEventType value must be a key in the input, because
                            // the indexer below throws KeyNotFoundException for a missing event.
                            foreach (DioControlEventType eventType in Enum.GetValues<DioControlEventType>())
                            {
                                // Sorting by position makes the digit order follow the keys rather
                                // than insertion order: {2:true, 0:false, 1:true} becomes "011".
                                var orderedEntries =
                                    from entry in statesll[eventType]
                                    orderby entry.Key
                                    select entry;

                                var digits = new List<string>() { };
                                foreach (var pair in orderedEntries)
                                {
                                    digits.Add((pair.Value ? 1 : 0).ToString());
                                }
                                statesArray.Add(string.Join("", digits));
                            }

                            return statesArray.ToArray<string>();
                        }
                    }

                    break;
                case 4:
                    if (input is Dictionary<DioControlEventType, Dictionary<int, ArbitratorWeigh>> dioStatesll)
                    {
                        if (dioStatesll != null)
                        {
                            // Uses the same layout as index 3, but each event yields its numeric
                            // weights in key order instead of digits.
                            var weighesArray = new List<ushort[]>();
                            foreach (DioControlEventType eventType in Enum.GetValues<DioControlEventType>())
                            {
                                var orderedEntries =
                                    from entry in dioStatesll[eventType]
                                    orderby entry.Key
                                    select entry;

                                var weightValues = new List<ushort>() { };
                                foreach (var pair in orderedEntries)
                                {
                                    weightValues.Add(((ushort)pair.Value));
                                }
                                weighesArray.Add(weightValues.ToArray<ushort>());
                            }

                            return weighesArray.ToArray<ushort[]>();
                        }
                    }

                    break;
                default:
                    return null;
            }

            return null;
        }

        /// <summary>
        /// Reader entry: null input gives an empty string. Each index builds its value in result,
        /// which is serialized to JSON at the end.
        /// </summary>
        string IDlmsStateConverterReader.Parse(object input, int index, DataType dataType)
        {
            if (input == null)
                return string.Empty;

            // When the index or input type doesn't match, this placeholder stays in result, and
            // JsonSerializer writes it as "{}".
            object result = new object();
            switch (index)
            {
                case 2:
                    if (input is GXDLMSActionItem[] actionItems)
                    {
                        var actionTypes = new Dictionary<int, ActionType>();
                        // The action list is mapped only when it has exactly one item per
                        // ActionType name; otherwise the placeholder is serialized.
                        if (Enum.GetNames(typeof(ActionType)).Length == actionItems.Length)
                        {
                            for (int i = 0; i < actionItems.Length; i++)
                            {
                                // Position i becomes the key, and the item's script selector is
                                // cast directly to ActionType.
                                actionTypes.Add(i, (ActionType)actionItems[i].ScriptSelector);
                            }

                            result = actionTypes;
                        }
                    }

                    break;
                case 3:
                    if (input is string[] values)
                    {

                        var flagsByEvent = new Dictionary<DioControlEventType, Dictionary<int, bool>>();

                        for (int i = 0; i < values.Length; i++)
                        {
                            // The array is accepted only when it holds one string per
                            // DioControlEventType name; a count mismatch leaves an empty
                            // dictionary.
                            if (Enum.GetNames(typeof(DioControlEventType)).Length == values.Length && Enum.IsDefined(typeof(DioControlEventType), i))
                            {
                                var flagText = values[i];

                                var flags = new Dictionary<int, bool>();
                                // Non-digit characters are skipped, but j still advances, so keys
                                // keep their string positions: "1x0" gives {0:true, 2:false}.
                                for (int j = 0; j < flagText.Length; j++)
                                {
                                    if (byte.TryParse(flagText[j].ToString(), out byte digit))
                                    {
                                        // Only the digit 1 counts as set; 0 and any other digit
                                        // map to false.
                                        flags.Add(j, digit == 1);
                                    }
                                }

                                flagsByEvent.Add((DioControlEventType)i, flags);
                            }
                        }

                        result = flagsByEvent;
                    }

                    break;
                case 4:
                    if (input is ushort[][] weights)
                    {
                        var weightsByEvent = new Dictionary<DioControlEventType, Dictionary<int, ArbitratorWeigh>>();

                        // The outer position is cast to DioControlEventType without a range check,
                        // matching the writer's enum-ordered layout.
                        for (int i = 0; i < weights.Length; i++)
                        {
                            var innerWeights = weights[i];

                            var innerResult = new Dictionary<int, ArbitratorWeigh>();
                            for (int j = 0; j < innerWeights.Length; j++)
                            {
                                var weigh = innerWeights[j];

                                // Weights that are not defined ArbitratorWeigh values are dropped,
                                // and their positions remain as gaps in the keys.
                                if (Enum.IsDefined(typeof(ArbitratorWeigh), weigh))
                                {
                                    innerResult.Add(j, (ArbitratorWeigh)weigh);
                                }
                            }

                            weightsByEvent.Add((DioControlEventType)i, innerResult);
                        }

                        result = weightsByEvent;
                    }

                    break;
                case 5:
                    // Parsed like index 3 but without the event-count check, so every string gets
                    // an entry keyed by its position cast to the event type.
                    if (input is string[] flagTexts)
                    {
                        var flagsByEvent = new Dictionary<DioControlEventType, Dictionary<int, bool>>();

                        for (int i = 0; i < flagTexts.Length; i++)
                        {
                            var flagText = flagTexts[i];

                            var flags = new Dictionary<int, bool>();
                            for (int j = 0; j < flagText.Length; j++)
                            {
                                if (byte.TryParse(flagText[j].ToString(), out byte digit))
                                {
                                    flags.Add(j, Convert.ToInt32(digit) == 1);
                                }
                            }

                            flagsByEvent.Add((DioControlEventType)i, flags);
                        }

                        result = flagsByEvent;
                    }

                    break;
                case 6:
                    // The timeout must fit in a byte. "30" returns "30" as plain text rather than
                    // JSON, while "300" fails the parse and falls through to the serialized
                    // placeholder.
                    if (input != null &&
                        byte.TryParse(input.ToString(), out byte timeout))
                    {
                        return timeout.ToString();
                    }

                    break;
            }

            if (result != null)
                return JsonSerializer.Serialize(result);

            return string.Empty;
        }
    }
}
