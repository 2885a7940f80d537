/*
 * A parameter that offers a combo box for choosing a configuration action: applying changes,
 * applying the manufactory configuration, or deleting meters, each with localized text. Its Symbol
 * gets a new GUID suffix, so every instance has a distinct symbol.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Commands.ConfigurationPage
{
    [AtLibraryKey("AT_CONFIGURATE_COMMAND")]
    [AtCaptionLocalizationKey("SelectActionType")]
    public class ConfigurateMode : Parameter
    {
        public ConfigurateMode()
        {
            Symbol = $"ConfigurateMode_{Guid.NewGuid()}";
            State = ParameterState.Normal;
            ParameterAccessLevel = ParameterAccessLevel.Want;
            HasOwnButton = false;

            Values = new ObservableCollection<ParameterValue>()
            {
                new ParameterValue
                {
                    // Value starts as null, so no action is preselected, unlike
                    // CreateComboBoxPars, which defaults to index 0.
                    Editable = true,
                    Value = null,
                    Editor = Editor.CreateCommonComboBox(
                    [
                        Main.GetString("ApplyChanges"),
                        Main.GetString("ApplyManufactoryConfiguration"),
                        Main.GetString("DeleteMeters")
                    ])
                }
            };
        }
    }
}
