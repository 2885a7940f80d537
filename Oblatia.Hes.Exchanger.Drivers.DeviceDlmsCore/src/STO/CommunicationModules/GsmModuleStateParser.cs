/*
 * Decodes a 32-bit GSM communication-module state word into readable fields, using a JSON
 * reference that is embedded as a resource. GetModuleStates first records the raw state and the
 * hex platform number, then finds the first module whose types list that platform. It then reads
 * the word as eight 4-bit nibbles, from the top down, looking each one up by group and field. The
 * overridden properties return only what the latest call stored, so read them after calling it.
 */
using System.Collections.Generic;
using System.Linq;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.CommunicationModules;

internal class GsmModuleStateParser : ModuleParserCommon<GsmModuleStatesRef>
{
    /// <summary>
    /// Stays null until the first GetModuleStates call, so StateExt is empty before then.
    /// </summary>
    private uint? _state = null;

    public override string FileFullName =>
        "Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.CommunicationModules.GSM.GsmModuleStates.json";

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
        // Zero-pads the hex form to eight digits and splits it in half, e.g. 0x1A2B gives
        // "00001A2B" and then "0000.1A2B".
        _stateBits = moduleState.ToString("X").PadLeft(8, '0').Insert(4, ".");

        _platformNumberExt = platformNumber.ToString("X");
        if (ModuleRef is null)
            return null;
        // Platforms are matched as uppercase hex with no leading zeros, e.g. 300 matches "12C".
        var platform = platformNumber.ToString("X");
        var gsmModule = ModuleRef.modules
            .Where(w => w.moduleTypes.Any(a => a.platforms.Contains(platform))).FirstOrDefault();

        if (gsmModule is null)
            return null;

        var module = gsmModule.moduleTypes.FirstOrDefault(w => w.platforms.Contains(platform));

        _platformExt = module is null ? string.Empty : module.name;
        _platformDescr = module is null ? string.Empty : module.descr;

        var result = new Dictionary<string, string>();

        // index walks from bit 31 down and moves four bits per field, so group_1 covers bits
        // 31..16 and group_2 covers bits 15..0.
        int index = 31;
        for (int i = 1; i <= 2; i++)
        {
            for (int j = 1; j <= 4; j++)
            {
                uint groupMask = 0;
                groupMask |= (uint)1 << index--;
                groupMask |= (uint)1 << index--;
                groupMask |= (uint)1 << index--;
                groupMask |= (uint)1 << index;

                // The shift uses index before it is decremented, which puts the nibble in the low
                // bits; e.g. state 0x30000000 gives group_1/field_1 the value 3.
                uint groupValue = (moduleState & groupMask) >> index--;
                // The dictionary indexers throw if the reference lacks any group_1..2 or
                // field_1..4 entry.
                var moduleGroup = gsmModule.groups[$"group_{i}"][$"field_{j}"];
                // Fields with no states table are skipped, a repeated descr keeps its first value,
                // and values with no text fall back to their decimal number.
                if (!(moduleGroup.states is null) && !result.ContainsKey(moduleGroup.descr))
                    result.Add(moduleGroup.descr,
                        moduleGroup.states.ContainsKey($"{groupValue}") ?
                            moduleGroup.states[$"{groupValue}"] : $"{groupValue}");
            }
        }

        return result;        
    }
}
