/*
 * Defines a table row with two editable combo-box values: a time unit, either minutes or hours,
 * and a count taken from DataTypesPage.HourValuesProfile.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CEDevice;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.DataTypesPage
{
    [AtLibraryKey("AT_TECHNICAL_LOAD_PROFILE")]
    [AtCaptionLocalizationKey("AT_DATA_TYPES_TECHNICAL_LOAD_PROFILE_PARAMETER_CAPTION")]
    public class TechicalLoadParameter : Parameter
    {
        public TechicalLoadParameter()
        {
            // Appending a new GUID gives each instance its own Symbol, even among several rows of
            // this type.
            Symbol = $"TechicalLoadParameter_{Guid.NewGuid()}";
            Visible = true;
            State = ParameterState.Common;
            ParameterAccessLevel = ParameterAccessLevel.ReadAndWrite;
            Editable = true;

            Values = new ObservableCollection<ParameterValue>
            {
                new ParameterValue
                {
                    // The defaults are 1 for the unit and 0 for the count, and they show until the
                    // rows are read or edited.
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox(Main.GetString(("TimeUnits_Minutes")), Main.GetString(("TimeUnits_Hours"))),
                    Value = 1
                },
                new ParameterValue
                {
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox(DataTypesPage.HourValuesProfile),
                    Value = 0
                }
            };
        }
    }
}
