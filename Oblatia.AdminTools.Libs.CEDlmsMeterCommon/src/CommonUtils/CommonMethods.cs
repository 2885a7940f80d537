/*
 * Static helpers for meter configuration code. They read a string metadata key from the runtime
 * type of a parameter or group, and find ParameterItem entries in an editor's valid values by
 * value or symbol. They also build "OBIS" tags for HES symbols. GetTagObis first reduces a device
 * version string to a SPODES version with GetSpodesForDevice. It then optionally replaces a braced
 * placeholder in the symbol, and asks Constants.HesObjectInfo.GetObjectObis for the code. The
 * array overload calls the single-symbol overload once per symbol and gathers the tags in a
 * HashSet.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Group = Oblatia.AdminTools.DataModel.Group;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils
{
    public static class CommonMethods
    {
        public static string GetParameterKey(Parameter parameter)
        {
            // Attributes come from the object's runtime type, not its declared type. The result is
            // null when no attribute has the key "HES_STATE_KEY". GetGroupKey repeats this lookup
            // for groups.
            AtMetaAttribute<string>[] pCustomAttributes = parameter.GetType().GetCustomAttributes<AtMetaAttribute<string>>().ToArray();
            AtMetaAttribute<string> pAttribute = pCustomAttributes.FirstOrDefault(x => x.Key == "HES_STATE_KEY");
            return pAttribute?.Value;
        }
        public static string GetGroupKey(Group group)
        {
            AtMetaAttribute<string>[] pCustomAttributes = group.GetType().GetCustomAttributes<AtMetaAttribute<string>>().ToArray();
            AtMetaAttribute<string> pAttribute = pCustomAttributes.FirstOrDefault(x => x.Key == "HES_STATE_KEY");
            return pAttribute?.Value;
        }
        public static object? GetComboBoxParameterItemByValue(Editor editor, string value)
        {
            if (editor == null)
            {
                return null;
            }

            // Entries that are not ParameterItem are skipped. Null is returned when ValidValues is
            // null or nothing matches.
            return editor.ValidValues?.FirstOrDefault(w => w is ParameterItem parameterItem && parameterItem.Value == value);
        }
        public static object? GetComboBoxParameterItemBySymbol(Editor editor, string symbol)
        {
            if (symbol == null)
            {
                return null;
            }
            if (editor == null)
            {
                return null;
            }
            return editor.ValidValues?.FirstOrDefault(w => w is ParameterItem parameterItem && parameterItem.Symbol == symbol);
        }
        public static object[]? GetListBoxParameterItemByValue(Editor editor, string[] value)
        {
            if (editor == null)
            {
                return null;
            }

            // Returns every matching item in ValidValues order, or an empty array when none match.
            return editor.ValidValues?.Where(w => w is ParameterItem parameterItem && value.Contains(parameterItem.Value)).ToArray();
        }
        private static string? GetSpodesForDevice(string deviceVersion)
        {
            if(deviceVersion == null) {return null;}
            // Example: "Meter (SPODES v3.2)" gives groups "3", ".2", "." and "2". Group 2 is
            // skipped, so the result is "3.2". For "(SPODES v3)" groups 3 and 4 fail, so "." and
            // "0" are appended, giving "3.0". A version that does not match yields null.
            if(Regex.IsMatch(deviceVersion, @".*\(SPODES v(\d+)((\.)(\d+))?\)"))
            {
                var match = Regex.Match(deviceVersion, @".*\(SPODES v(\d+)((\.)(\d+))?\)");
                List<string> retStr = new List<string>();
                if (match.Success)
                {
                    for (int i = 1; i < match.Groups.Count; i++)
                    {
                        if (i == 2) continue;
                        if(match.Groups[i].Success)
                        {
                            retStr.Add(match.Groups[i].Value);
                        }
                        else if(i == 3)
                        {
                            retStr.Add(".");
                        }
                        else if(i == 4)
                        {
                            retStr.Add("0");
                        }
                    }
                }
                return String.Join("", retStr);
            }
            return null;
        }
        public static Tag GetTagObis(string hesSymbol, string? version = null, string? hesSymbolPrefixType = null, string? hesSymbolPrefix = null)
        {
            // A null or non-matching version passes a null SPODES version to GetObjectObis.
            string? spodesForDevice = GetSpodesForDevice(version);
            string obis;
            // The placeholder is substituted only when both prefix arguments are given; otherwise
            // the symbol is used unchanged.
            if(hesSymbolPrefixType != null && hesSymbolPrefix != null)
            {
                obis = Constants.HesObjectInfo.GetObjectObis(GetHesSymbolByPrefix(hesSymbol, hesSymbolPrefixType, hesSymbolPrefix.ToUpper()), spodesForDevice);
            }
            else
            {
                obis = Constants.HesObjectInfo.GetObjectObis(hesSymbol, spodesForDevice);
            }
            return new Tag
            {
                Name = "OBIS",
                Value = obis
            };
        }
        public static Tag[]? GetTagObis(string[] hesSymbols, string? version = null, string? hesSymbolPrefixType = null, string? hesSymbolPrefix = null)
        {
            HashSet<Tag> tags = new HashSet<Tag>();
            foreach (string hesSymbol in hesSymbols)
            {
                Tag? tag = GetTagObis(hesSymbol, version, hesSymbolPrefixType, hesSymbolPrefix);
                tags.Add(tag);
            }
            return tags.ToArray();
        }
        public static string GetHesSymbolByPrefix(string val, string oldValue, string newValue)
        {
            // Example: val "ENERGY_{PHASE}", oldValue "PHASE", newValue "A" gives "ENERGY_A". Text
            // without the braced placeholder is returned unchanged.
            return val.Replace("{" + oldValue + "}", newValue);
        }
    }
}
