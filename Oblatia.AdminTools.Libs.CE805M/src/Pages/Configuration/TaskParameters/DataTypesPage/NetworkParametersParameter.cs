/*
 * Defines a table row with two editable combo-box values: a time unit, either minutes or hours,
 * and a count taken from DataTypesPage.MinuteValues.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CEDevice;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.DataTypesPage
{
    [AtLibraryKey("AT_NETWORK_PARAMETERS")]
    [AtCaptionLocalizationKey("AT_DATA_TYPES_NETWORK_PARAMETERS_PARAMETER_CAPTION")]
    public class NetworkParametersParameter : Parameter
    {
        public NetworkParametersParameter()
        {
            // A fresh GUID per construction keeps every instance's Symbol distinct from other rows
            // of the same type.
            Symbol = $"NetworkParametersParameter_{Guid.NewGuid()}";
            Visible = true;
            State = ParameterState.Common;
            ParameterAccessLevel = ParameterAccessLevel.ReadAndWrite;
            Editable = true;

            Values = new ObservableCollection<ParameterValue>
            {
                new ParameterValue
                {
                    // The defaults are 0 for the unit and 10 for the count, and they show until
                    // the rows are read or edited.
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox(Main.GetString(("TimeUnits_Minutes")), Main.GetString(("TimeUnits_Hours"))),
                    Value = 0
                },
                new ParameterValue
                {
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox(DataTypesPage.MinuteValues),
                    Value = 10
                },
            };
        }
    }
}
