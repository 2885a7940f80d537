/*
 * Holds the configuration state of one device library entry for the GSM configurator: the GsmModel
 * templates active for it, the last known firmware version per module type, and one parser object
 * per module family. RefillGsmModels walks the static Main.GsmModels catalogue and calls Load for
 * each entry. Load reads a JSON snapshot from the shell's key-value store, under a key built from
 * StorageKey, the model name and the firmware range, and copies the saved values onto a fresh
 * template read from the configuration directory. Save writes the snapshot back in a compact
 * symbol/value form. Lookups map a ModuleType to a fixed model name and pick a model or parser by
 * either the version in ModuleTypeAndVers or a given range, so that dictionary must be updated
 * before lookups reflect the connected device.
 */
using Avalonia.Controls;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Utils;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt;

/// <summary>
/// One instance per device library entry; StorageKey ties every snapshot it saves or loads to that
/// entry.
/// </summary>
public class DeviceNodeStorage
{
    public List<GsmModel> GsmModels { get; set; } = new List<GsmModel>();
    public List<(ModuleType,int Id)> CustomPagesIds { get; set; } = new List<(ModuleType, int)>();
    public ModuleType CurrentModuleType { get;   set; } = ModuleType.Nx02;
    /// <summary>
    /// Last known firmware version per module type, read by GetCurrentParser and
    /// GetGsmModel(ModuleType). Gx01 and Gx04 start at 999.999, above the 7.0 and 2.20 upper bounds
    /// GetCurrentParser passes, and the other types start at 0.0.
    /// </summary>
    public Dictionary<ModuleType, ModuleVers> ModuleTypeAndVers { get; } = new()
   {
       { ModuleType.Nx01, new ModuleVers("0.0") },
       { ModuleType.Nx02, new ModuleVers("0.0") },
       { ModuleType.Gx01, new ModuleVers("999.999") },
       { ModuleType.Gx04, new ModuleVers("999.999") },
       { ModuleType.GsmCtrl, new ModuleVers("0.0") }
   };
    public Parsers.Nx02Parser Nx02Parser { get; } = new Parsers.Nx02Parser();
    public Parsers.Nx01Parser Nx01Parser { get; } = new Parsers.Nx01Parser();
    public Parsers.Gx04Parser Gx04Parser { get; } = new Parsers.Gx04Parser();
    public Parsers.Gx01Parser Gx01Parser { get; } = new Parsers.Gx01Parser();
    /// <summary>
    /// A second object of the same Gx01Parser class, returned for Gx01 versions outside the 0.0–7.0
    /// band, so the two bands keep separate parser objects.
    /// </summary>
    public Parsers.Gx01Parser Gx01_07Parser { get; } = new Parsers.Gx01Parser();
    public Parsers.Gx042_20Parser Gx042_20Parser { get; } = new Parsers.Gx042_20Parser();
    public Parsers.GsmCtrlParser GsmCtrlParser { get; } = new GsmCtrlParser();
    public string MekPassword { get;  set; } = "777777";
    public string DevicePassword { get;  set; } = "12345678";
    public DeviceNodeStorage(string deviceLibraryId, string deviceLibVersion, string deviceLibCaption, string additionalGuid, Main main,IShell shell)
    {
        // Joined in the order id, caption, version, guid with no separator; every Save and Load
        // key starts with this prefix, so changing any part means earlier snapshots are no longer
        // found.
        StorageKey = deviceLibraryId+ deviceLibCaption+ deviceLibVersion + additionalGuid;
        GUID = additionalGuid;
        Shell = shell;
        _Main = main;
    }

    public int DeviceComPort { get; set; }
    public string GUID { get; set; }

    /// <summary>
    /// Compact snapshot written by Save: model identity (name, schema Version, both firmware range
    /// strings) plus parameter values keyed by symbol; LoadSavedJson matches it back to a template
    /// by the name and both range strings.
    /// </summary>
    private class SavedParam
    {
        public int Version { get; set; }
        public string ModulName { get; set; }
        public List<SimpleGsmParameter> SimpleGsmParameters { get; set; }

        public string FrimwareVersionBefore { get; set; }

