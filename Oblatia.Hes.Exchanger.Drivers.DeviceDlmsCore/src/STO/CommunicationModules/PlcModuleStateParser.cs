/*
 * Decodes a 32-bit PLC communication-module state word, using the same resource loading and
 * platform lookup as the GSM parser. The decoding differs: each typesOfVal entry describes one
 * possible layout of the word as named bit ranges. Every layout is decoded into its own
 * dictionary. That dictionary is kept only when the layout's "TypeOfVal" field, read from the
 * word, equals the layout's index. The properties reflect the latest GetModuleStates call.
 */
using System.Collections.Generic;
using System.Linq;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.CommunicationModules;

internal class PlcModuleStateParser : ModuleParserCommon<PlcModuleStatesRef>
{
    private uint? _state = null;

    public override string FileFullName =>
        "Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.CommunicationModules.PLC.PlcModuleStates.json";

    public override string StateExt
    {
        get => _state is not null
            ? $"{_state} ({_stateBits})"
            : string.Empty;
    }

    public override string PlatformNumberExt
    {
        get => _platformNumberExt;
    }

    public override string PlatformExt
    {
        get => _platformExt;
    }

    public override string PlatformDescr
    {
        get => _platformDescr;
    }

    private string _stateBits = string.Empty;

    private string _platformNumberExt = string.Empty;

    private string _platformExt = string.Empty;

    private string _platformDescr = string.Empty;

    public override Dictionary<string, string>? GetModuleStates(uint moduleState, ushort platformNumber)
    {
        _state = moduleState;
        _stateBits = moduleState.ToString("X").PadLeft(8, '0').Insert(4, ".");

        _platformNumberExt = platformNumber.ToString("X");
        if (ModuleRef is null)
            return null;
        var platform = platformNumber.ToString("X");
        var plcModule = ModuleRef.modules
            .Where(w => w.moduleTypes.Any(a => a.platforms.Contains(platform))).FirstOrDefault();

        if (plcModule is null)
            return null;

        var module = plcModule.moduleTypes.FirstOrDefault(w => w.platforms.Contains(platform));

        _platformExt = module is null ? string.Empty : module.name;
        _platformDescr = module is null ? string.Empty : module.descr;

        var result = new Dictionary<string, string>();

        // Each layout is tried in turn; a word normally satisfies only the one whose index matches
        // its TypeOfVal bits.
        foreach (var typeOfVal in plcModule.typesOfVal)
        {
            bool isRightTypeOfVal = false;
            var localResult = new Dictionary<string, string>();
            // Fields are read from the highest startBit down, which also sets the order of entries
            // in the result.
            foreach (var typeVal in typeOfVal.typeVals.OrderByDescending(o => o.startBit))
            {
                var bitVal = GetBits(moduleState, typeVal.startBit, typeVal.endBit);
                // The layout index in the key keeps equal field names in different layouts apart;
                // a name repeated within one layout makes Add throw.
                var key = $"Type_{typeOfVal.index}_{typeVal.name}";
                switch (typeVal.possibleVals.type)
                {
                    case "enum":
                        var val = typeVal.possibleVals.vals.FirstOrDefault(w => w.val == bitVal);
                        if (typeVal.name == "TypeOfVal")
                        {
                            // This break leaves only the switch, so the remaining fields are still
                            // decoded, but the layout is dropped below.
                            if (bitVal != typeOfVal.index)
                                break;
                            isRightTypeOfVal = true;
                            localResult.Add(key, val?.descr ?? string.Empty);
                        }
                        else
                            localResult.Add(key, val?.descr ?? string.Empty);
                        break;

                    case "number":
                        // A listed value overrides the numeric format, e.g. a reserved code can be
                        // shown as text instead of a number.
                        var listedVal = typeVal.possibleVals.vals.FirstOrDefault(f => f.val == bitVal);

                        if (!(listedVal is null))
                            localResult.Add(key, listedVal.descr ?? string.Empty);
                        else
                            switch (typeVal.possibleVals.format)
                            {
                                case "dec":
                                    localResult.Add(key, $"{bitVal}");
                                    break;
                                case "hex":
                                    // Hex output is uppercase with no padding, e.g. 10 gives "A".
                                    localResult.Add(key, bitVal.ToString("X") ?? string.Empty);
                                    break;
                                // A null or unknown format falls back to decimal.
                                default:
                                    localResult.Add(key, $"{bitVal}");
                                    break;
                            }

                        break;
                }
            }

            // Only the layout that matched its own index adds its fields to the result.
            if (isRightTypeOfVal)
                foreach (var item in localResult)
                    result.Add(item.Key, item.Value);
        }

        return result;
    }

    /// <summary>
    /// Extracts the inclusive bit range from startBit up to endBit, e.g. val 0x1A2B with bits 4..7
    /// gives 0x1A2 masked by 0xF, which is 2.
    /// </summary>
    private ushort GetBits(uint val, byte startBit, byte endBit)
    {
        var value = val >> startBit;
        var mask = (1u << (endBit - startBit + 1)) - 1;
        // Ranges wider than 16 bits lose their upper bits in the cast to ushort.
        return (ushort)(value & mask);
    }
}
