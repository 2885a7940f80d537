/*
 * Decodes a GSM module's 32-bit state word into labelled fields, using a description table
 * embedded as JSON. The constructor loads the table. Each public GetGsmModuleStates call parses
 * its inputs and picks the module family whose types list the platform's hex code. It then splits
 * the state into eight 4-bit fields and maps each one to text. The parser keeps the last call's
 * state, bit string and platform in fields read back through StateExt, PlatformNumberExt and
 * PlatformExt.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.GsmModules;

internal class GsmModuleStateParser
{
    private GsmModuleStatesRef? _gsmModuleStates;

    private uint? _state;

    private string _stateBits = string.Empty;

    private string _platformNumberExt = string.Empty;

    private string _platformExt = string.Empty;

    /// <summary>
    /// For example, state 0xA0000000 gives "2684354560 (10000 0000)", because each nibble is
    /// written in decimal without padding. The value is empty before the first successful call.
    /// </summary>
    public string StateExt => (_state.HasValue ? (_state.ToString() + " (" + _stateBits + ")") : string.Empty) ?? string.Empty;

    public string PlatformNumberExt => _platformNumberExt;

    public string PlatformExt => _platformExt;

    /// <summary>
    /// Throws when the resource is missing. System.Text.Json matches the lowercase property names
    /// case-sensitively by default and rejects JSON that omits a required member.
    /// </summary>
    public GsmModuleStateParser()
    {
        System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
        using System.IO.Stream stream = executingAssembly.GetManifestResourceStream("Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.GsmModules.GsmModuleStates.json");
        if (stream != null)
        {
            using System.IO.StreamReader streamReader = new System.IO.StreamReader(stream);
            string json = streamReader.ReadToEnd();
            _gsmModuleStates = System.Text.Json.JsonSerializer.Deserialize<GsmModuleStatesRef>(json);
        }
        else
        {
            throw new Exception("При загрузке информации о модуле gsm возникла ошибка");
        }

    }

    public Dictionary<string, string> GetGsmModuleStates(object moduleState, object platform)
    {
        // Both inputs are parsed from their ToString text, so numbers and numeric strings behave
        // alike. The platform is formatted as unpadded uppercase hex, so 300 becomes "12C", and
        // this text must match the JSON platforms entries exactly.
        if (uint.TryParse(moduleState.ToString(), out uint stateValue) && ushort.TryParse(platform.ToString(), out ushort platformNumber))
        {
            _state = stateValue;
            _stateBits = string.Empty;
            _platformNumberExt = platformNumber.ToString("X");
            return GetGsmModuleStates(stateValue, platformNumber);
        }

        throw new Exception($"Значение состояния gsm модуля {moduleState} неподдерживаемого типа");
    }

    private Dictionary<string, string> GetGsmModuleStates(uint moduleState, ushort platformNumber)
    {
        if (_gsmModuleStates == null)
        {
            throw new Exception("Отсутствует информация о состояниях gsm модуля");
        }

        string platform = platformNumber.ToString("X");
        GsmModule? gsmModule = _gsmModuleStates.modules.Where((GsmModule w) => w.moduleTypes.Any((ModuleTypes a) => a.platforms.Contains(platform))).FirstOrDefault();
        if (gsmModule == null)
        {
            throw new Exception("Не удалось найти описаний платформы " + platform + " gsm модуля");
        }

        ModuleTypes? moduleTypes = gsmModule.moduleTypes.FirstOrDefault((ModuleTypes w) => w.platforms.Contains(platform));
        _platformExt = moduleTypes?.name ?? string.Empty;
        Dictionary<string, string> fieldStates = new Dictionary<string, string>();
        int firstBit = 31;
        int bitCursor = firstBit;
        // Nibbles are read from the most significant end: group_1 field_1 to field_4 cover bits
        // 31-28, 27-24, 23-20 and 19-16, and group_2 covers the low 16 bits. A missing group or
        // field key throws KeyNotFoundException.
        for (int i = 1; i <= 2; i++)
        {
            if (i == 2)
            {
                _stateBits += " ";
            }

            for (int j = 1; j <= 4; j++)
            {
                uint fieldMask = 0u;
                fieldMask |= 1u << bitCursor;
                bitCursor--;
                fieldMask |= 1u << bitCursor;
                bitCursor--;
                fieldMask |= 1u << bitCursor;
                bitCursor--;
                fieldMask |= 1u << bitCursor;
                // Shifting by the mask's lowest bit yields a value from 0 to 15. The digit is
                // recorded before any lookup, so the bit string stays complete even for fields
                // that have no states.
                uint fieldValue = (moduleState & fieldMask) >> bitCursor;
                _stateBits += fieldValue.ToString();
                bitCursor--;
                Dictionary<string, GsmModuleGroup> groupFields = gsmModule.groups["group_" + i.ToString()];
                GsmModuleGroup gsmModuleGroup = groupFields["field_" + j.ToString()];
                if (gsmModuleGroup.states == null)
                {
                    continue;
                }

                // When two fields share a descr, the first one wins. A value with no entry in
                // states is reported as its raw number.
                if (!fieldStates.ContainsKey(gsmModuleGroup.descr))
                {
                    string value = (gsmModuleGroup.states.ContainsKey(fieldValue.ToString()) ? gsmModuleGroup.states[fieldValue.ToString()] : fieldValue.ToString());
                    fieldStates.Add(gsmModuleGroup.descr, value);
                }
            }
        }

        return fieldStates;
    }
}