        public string FrimwareVersionFrom { get; set; }
    }
    public string StorageKey { get;private set; }
    ObservableCollection<TreeNode> _MainTreeNodes = new ObservableCollection<TreeNode>();
    /// <summary>
    /// Rebuilds GsmModels from the catalogue, keeping an entry only when Load finds a snapshot for
    /// its name and range that is not older than the entry's Version and matches a template file.
    /// The tree nodes are rebuilt afterwards so they follow the new list.
    /// </summary>
    public void RefillGsmModels()
    {
        GsmModels.Clear();
        foreach (GsmModel item in Main.GsmModels)
        {
            ModuleVers[] versRange = ModuleVers.CreateVersRange(item.FrimwareVersionFrom, item.FrimwareVersionBefore);
            // When Load returns true it has already appended the restored template to GsmModels,
            // and the catalogue entry is then appended as well.
            if (Load(Main.GetTypeFromName(item.ModulName), item.Version, Shell.GetKeyValueStore(_Main), versRange))
            {
                GsmModels.Add(item);
            }
        }
        // Cleared before FillMainTreeNode so nodes built from the previous list do not remain.
        _MainTreeNodes.Clear();
        _Main.FillMainTreeNode(this);
        Main.RemoveAllConfigTreeNode(this);
    }
    public ObservableCollection<TreeNode> MainTreeNodes
    {
        get
        {
            return _MainTreeNodes;
        }
        set
        {
            _MainTreeNodes = value;
        }
    }
    IShell Shell { get; set; }
    /// <summary>
    /// Owner instance passed to the constructor; used for FillMainTreeNode and as the argument to
    /// Shell.GetKeyValueStore, while the catalogue and the configuration directory come from static
    /// members of Main.
    /// </summary>
    Main _Main { get; set; }

    /// <summary>
    /// Picks the parser from CurrentModuleType; for Gx04 and Gx01 it also checks the version stored
    /// in ModuleTypeAndVers. When CheckOnEntry accepts that version against 0.0–2.20 (Gx04) or
    /// 0.0–7.0 (Gx01), the older parser is returned, otherwise the later one. Types without a case
    /// yield null.
    /// </summary>
    public IParser GetCurrentParser()
    {
        switch (CurrentModuleType)
        {
            case ModuleType.Nx02:
                return Nx02Parser;
            case ModuleType.Gx04:
                if (ModuleVers.CheckOnEntry(ModuleTypeAndVers[ModuleType.Gx04], new ModuleVers(0,0), new ModuleVers(2, 20)))
                    return Gx04Parser;
                return Gx042_20Parser;
            case ModuleType.Nx01:
                return Nx01Parser;
            case ModuleType.Gx01:
                if (ModuleVers.CheckOnEntry(ModuleTypeAndVers[ModuleType.Gx01], new ModuleVers(0,0), new ModuleVers(7, 0)))
                    return Gx01Parser;
                return Gx01_07Parser;
            case ModuleType.GsmCtrl:
                return GsmCtrlParser;
            default: 
                return null;
        }
    }

    /// <summary>
    /// Same mapping, driven by a firmware range instead of the stored version. A null range, or one
    /// starting at 0.0, selects the older Gx parser; any other start selects the later one. For
    /// example, a Gx04 range starting at 2.20 returns Gx042_20Parser. Only versRange[0] is read, so
    /// a non-null array needs at least one element.
    /// </summary>
    public IParser? GetParser(ModuleType moduleType,ModuleVers[]? versRange = null)
    {
        switch (moduleType)
        {
            case ModuleType.Nx02:
                return Nx02Parser;
            case ModuleType.Gx04:
                if (versRange == null || (versRange[0].Minor==0&& versRange[0].Major==0))
                    return Gx04Parser;
                return Gx042_20Parser;
            case ModuleType.Nx01:
                return Nx01Parser;
            case ModuleType.Gx01:
                if (versRange == null || (versRange[0].Minor == 0 && versRange[0].Major == 0))
                    return Gx01Parser;
                return Gx01_07Parser;
            case ModuleType.GsmCtrl:
                return GsmCtrlParser;
            default: 
                return null;
        }
    }


