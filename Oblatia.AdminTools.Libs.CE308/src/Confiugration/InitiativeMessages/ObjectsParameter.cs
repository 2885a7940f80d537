/*
 * Defines a parameter that pairs an object label with a checkbox. The constructor keeps the raw
 * obj, marks the parameter visible, editable, LimitParam and UNKNOWN, and then sets Values to two
 * entries.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.InitiativeMessages
{
    public abstract class ObjectsParameter : Parameter
    {
        public string Obj { get; }

        public ObjectsParameter(string obj)
        {
            Obj = obj;

            Visible = true;
            State = ParStates.UNKNOWN;
            ParType = ParTypes.LimitParam;
            Editable = true;

            ObservableCollection<ParValue> values = new()
            {
                new ParValue()
                {
                    // Entry 0 is a read-only label, and the ?? keeps a null obj away from
                    // Main.GetString. Entry 1 is the editable checkbox, which starts as null.
                    Value = Main.GetString(obj ?? ""),
                    EditorObj = Editor.CreateCommonTextEditor(),
                    Editable = false
                },

                new ParValue()
                {
                    Editable = true,
                    EditorObj = Editor.CreateCheckbox(),
                    Value = null
                }
            };

            Values = values;
        }
    }
}
