/*
 * Models an editable parameter made of a label and a check box, both held in the inherited Values
 * collection and reached through two cached fields. The constructor fills Values, and the copy
 * rebuilds it and repoints the fields.
 */
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.DataModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.CollectedEventsPage
{
    public class CollectedEventsParameters : Parameter
    {
        private ParameterValue _name;
        private ParameterValue _value;
        public CollectedEventsParameters()
        {
            // A new Guid per instance keeps each symbol distinct.
            Symbol = $"CollectedEventsParameter_{Guid.NewGuid()}";
            Editable = true;
            ParameterAccessLevel = ParameterAccessLevel.TaskRun | ParameterAccessLevel.Admin;

            _name = CreateParValueHelper.CreateDefaultLabel();
            _value = CreateParValueHelper.CreateCheckBoxPars();
            Values.Add(_name);
            Values.Add(_value);
        }

        public string? Name
        {
            get => _name.Value as string;
            set => _name.Value = value;
        }
        public bool Value
        {
            // Any non-bool value, such as null, reads as false.
            get => _value.Value is bool b ? b : false;
            set => _value.Value = value;
        }

        public override Parameter CreateCopy()
        {
            var copy = new CollectedEventsParameters();
            copy.Values = new ObservableCollection<ParameterValue>(Values.Select(x => x.CreateCopy()));
            // Indices 0 and 1 follow the constructor's add order; without this, the fields would
            // still point at the discarded defaults.
            copy._name = copy.Values[0];
            copy._value = copy.Values[1];
            ApplyDefaultParametersOnCopy(copy);
            return copy;
        }
    }
}
