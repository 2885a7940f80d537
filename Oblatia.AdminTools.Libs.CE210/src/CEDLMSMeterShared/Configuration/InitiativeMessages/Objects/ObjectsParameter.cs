/*
 * Base for the push-object checkbox parameters: each starts visible, editable and out of range,
 * with one checkbox value at index 0 that ObjectsParametersGroup maps to one enum flag.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект к коммуникации в событиях
/// </summary>
public abstract class ObjectsParameter : Parameter
{
    public ObjectsParameter()
    {
        Visible = true;
        State = ParStates.NotInRange;
        ParType = ParTypes.CheckBox;
        Editable = true;
        RelationKey = "AT_PUSH_OBJECTS";
        // Null until it is read or ticked, and ObjectsParametersGroup.Write fails on a null value.
        Values = new ObservableCollection<ParValue>
            {
                new()
                {
                    Editable = true,
                    EditorObj = Editor.CreateCheckbox(),
                    Value = null
                }
            };
    }
}