    /// <summary>
    /// Finds the model whose name matches the type and whose firmware range CheckOnEntry accepts
    /// for the version in ModuleTypeAndVers. It returns null when no model fits. Types without a
    /// case, and exceptions during the lookup, fall back to the first model, which is null when
    /// GsmModels is empty.
    /// </summary>
    public GsmModel GetGsmModel(ModuleType type)
    { 
        try
        {
           switch (type)
            {
                case ModuleType.Nx02:
                return GetGsmModelByTypeWithVersion(type, "GSM 2G + NB-IoT");
                case ModuleType.Gx04:
                    return GetGsmModelByTypeWithVersion(type, "GSM 2G + 4G");
                case ModuleType.Nx01:
                    return GetGsmModelByTypeWithVersion(type, "NB-IoT");
                case ModuleType.Gx01:
                    return GetGsmModelByTypeWithVersion(type, "GSM 2G");
                case ModuleType.GsmCtrl:
                    return GetGsmModelByTypeWithVersion(type, "ceGSMCtrl");
                default:
                    return GsmModels.FirstOrDefault();
            }
        }
        catch (Exception e)
        {
            return GsmModels.FirstOrDefault();
        }

    }
    GsmModel GetGsmModelByTypeWithVersion(ModuleType type,string ModulName)
    {
        // Filters by name first, then takes the first model in list order whose range accepts the
        // stored version, so with overlapping ranges the earlier-added model wins.
        return GsmModels.Where(x => x.ModulName == ModulName).FirstOrDefault(x => ModuleVers.CheckOnEntry(ModuleTypeAndVers[type], new ModuleVers(x.FrimwareVersionFrom), new ModuleVers(x.FrimwareVersionBefore)));
    }
    /// <summary>
    /// Takes an explicit version and leaves the range test to GsmModel.CheckOnVers; it uses the
    /// same name mapping and fallbacks as the one-argument overload.
    /// </summary>
    public GsmModel GetGsmModel(ModuleType type, ModuleVers vers)
    { 
        try
        {
            switch (type)
            {
                case ModuleType.Nx02:
                    return GetGsmModelByType(vers, "GSM 2G + NB-IoT");
                case ModuleType.Gx04:
                    return GetGsmModelByType(vers, "GSM 2G + 4G");
                case ModuleType.Nx01:
                    return GetGsmModelByType(vers, "NB-IoT");
                case ModuleType.Gx01:
                    return GetGsmModelByType(vers, "GSM 2G");
                case ModuleType.GsmCtrl:
                    return GetGsmModelByType(vers, "ceGSMCtrl");
                default:
                    return GsmModels.FirstOrDefault();
            }
        }
        catch (Exception e)
        {
            return GsmModels.FirstOrDefault();
        }

    }
    GsmModel GetGsmModelByType(ModuleVers vers, string ModuleName)
    {
        return GsmModels
             .Where(x => x.ModulName == ModuleName)
            .FirstOrDefault(x => x.CheckOnVers(vers));
    }
    /// <summary>
    /// Fixed names that tie a ModuleType to GsmModel.ModulName. The lookups, Save and Load all
    /// compare against these strings, so they must equal the names in the configuration files.
    /// Returns null for other types, which concatenates as empty text into storage keys.
    /// </summary>
    public static string? GetGsmModelName(ModuleType type)
    {
        switch (type)
        {
            case ModuleType.Nx02:
                return "GSM 2G + NB-IoT";
            case ModuleType.Gx04:
                return "GSM 2G + 4G";
            case ModuleType.Nx01:
                return "NB-IoT";
            case ModuleType.Gx01:
                return "GSM 2G";
            case ModuleType.GsmCtrl:
                return "ceGSMCtrl";

            default:
                return null;
        }
    }
    /// <summary>
    /// Writes a snapshot only when GsmModels holds a model of this name whose range CheckOnEntry
    /// relates to versRange; otherwise nothing is stored. The key names versRange, while the
    /// content comes from GetGsmModel(type), that is, from the model matching the version in
    /// ModuleTypeAndVers.
    /// </summary>
    public void Save(ModuleType type, IKeyValueStore store, ModuleVers[] versRange)
    {
        // Same key layout as Load: StorageKey, model name, then _from_before from the two range
        // ends, so both array elements must exist.
        String key = StorageKey+ GetGsmModelName(type)+$"_{versRange[0]}_{versRange[1]}";

        if (GsmModels.Any(x => x.ModulName == GetGsmModelName(type) && ModuleVers.CheckOnEntry(ModuleVers.CreateVers(x.FrimwareVersionFrom), ModuleVers.CreateVers(x.FrimwareVersionBefore), versRange[0], versRange[1])))
        {
            GsmModel gsmModel = GetGsmModel(type);
            ObservableCollection<GsmParameter> gsmParameters = gsmModel.GetParametrs();

            List<SimpleGsmParameter> simpleGsmParameters = new List<SimpleGsmParameter>();
            foreach (GsmParameter item in gsmParameters)
            {
                // Each value keeps its position and symbol; only the symbol and the raw value are
                // kept, which is what LoadSavedJson matches on.
                SimpleGsmValue[] vals = new SimpleGsmValue[item.GsmValues.Count];
                for (int i = 0; i < item.GsmValues.Count; i++)
                {
                    vals[i] = new SimpleGsmValue()
                    {
                        Symbol = item.GsmValues[i].GsmValueSymbol,
                        Value = item.GsmValues[i].Value,
                    };
                }
                var simplePar = new SimpleGsmParameter()
                {
                    Symbol = item.Symbol,
                    Values = vals
                };
                simpleGsmParameters.Add(simplePar);
            }

            var str = new SavedParam()
            {
                Version = gsmModel.Version,
                ModulName=gsmModel.ModulName,
                SimpleGsmParameters = simpleGsmParameters,
                FrimwareVersionBefore=gsmModel.FrimwareVersionBefore,
                FrimwareVersionFrom=gsmModel.FrimwareVersionFrom
            };
            // Auto writes $type only where the runtime type differs from the declared one.
            // SavedParam has no "ModulNameShow" property, so text written here is read back
            // through LoadSavedJson.
            store.Save(key, JsonConvert.SerializeObject(str, new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.Auto
            }));
        }
    }
    private class SimpleGsmParameter
    {
        public string Symbol { get; set; }
        public SimpleGsmValue[] Values { get; set; }
    }
    private class SimpleGsmValue
    {
        public string Symbol { get; set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// Restores the snapshot for one model name and firmware range. If GsmModels has no matching
    /// model yet, the stored JSON is read, and the result is true only when it exists, parses, is
    /// not older than version and matches a template. If a matching model is already present,
    /// nothing is read and the result is always false.
    /// </summary>
    public bool Load(ModuleType type, int version, IKeyValueStore store, ModuleVers[] versRange)
    {
        String key = StorageKey+GetGsmModelName(type)+ $"_{versRange[0]}_{versRange[1]}";

        if (!GsmModels.Any(x => x.ModulName == GetGsmModelName(type) && ModuleVers.CheckOnEntry(ModuleVers.CreateVers(x.FrimwareVersionFrom), ModuleVers.CreateVers(x.FrimwareVersionBefore), versRange[0], versRange[1])))
        {
            var json = store.Load(key);
            if (json == null)
            {
                return false;
            }
            List<GsmModel> allGsmModles = new List<GsmModel>();
            // Templates are read again from the configuration directory on every call, so restored
            // values land on new objects rather than on catalogue entries.
            allGsmModles.AddRange(GetAllDefaultGsmModels());
            IEnumerable<GsmModel> allGsmModels = allGsmModles;

            // A plain substring test over the whole text: JSON containing "ModulNameShow" is
            // treated as a full serialized GsmModel, and anything else as the SavedParam form that
            // Save writes.
            if (json.Contains("ModulNameShow"))
            {
                return LoadSavedJsonModel(version, json, allGsmModels);
            }
            else
            {
                return LoadSavedJson(version, json, allGsmModels);
            }
        }
        else
        {
            // First cannot fail here because the Any above found a match. A present model with a
            // lower Version than requested is left in place.
            if (GsmModels.First(x => x.ModulName == GetGsmModelName(type) && ModuleVers.CheckOnEntry(ModuleVers.CreateVers(x.FrimwareVersionFrom), ModuleVers.CreateVers(x.FrimwareVersionBefore), versRange[0], versRange[1])).Version < version)
            {
                return false;
            }
            try
            {
                // Removes whatever GetGsmModel returns for a random version drawn from the range;
                // the result is false either way and exceptions are ignored.
                GsmModels.Remove(GetGsmModel(type, ModuleVers.CreateRandomVersFromDiap($"{versRange[0]}", $"{versRange[1]}")));
                return false;
            }
            catch (Exception e)
            {
            }
            return false;
        }
    }
    /// <summary>
    /// Applies a SavedParam snapshot. It rejects unparsable JSON and snapshots whose Version is
    /// below the requested one, finds the template with the same name and identical range strings,
    /// then copies values matched by parameter symbol and value symbol. Template entries missing
    /// from the snapshot keep their defaults, and snapshot entries unknown to the template are
    /// ignored.
    /// </summary>
    private bool LoadSavedJson(int version, string json, IEnumerable<GsmModel> allGsmModles)
    {
        SavedParam savedParams = null;
        try
        {
            savedParams = JsonConvert.DeserializeObject<SavedParam>(json, new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.Auto
            });
        }
        catch (Exception e)
        {
            return false;
        }
        if (savedParams == null || version > savedParams.Version)
        {
            return false;
        }
        GsmModel model = allGsmModles.FirstOrDefault(x => x.ModulName == savedParams.ModulName &&
         x.FrimwareVersionFrom == savedParams.FrimwareVersionFrom&&
         x.FrimwareVersionBefore==savedParams.FrimwareVersionBefore);

        if (model == null)
        {
            return false;
        }
        ObservableCollection<GsmParameter> gsmParameters = model.GetParametrs();
        // ToDictionary throws on a repeated parameter symbol in the snapshot, and nothing in this
        // method catches that exception.
        Dictionary<string, SimpleGsmParameter> parameters = savedParams.SimpleGsmParameters.ToDictionary(p => p.Symbol, p => p);
        foreach (GsmParameter gsmParam in gsmParameters)
        {
            if (parameters.TryGetValue(gsmParam.Symbol, out SimpleGsmParameter savedParam))
            {
                foreach (IGsmValue value in gsmParam.GsmValues)
                {
                    SimpleGsmValue gsmValue = savedParam.Values.FirstOrDefault(x => x.Symbol == value.GsmValueSymbol);
                    if (gsmValue != null)
                    {
                        // Object-typed primitives are saved without type names, so Json.NET reads
                        // whole numbers back as Int64 and decimals as Double. A value is copied
                        // only when that runtime type equals the template's current one; otherwise
                        // the default stays.
                        if (value.Value.GetType() == gsmValue.Value.GetType())
                        {
                            value.Value = gsmValue.Value;
                        }

                    }
                }
            }
        }
        // The populated template, not the deserialized snapshot, is what joins GsmModels.
        GsmModels.Add(model);
        return true;
    }
    /// <summary>
    /// Applies a snapshot stored as a whole GsmModel, with the same version and template checks as
    /// LoadSavedJson. Values are copied by position, and only for parameters whose symbol matches
    /// and whose value counts are equal. For example, a template parameter with three values and a
    /// saved one with two keeps all three defaults.
    /// </summary>
    private bool LoadSavedJsonModel(int version, string json, IEnumerable<GsmModel> allGsmModles)
    {
        GsmModel savedModel = null;
        try
        {
            savedModel = JsonConvert.DeserializeObject<GsmModel>(json, new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.Auto
            });
        }
        catch (Exception e)
        {
            return false;
        }
        if (savedModel == null || version > savedModel.Version)
        {
            return false;
        }
        ObservableCollection<GsmParameter> gsmParametersSaved = savedModel.GetParametrs();
        GsmModel newModel = allGsmModles.FirstOrDefault(x => x.ModulName == savedModel.ModulName &&
         x.FrimwareVersionFrom == savedModel.FrimwareVersionFrom &&
         x.FrimwareVersionBefore == savedModel.FrimwareVersionBefore);
        if (newModel == null)
        {
            return false;
        }
        foreach (GsmParameter gsmParam in newModel.GetParametrs())
        {
            GsmParameter gsmParamSA = gsmParametersSaved.FirstOrDefault(x => x.Symbol == gsmParam.Symbol);
            if (gsmParamSA != null && gsmParam.GsmValues.Count == gsmParamSA.GsmValues.Count)
            {
                for (int i = 0; i < gsmParam.GsmValues.Count; i++)
                {
                    IGsmValue gsmValueSaved = gsmParamSA.GsmValues[i];
                    IGsmValue gsmValueNew = gsmParam.GsmValues[i];
                    // Positional copying also requires equal runtime types, so a value whose type
                    // differs between the saved model and the template keeps its default.
                    if (gsmValueSaved.Value.GetType() == gsmValueNew.Value.GetType())
                    {
                        gsmValueNew.Value = gsmValueSaved.Value;
                    }
                }
            }
        }
        GsmModels.Add(newModel);
        return true;
    }
    /// <summary>
    /// Returns null for malformed JSON, and Deserialize also gives null for an empty file;
    /// file-system errors are not caught and reach the caller.
    /// </summary>
    private static GsmModel TryDeserializeFromFile(string filePath)
    {
        try
        {
            using (var sr = File.OpenText(filePath))
            {
                using (var jsonText = new JsonTextReader(sr))
                {
                    return JsonSerializer.Create(new JsonSerializerSettings()
                    {
                        TypeNameHandling = TypeNameHandling.Auto
                    }).Deserialize<GsmModel>(jsonText);
                }
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    /// <summary>
    /// Lazily deserializes every file in the configuration directory, with no extension filter, and
    /// drops those that yield null; each enumeration reads the files again.
    /// </summary>
    private static IEnumerable<GsmModel> GetAllDefaultGsmModels()
        => Directory.EnumerateFiles(Main.ConfigurationFilesDir)
            .Select(file => TryDeserializeFromFile(file))
            .Where(x => x != null)
            .Select(x => x);
}
