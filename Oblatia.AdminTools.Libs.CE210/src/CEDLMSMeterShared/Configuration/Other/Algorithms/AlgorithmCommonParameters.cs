/*
 * Builds a read-only combo-box parameter whose entries are localized resource strings. SetValue
 * stores the device reading as an integer index. Any value whose string form or resource lookup
 * comes back null is left out of the list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.Algorithms;

public class AlgorithmCommonParameters : CommonReadParameter
{
    private ICEStringLocalizer _localizer;

    public AlgorithmCommonParameters(ICEStringLocalizer localizer, object[] values)
    {
        var convertValues = new List<object>();

        // Skipped items make the list shorter, so an entry's position in valuesMap can differ from
        // its position in values. For example, if the middle item of [a, b, c] has no resource,
        // entry 1 becomes c's text.
        foreach (var item in values)
        {
            var item_key = item.ToString();
            if (item_key == null)
                continue;
            // ResourceManager.GetString returns null when no resource exists for the key, and that
            // case is skipped below.
            var item_value = Resources.ResourceManager.GetString(item_key, localizer.CurrentCulture);
            if (item_value == null)
                continue;
            
            convertValues.Add(item_value);
        }

        var valuesMap = convertValues.ToArray();

        Visible = true;
        ParType = ParTypes.Common;
        State = ParStates.Enabled;

        Values = new ObservableCollection<ParValue>
        {
            new(null)
            {
                // Editable is false, so the combo box only shows the value read from the device.
                Editable = false,
                EditorObj = Editor.CreateCommonComboBox(valuesMap),
                Value = null
            }
        };

        _localizer = localizer;
    }

    public override void SetValue(string val, bool setState = true)
    {
        ParExecStates state;
        // A null reading marks failure and leaves the previous Values[0].Value unchanged.
        if (val != null)
        {
            // Convert.ToInt32 parses the decimal text, so "2" becomes 2. Text that is not numeric
            // throws instead of producing the Fail state.
            int index = Convert.ToInt32(val);
            Values[0].Value = index;
            state = ParExecStates.OK;
        }
        else
            state = ParExecStates.Fail;
        
        // When setState is false, the value is still stored but ExecState keeps its previous
        // value.
        if (setState) 
            ExecState = state;
    }
}
