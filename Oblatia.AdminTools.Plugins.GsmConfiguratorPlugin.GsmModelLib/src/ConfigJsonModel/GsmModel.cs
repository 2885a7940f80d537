/*
 * Holds one protocol's configuration: parameter groups (nested at most one level through
 * ChildsGroup), commands, request groups and a firmware version range. Values are read and written
 * by finding a parameter by its byte Header or string CtrlHeader, then the value inside it by
 * ShowIndex. The GetCommandText overloads pick the first command with a matching header byte and
 * delegate to GsmCommand.GetSmsText, returning null when none matches. CheckOnVers parses
 * FrimwareVersionFrom and FrimwareVersionBefore on every call and hands them with the checked
 * version to ModuleVers.CheckOnEntry.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Utils;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    public class GsmModel
    {
        public string ProtocolName { get; set; }

        public List<GsmParamGroup> GroupParameters { get; set; } = [];

        public List<GsmCommand> Commands { get; set; } = [];

        public List<GroupGsmRequest> GroupRequests { get; set; } = [];

        public List<int> Platforms { get; set; } = [];

        public string ModulName = null;

        public string ModulNameShow = null;

        public string FakeNumb = null;

        public int Version = 0;

        /// <summary>
        /// Searches only each top-level group's GroupParam, never ChildsGroup. If a group has the
        /// header but no value with showIndex, the search moves on to later groups; returns true
        /// after the first write, false if nothing was written.
        /// </summary>
        public bool SetValue(byte ParamHeader, int showIndex, object value)
        {
            foreach (GsmParamGroup group in GroupParameters)
            {
                GsmParameter param = group.GroupParam.FirstOrDefault(x => x.Header == ParamHeader);
                if (param != null)
                {
                    IGsmValue val = param.GsmValues.FirstOrDefault(x => x.ShowIndex == showIndex);
                    if (val != null)
                    {
                        val.Value = value;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike SetValue, a group with children is searched only through its child groups, not
        /// its own GroupParam. Misses at either step continue the search; the first matching value
        /// is overwritten and true returned.
        /// </summary>
        public bool SetValueCtrl(string ParamHeader, int showIndex, object value)
        {
            foreach (GsmParamGroup group in this.GroupParameters)
            {
                // A null ChildsGroup marks a flat group; any non-null list, even an empty one,
                // sends the search into children.
                if (group.ChildsGroup == null)
                {
                    GsmParameter param = group.GroupParam.FirstOrDefault(x => x.CtrlHeader == ParamHeader);
                    if (param == null) continue;
                    IGsmValue val = param.GsmValues.FirstOrDefault(x => x.ShowIndex == showIndex);
                    if (val == null) continue;
                    val.Value = value;
                    return true;
                }
                else
                {
                    foreach (GsmParamGroup subGroup in group.ChildsGroup)
                    {
                        GsmParameter param = subGroup.GroupParam.FirstOrDefault(x => x.CtrlHeader == ParamHeader);
                        if (param != null)
                        {
                            IGsmValue val = param.GsmValues.FirstOrDefault(x => x.ShowIndex == showIndex);
                            if (val != null)
                            {
                                val.Value = value;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Top-level groups only. The search stops at the first group holding the header even when
        /// it has no value with showIndex, so a later group with the same header is never read and
        /// null is returned.
        /// </summary>
        public object GetValue(byte ParamHeader, int showIndex)
        {
            object value = null;
            foreach (GsmParamGroup group in GroupParameters)
            {
                GsmParameter param = group.GroupParam.FirstOrDefault(x => x.Header == ParamHeader);
                if (param != null)
                {
                    IGsmValue val = param.GsmValues.FirstOrDefault(x => x.ShowIndex == showIndex);
                    if (val != null)
                    {
                        value = val.Value;
                    }
                    // Ends the loop whether or not a value was found.
                    break;
                }
            }
            return value;
        }

        /// <summary>
        /// Returns null when nothing matches. Note the search ends at the first group, or child
        /// group, in which a parameter with this header is found.
        /// </summary>
        public object GetValueCtrl(string ParamHeader, int showIndex)
        {
            object value = null;
            foreach (GsmParamGroup group in GroupParameters)
            {
                if (group.ChildsGroup == null)
                {
                    GsmParameter param = group.GroupParam.FirstOrDefault(x => x.CtrlHeader == ParamHeader);
                    if (param == null) continue;
                    IGsmValue val = param.GsmValues.FirstOrDefault(x => x.ShowIndex == showIndex);
                    if (val == null) break;
                    value = val.Value;

                }
                else
                {
                    foreach (GsmParamGroup subGroup in group.ChildsGroup)
                    {
                        GsmParameter param = subGroup.GroupParam.FirstOrDefault(x => x.CtrlHeader == ParamHeader);
                        if (param != null)
                        {
                            IGsmValue val = param.GsmValues.FirstOrDefault(x => x.ShowIndex == showIndex);
                            if (val == null) return null;
                            value = val.Value;

                            return value;
                        }
                    }
                    // A parent group whose children lack the header passes the search on to the
                    // next top-level group.
                    continue;
                }
                // Reached only from a flat group whose parameter was found, so that value is
                // returned without checking later groups.
                break;
            }
            return value;
        }

        /// <summary>
        /// Flattens all parameters in group order. A group with children contributes only its
        /// children's parameters, not its own GroupParam. The collection is new on each call, but
        /// it holds the model's own parameter objects, so editing them changes the model.
        /// </summary>
        public ObservableCollection<GsmParameter> GetParametrs()
        {
            ObservableCollection<GsmParameter> param = [];
            foreach (GsmParamGroup group in this.GroupParameters)
            {
                if (group.ChildsGroup == null)
                {
                    foreach (GsmParameter prm in group.GroupParam)
                    {
                        param.Add(prm);
                    }
                    continue;
                }
                foreach (GsmParamGroup childGroup in group.ChildsGroup)
                {
                    foreach (GsmParameter prm in childGroup.GroupParam)
                    {
                        param.Add(prm);
                    }
                }
            }
            return param;
        }

        /// <summary>
        /// Returns null when no command carries the enum's byte value.
        /// </summary>
        public string GetCommandText(string password, ConfigJsonModel.Commands command)
        {
            // The enum value is compared as a byte, so it must equal the header stored in
            // Commands.
            GsmCommand cmd = this.Commands.FirstOrDefault(x => x.CommandHeader == (byte)command);
            if (cmd != null)
            {
                return cmd.GetSmsText(password);
            }
            return null;
        }

        /// <summary>
        /// ArgumentException from GetSmsText passes through when parameter is not four hex digits.
        /// </summary>
        public string GetCommandText(string password, ConfigJsonModel.Commands command, string parameter)
        {
            GsmCommand cmd = this.Commands.FirstOrDefault(x => x.CommandHeader == (byte)command);
            if (cmd != null)
            {
                return cmd.GetSmsText(password, parameter);
            }
            return null;
        }

        public string GetCommandText(string password, ConfigJsonModel.Commands command, ushort parameter)
        {
            GsmCommand cmd = this.Commands.FirstOrDefault(x => x.CommandHeader == (byte)command);
            if (cmd != null)
            {
                return cmd.GetSmsText(password, parameter);
            }
            return null;
        }

        public string GetCommandText(string password, byte command, string parameter)
        {
            GsmCommand cmd = this.Commands.FirstOrDefault(x => x.CommandHeader == command);
            if (cmd != null)
            {
                return cmd.GetSmsText(password, parameter);
            }
            return null;
        }

        public string GetCommandText(string password, byte command, ushort parameter)
        {
            GsmCommand cmd = this.Commands.FirstOrDefault(x => x.CommandHeader == command);
            if (cmd != null)
            {
                return cmd.GetSmsText(password, parameter);
            }
            return null;
        }

        /// <summary>
        /// Same lookup as the enum overloads but with a raw header byte, for commands without an
        /// enum member.
        /// </summary>
        public string GetCommandText(string password, byte command)
        {
            GsmCommand cmd = this.Commands.FirstOrDefault(x => x.CommandHeader == command);
            if (cmd != null)
            {
                return cmd.GetSmsText(password);
            }
            return null;
        }

        #region Обработка вресий

        /// <summary>
        /// Bounds of the firmware range this model applies to, as version strings; both are parsed
        /// on every CheckOnVers call.
        /// </summary>
        public string FrimwareVersionFrom = "0.0";
        public string FrimwareVersionBefore = "0.0";


        /// <summary>
        /// All overloads build the checked version differently but compare it against the same two
        /// bounds through ModuleVers.CheckOnEntry.
        /// </summary>
        public bool CheckOnVers(string vers)
        {
            var checkVers = ModuleVers.CreateVers(vers);
            var modelFrom = ModuleVers.CreateVers(FrimwareVersionFrom);
            var modelBefore = ModuleVers.CreateVers(FrimwareVersionBefore);
            return ModuleVers.CheckOnEntry(checkVers, modelFrom, modelBefore);
        }

        public bool CheckOnVers(string major, string minor)
        {
            var checkVers = ModuleVers.CreateVers(major, minor);
            var modelFrom = ModuleVers.CreateVers(FrimwareVersionFrom);
            var modelBefore = ModuleVers.CreateVers(FrimwareVersionBefore);
            return ModuleVers.CheckOnEntry(checkVers, modelFrom, modelBefore);
        }

        public bool CheckOnVers(int major, int minor)
        {
            var checkVers = ModuleVers.CreateVers(major, minor);
            var modelFrom = ModuleVers.CreateVers(FrimwareVersionFrom);
            var modelBefore = ModuleVers.CreateVers(FrimwareVersionBefore);
            return ModuleVers.CheckOnEntry(checkVers, modelFrom, modelBefore);
        }

        /// <summary>
        /// Uses the given version as is; only the two bounds are parsed.
        /// </summary>
        public bool CheckOnVers(ModuleVers vers)
        {
            var checkVers = vers;
            var modelFrom = ModuleVers.CreateVers(FrimwareVersionFrom);
            var modelBefore = ModuleVers.CreateVers(FrimwareVersionBefore);
            return ModuleVers.CheckOnEntry(checkVers, modelFrom, modelBefore);
        }

        #endregion
    }
}
