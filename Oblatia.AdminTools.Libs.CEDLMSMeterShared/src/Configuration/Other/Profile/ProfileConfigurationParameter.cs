/*
 * Lets the user pick a set of ProfileConfiguration members from a list box, and the device version
 * symbol decides which members are offered. The selection is stored as an array of list items
 * whose values are member names. It travels to and from the device as a JSON array of those names.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using CommonUtils = Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.Profile;

/// <summary>
/// Настройки профиля записи
/// </summary>
[AtLibraryKey("AT_PROFILE_CONFIGURATION")]
[AtCaptionLocalizationKey("ST_PROFILE_CONFIGURATION")]
[AtMeta<string>("HES_STATE_KEY", "ST_PROFILE_CONFIGURATION")]
public class ProfileConfigurationParameter : CommonReadWriteParameter
{
    private const string LocalPrefix = "PROFILE_CONFIGURATION_";

    private ICEStringLocalizer _localizer;

    public ProfileConfigurationParameter(ICEStringLocalizer localizer, DeviceVersion version) : base()
    {
        _localizer = localizer;

        var values = Enum.GetValues(typeof(ProfileConfiguration)).Cast<ProfileConfiguration>();

        var vals = new List<ParameterItem>();

        // The CE401 test comes first, so a CE401 symbol uses this filter even if it also matches a
        // MetersPhase3 entry. The filter keeps members numbered below 140 whose name either starts
        // with "I" or contains none of L1, L2 and L3.
        if (version.Symbol.Contains("CE401"))
        {
            foreach (var value in values.Where(w => (int)w < 140))
            {
                if (value.ToString().StartsWith("I", StringComparison.Ordinal) ||
                    (!value.ToString().Contains("L1") && !value.ToString().Contains("L2") &&
                     !value.ToString().Contains("L3")))
                {
                    // Each item's value is the member name, which is what GetValue serializes and
                    // SetValue receives back.
                    vals.Add(new ParameterItem(string.Empty, value.ToString(), GetLocalCaption(value)));
                }
            }
        }
        else if (CommonUtils.Constants.MetersPhase3.Any(w => version.Symbol.Contains(w)))
        {
            // Other MetersPhase3 devices get every member numbered below 140, with no filtering by
            // name.
            foreach (var value in values.Where(w => (int)w < 140))
            {
                vals.Add(new ParameterItem(string.Empty, value.ToString(), GetLocalCaption(value)));
            }
        }
        else
        {
            // Remaining devices get members of any number, except those whose names contain L0, L2
            // or L3.
            foreach (var value in values)
            {
                if (value.ToString().Contains("L0") || value.ToString().Contains("L2") ||
                    value.ToString().Contains("L3"))
                {
                    continue;
                }

                vals.Add(new ParameterItem(string.Empty, value.ToString(), GetLocalCaption(value)));
            }
        }

        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        State = ParameterState.ReadOnly;

        Values = new System.Collections.ObjectModel.ObservableCollection<ParameterValue>()
        {
            new ParameterValue(null)
            {
                Editable = true,
                Editor = Editor.CreateCommonListBoxObjectValue(vals.ToArray()),
                Value = null
            }
        };
    }

    internal string GetLocalCaption(ProfileConfiguration val)
    {
        // Captions come from the shared i18n helper, using this parameter's localizer.
        return CommonUtils.i18n.GetLocalCaption(val, _localizer);
    }

    /// <inheritdoc />
    public override string? GetValue()
    {
        // Only an object array counts as a selection, and any other stored value, including null,
        // yields null. Elements that are not ParameterItem are dropped, so a selection of two
        // items serializes as a two-element JSON array of their names.
        if (Values[0].Value is object[] obj)
        {
            var vals = obj.OfType<ParameterItem>().Select(s => s.Value);
            return vals == null ? null : System.Text.Json.JsonSerializer.Serialize(vals);
        }

        return null;
    }

    /// <inheritdoc />
    public override void SetValue(string? val, bool setState = true)
    {
        ParameterExecutionState newState;
        if (val != null)
        {
            // Malformed JSON throws, while the literal null deserializes to null and marks the
            // call Failed.
            var vals = JsonSerializer.Deserialize<string[]>(val);
            if (vals != null)
            {
                // The names are handed, together with the list editor, to the shared helper, whose
                // result becomes the new selection.
                Values[0].Value = CommonMethods.GetListBoxParameterItemByValue(this.Values[0].Editor, vals);
                newState = ParameterExecutionState.Successful;
            }
            else
            {
                newState = ParameterExecutionState.Failed;
            }
        }
        else
        {
            newState = ParameterExecutionState.Failed;
        }

        if (setState)
        {
            ExecState = newState;
        }
    }
}
