/*
 * Builds a settings page for one GSM device node and binds each field to that node's state. The
 * page holds one group of six parameters: module type, two module version pickers, device
 * password, MEK password and COM port. Each value's ValueUpdated delegate writes the edited value
 * back into the DeviceNodeStorage. A module type change also shows the matching version picker and
 * resets that picker to a version that fits the node's firmware models. Save and Load store the
 * values as a flat index-to-string JSON map, plus the node GUID, under a per-node key; Load
 * replays every update delegate so the node ends up in the same state as after manual edits.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Utils;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Pages
{
    /// <summary>
    /// A single-group page whose values live in ParameterValue objects that push their changes into
    /// Node. The parameter order set in the constructor is relied on by the version lookup,
    /// GetValuesPair and Load.
    /// </summary>
    public class GsmConnectPage : Page
    {
        #region var

        Main _MainClass;
        const string nx02NameShow = "GSM 2G + NB-IoT (NB02, NC02, BNB02, BNC02)";
        const string gx04NameShow = "GSM 2G + 3G + 4G (GS04, GC04, GB04)";
        const string nx01NameShow = "NB-IoT (NB01, NC01, BNB01, BNC01)";
        const string gx01NameShow = "GSM 2G (GS01, GC01, GB01, GRP01)";
        const string gsmCtrlNameShow = "ceGSMCtrl";
        /// <summary>
        /// The module combo stores the selected index, and the type delegate casts that index
        /// straight to ModuleType. This list's order must therefore match the enum's numeric
        /// values, for example index 2 (the GS01 entry) has to be ModuleType.Gx01.
        /// </summary>
        readonly List<string> _ModuleNames = new List<string>() { nx01NameShow , nx02NameShow, gx01NameShow, gx04NameShow, gsmCtrlNameShow };
        ParameterValue _typeParameterVal;
        /// <summary>
        /// Version pickers show the keys ("V1", "V2"), and the update delegates map the chosen
        /// index back through Values.ToArray(). So for Gs01Vers, index 1 means ModuleVers "7.0".
        /// </summary>
        Dictionary<string, ModuleVers> Gs01Vers { get; } = new Dictionary<string, GsmModelLib.Utils.ModuleVers>() { { "V1", new ModuleVers("0.0") }, { "V2", new ModuleVers("7.0") } };
        Dictionary<string, ModuleVers> Gs04Vers { get; } = new Dictionary<string, GsmModelLib.Utils.ModuleVers>() { { "V1", new ModuleVers("0.0") }, { "V2", new ModuleVers("2.20") } };
        ParameterValue _versGs01ParameterVal;
        ParameterValue _versGs04ParameterVal;
        /// <summary>
        /// These delegates are kept in fields so that SetValueAndInvokeModuleTypeDelegate can run
        /// them directly, not only through a UI edit.
        /// </summary>
        ParameterValueUpdatedDelegate TypeDelegeteUpdeted;
        ParameterValueUpdatedDelegate VersGs01DelegeteUpdeted;
        ParameterValueUpdatedDelegate VersGs04DelegeteUpdeted;
        public DeviceNodeStorage Node { get; private set; }
        string _StorageKey = string.Empty;
        const string _guid = "6f8d48b8-093f-489a-8d39-b582894112cf";
        /// <summary>
        /// 65535 is the dictionary key for the node GUID in saved data; parameter values use the
        /// running indices 0 to 5, so the two never collide.
        /// </summary>
        const int _guidIndex = ushort.MaxValue;
        #endregion
        /// <summary>Shows the page with all groups expanded (until Page itself carries this flag).</summary>
        public bool ExpandAll { get; set; }
        #region .ctor
        /// <summary>
        /// The update delegates capture Node and Groups. Groups is only assigned near the end of
        /// the constructor, so none of them may run before then.
        /// </summary>
        public GsmConnectPage(IShell shell, ILogger logger, Main mainClass, DeviceNodeStorage node)
        {
            Editable = true;
            ExpandAll = true;
            _MainClass = mainClass;
            Node = node;
            // Combines the page's string form, the node's own storage key and a fixed constant, so
            // each node gets a separate saved entry.
            _StorageKey = $"{this.ToString()}_{node.StorageKey}_{_guid}";
            // The combo index is seeded from the node's current module type, using the same
            // index-equals-enum mapping as the delegate below.
            _typeParameterVal = new ParameterValue(null)
            {
                Value = (int)Node.CurrentModuleType,
                Editor = Editor.CreateCommonComboBox(_ModuleNames.ToArray())
            };
            _versGs01ParameterVal = new ParameterValue(null)
            {
                Value = 0,
                Editor = Editor.CreateCommonComboBox(Gs01Vers.Keys.ToArray()),
                Symbol = "gs01"
            };
            _versGs04ParameterVal = new ParameterValue(null)
            {
                Value = 0,
                Editor = Editor.CreateCommonComboBox(Gs04Vers.Keys.ToArray()),
                Symbol = "gs04"
            };
            // Runs on a module type change. It toggles the version pickers, then writes the new
            // type into the node.
            TypeDelegeteUpdeted = new ParameterValueUpdatedDelegate((RefreshView, Value) =>
                            {
                                ModuleType moduleType = (ModuleType)Value.Value;
                                switch (moduleType)
                                {
                                    case ModuleType.Nx01:
                                    case ModuleType.Nx02:
                                    case ModuleType.GsmCtrl:
                                        // NB-IoT and ceGSMCtrl modules have no version choice, so
                                        // every "ModuleVersion" parameter is hidden.
                                        Groups[0].Parameters.Where(x => x.Caption == Main.GetString("ModuleVersion", ResourceSource.Plagin)).ToList().ForEach(x => { x.Visible = false; });
                                        break;
                                    case ModuleType.Gx04:

                                        // Selects the first table version that falls in the same
                                        // firmware-model range as the node's current Gx04 version
                                        // (see FindVers). If none matches, the picker keeps its
                                        // previous index.
                                        for (int i = 0; i < Gs04Vers.Count; i++)
                                        {
                                            if (FindVers(Gs04Vers.Values.ToArray()[i], ModuleType.Gx04))
                                            {
                                                // Index [1] is the second "ModuleVersion" parameter,
                                                // which is the GS04 picker because of the order the
                                                // constructor builds them in.
                                                Groups[0].Parameters.Where(x => x.Caption == Main.GetString("ModuleVersion", ResourceSource.Plagin)).ToArray()[1].Values[0].Value = i;
                                                break;
                                            }
                                        }
                                        // Pickers are located by the Symbol of their value ("gs04"
                                        // / "gs01"), so only the one matching the new type is left
                                        // visible.
                                        Groups[0].Parameters.Where(x => x.Caption == Main.GetString("ModuleVersion", ResourceSource.Plagin)).FirstOrDefault(x => x.Values.Any(a => a.Symbol == _versGs04ParameterVal.Symbol)).Visible = true;
                                        Groups[0].Parameters.Where(x => x.Caption == Main.GetString("ModuleVersion", ResourceSource.Plagin)).FirstOrDefault(x => x.Values.Any(a => a.Symbol == _versGs01ParameterVal.Symbol)).Visible = false;
                                        break;
                                    case ModuleType.Gx01:
                                        for (int i = 0; i < Gs01Vers.Count; i++)
                                        {
                                            if (FindVers(Gs01Vers.Values.ToArray()[i], ModuleType.Gx01))
                                            {
                                                // Index [0] is the first "ModuleVersion" parameter,
                                                // the GS01 picker.
                                                Groups[0].Parameters.Where(x => x.Caption == Main.GetString("ModuleVersion", ResourceSource.Plagin)).ToArray()[0].Values[0].Value = i;
                                                break;
                                            }
                                        }
                                        Groups[0].Parameters.Where(x => x.Caption == Main.GetString("ModuleVersion", ResourceSource.Plagin)).FirstOrDefault(x => x.Values.Any(a => a.Symbol == _versGs04ParameterVal.Symbol)).Visible = false;
                                        Groups[0].Parameters.Where(x => x.Caption == Main.GetString("ModuleVersion", ResourceSource.Plagin)).FirstOrDefault(x => x.Values.Any(a => a.Symbol == _versGs01ParameterVal.Symbol)).Visible = true;
                                        break;
                                }
                                // Config tree nodes are removed once while Node still reports the
                                // old type, and again after the new type is stored.
                                Main.RemoveAllConfigTreeNode(Node);
                                Node.CurrentModuleType = (ModuleType)Value.Value;
                                Main.RemoveAllConfigTreeNode(Node);
                            });
            _typeParameterVal.ValueUpdated = TypeDelegeteUpdeted;
            VersGs01DelegeteUpdeted = new ParameterValueUpdatedDelegate((RefreshView, Value) =>
            {
                // Maps the picked index to the version in the table and stores it as the node's
                // Gx01 version; for example, index 0 gives "0.0".
                Node.ModuleTypeAndVers[ModuleType.Gx01] = Gs01Vers.Values.ToArray()[Convert.ToInt32(Value.Value)];
                Main.RemoveAllConfigTreeNode(Node);
            });
            _versGs01ParameterVal.ValueUpdated = VersGs01DelegeteUpdeted;
            VersGs04DelegeteUpdeted = new ParameterValueUpdatedDelegate((RefreshView, Value) =>
            {
                Node.ModuleTypeAndVers[ModuleType.Gx04] = Gs04Vers.Values.ToArray()[Convert.ToInt32(Value.Value)];
                Main.RemoveAllConfigTreeNode(Node);
            });
            _versGs04ParameterVal.ValueUpdated = VersGs04DelegeteUpdeted;
            ParameterValue mekPasswordVal = new ParameterValue(null)
            {
                Value = Node.MekPassword,
                Editor = Editor.CreateCommonTextEditor(1, 9)
            };
            // The text editor's string is written to the node unchanged.
            mekPasswordVal.ValueUpdated = new ParameterValueUpdatedDelegate((RefreshView, Value) =>
            {
                Node.MekPassword = Value.Value.ToString();
            });
            // The port combo index is stored as-is: 0 is the localized "Auto" entry and 1 to 4 are
            // Com1 to Com4.
            ParameterValue portVal = new ParameterValue(null)
            {
                Value = Node.DeviceComPort,
                Editor = Editor.CreateCommonComboBox(Main.GetString("Auto", ResourceSource.Plagin), "Com1", "Com2", "Com3", "Com4")
            };
            portVal.ValueUpdated = new ParameterValueUpdatedDelegate((RefreshView, Value) =>
            {
                Node.DeviceComPort = Convert.ToInt32(Value.Value);
            });

            ParameterValue devicePasswordVal = new ParameterValue(null)
            {
                Value = Node.DevicePassword,
                Editor = Editor.CreateCommonTextEditor(1, 8)
            };
            devicePasswordVal.ValueUpdated = new ParameterValueUpdatedDelegate((RefreshView, Value) =>
            {
                Node.DevicePassword = Value.Value.ToString();
            });
            // Only the picker for the current module type starts visible; every other type shows
            // neither picker.
            ModuleType currentType = node.CurrentModuleType;
            bool gs01Visible = false;
            bool gs04Visible = false;
            switch (currentType)
            {
                case ModuleType.Gx01:
                    gs01Visible = true;
                    break;
                case ModuleType.Gx04:
                    gs04Visible = true;
                    break;
            }
            // Parameter order here defines the save indices: 0 module, 1 GS01 version, 2 GS04
            // version, 3 device password, 4 MEK password, 5 port.
            Groups = new ObservableCollection<Group> {
                new Group()
                {
                    Caption = Main.GetString("ConnectionSetting", ResourceSource.Plagin), //Подключение
                    ShowTitle = false,
                    ShowTable = false,
                    CheckBoxShow = false,
                    Parameters = new ObservableCollection<Parameter> {
                        new Parameter()
                        {
                         Caption = Main.GetString("Module", ResourceSource.Plagin), //Модуль
                         Editable = true,
                         Visible = true,
                        ParameterAccessLevel = ParameterAccessLevel.Edit,
                         Values = new ObservableCollection<ParameterValue> { _typeParameterVal}
                        },
                        new Parameter()
                        {
                         Caption = Main.GetString("ModuleVersion", ResourceSource.Plagin), //Версия модуля
                         Editable = true,
                         Visible = gs01Visible,
                         ParameterAccessLevel = ParameterAccessLevel.Edit,
                         Values = new ObservableCollection<ParameterValue> { _versGs01ParameterVal}
                        },
                        new Parameter()
                        {
                         Caption = Main.GetString("ModuleVersion", ResourceSource.Plagin), //Версия модуля
                         Editable = true,
                         Visible = gs04Visible,
                         ParameterAccessLevel = ParameterAccessLevel.Edit,
                         Values = new ObservableCollection<ParameterValue> { _versGs04ParameterVal}
                        },
                        new Parameter()
                        {
                         Caption = Main.GetString("DevicePassword", ResourceSource.Plagin), //Пароль устройства
                         Editable = true,
                         Visible = true,
                         ParameterAccessLevel = ParameterAccessLevel.Edit,
                         Values = new ObservableCollection<ParameterValue> { devicePasswordVal}
                        },
                        new Parameter()
                        {
                         Caption = Main.GetString("PasswordMek", ResourceSource.Plagin), //Пароль на счетчик в МЭК таблице
                         Editable = true,
                         Visible = true,
                         ParameterAccessLevel = ParameterAccessLevel.Edit,
                         Values = new ObservableCollection<ParameterValue> {mekPasswordVal}
                        },
                        new Parameter()
                        {
                         Caption = Main.GetString("ModulePort", ResourceSource.Plagin), //Порт модуля
                         Editable = true,
                         Visible = true,
                         ParameterAccessLevel = ParameterAccessLevel.Edit,
                         Values = new ObservableCollection<ParameterValue> {
                                            portVal
                            }
                        }
                    }
                }
                };
            Shell = shell;
            Logger = logger;
        }
        #endregion
        #region prop and method

        /// <summary>
        /// Returns true if some GSM model of this module type has a firmware range (From/Before,
        /// tested by CheckOnEntry) that contains both the candidate version and the version stored
        /// for that type on the node. The candidate must lie in the same model range as the node's
        /// current version. Node.ModuleTypeAndVers is indexed by type, so an entry for that type is
        /// read.
        /// </summary>
        bool FindVers(ModuleVers vers, ModuleType type)
        {
            return Node.GsmModels
                      .Where(x => x.ModulName == DeviceNodeStorage.GetGsmModelName(type))
                      .Any(y => ModuleVers.CheckOnEntry(vers, new ModuleVers(y.FrimwareVersionFrom), new ModuleVers(y.FrimwareVersionBefore))
                      && ModuleVers.CheckOnEntry(Node.ModuleTypeAndVers[type], new ModuleVers(y.FrimwareVersionFrom), new ModuleVers(y.FrimwareVersionBefore)));
        }
        public IShell Shell { get; }
        public ILogger Logger { get; }
        /// <summary>
        /// No data exchange is done for this page; the task completes at once.
        /// </summary>
        public override async Task Exchange(PageExchangeContext context, CancellationToken token)
        {
            await Task.CompletedTask;
        }
        /// <summary>
        /// Takes a display name from the module list; for example, "GSM 2G + 3G + 4G (GS04, GC04,
        /// GB04)" becomes index 3. It then applies the type as if the user had picked it.
        /// </summary>
        public void SetValueAndInvokeModuleTypeDelegate(string value)
        {
            _typeParameterVal.Value = _ModuleNames.IndexOf(value);
            TypeDelegeteUpdeted.Invoke(new ParameterValueUpdatedArg(), _typeParameterVal);
            // After the type delegate has set the picker index, the matching version delegate is
            // run so that the node's stored version follows that index.
            switch (Node.CurrentModuleType)
            {
                case ModuleType.Gx01:
                    VersGs01DelegeteUpdeted.Invoke(new ParameterValueUpdatedArg(), _versGs01ParameterVal);
                    break;
                case ModuleType.Gx04:
                    VersGs04DelegeteUpdeted.Invoke(new ParameterValueUpdatedArg(), _versGs04ParameterVal);
                    break;
            }
        }

        #endregion
        #region work with KeyValueStore
        /// <summary>
        /// Stores the flat value map as JSON under the per-node key.
        /// </summary>
        public override void Save(IKeyValueStore keyValueStore)
        {
            keyValueStore.Save(_StorageKey, JsonConvert.SerializeObject(GetValuesPair()));
        }
        /// <summary>
        /// Numbers every value of every parameter in order. A null value is stored as a null
        /// string. With the six single-value parameters this yields keys 0 to 5 plus 65535.
        /// </summary>
        private Dictionary<int, string> GetValuesPair()
        {
            Dictionary<int, string> values = new Dictionary<int, string>();
            int i = 0;
            foreach (Parameter groupParameters in Groups[0].Parameters)
            {
                foreach (ParameterValue parameterValue in groupParameters.Values)
                {
                    values.Add(i, parameterValue.Value?.ToString());
                    ++i;
                }
            }
            // The node GUID is saved alongside so Load can tell whether the stored values belong
            // to a different model set.
            values.Add(_guidIndex, Node.GUID);
            return values;
        }
        /// <summary>
        /// Restores values saved by Save. If nothing is stored under the key, nothing changes.
        /// </summary>
        public override void Load(IKeyValueStore keyValueStore)
        {
            string str = keyValueStore.Load(_StorageKey);
            if (str != null)
            {
                Dictionary<int, string> KeyValuePair = JsonConvert.DeserializeObject<Dictionary<int, string>>(str);
                // The stored entry count, minus the GUID entry, must equal the parameter count.
                // Any other layout is ignored and the page is left as is. This count only lines up
                // because each parameter holds one value.
                if (KeyValuePair.Count - (KeyValuePair.ContainsKey(_guidIndex) ? 1 : 0) != Groups[0].Parameters.Count)
                    return;
                int i = 0;
                foreach (Parameter groupParameters in Groups[0].Parameters)
                {
                    foreach (ParameterValue parameterValue in groupParameters.Values)
                    {
                        // Index 0 is applied first, so the module type delegate runs before the
                        // stored versions at indices 1 and 2 overwrite the picker values.
                        parameterValue.Value = CastToNeedType(parameterValue.Value, KeyValuePair[i]);
                        // Replays the update delegate so the node is updated exactly as by a
                        // manual edit, including the config tree removals.
                        parameterValue.ValueUpdated?.Invoke(new ParameterValueUpdatedArg(), parameterValue);
                        ++i;
                    }
                }
                // str is reused as the out variable for the stored GUID.
                if (KeyValuePair.TryGetValue(_guidIndex, out str))
                {
                    if (str != Node.GUID)
                    {
                        Node.GUID = str;
                        Node.RefillGsmModels();
                        // When the stored GUID differs, the node takes it and refills its GSM
                        // models, then the whole load runs again against those models. Once
                        // Node.GUID equals the stored value this branch is not entered again.
                        Load(keyValueStore);
                    }
                }
            }
        }
        /// <summary>
        /// Converts a stored string to the type of the value it replaces. An int target goes
        /// through Convert.ToInt32, so a null string becomes 0. A string is kept as-is. A current
        /// value that is null or of another type yields null, so a field that starts out null is
        /// never restored.
        /// </summary>
        private object CastToNeedType(object toType, string val)
        {
            if (toType is int)
                return Convert.ToInt32(val);
            if (toType is string)
                return val;
            return null;
        }
        #endregion
    }
}
