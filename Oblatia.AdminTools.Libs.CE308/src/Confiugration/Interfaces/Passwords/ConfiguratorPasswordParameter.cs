/*
 * Defines the configurator password parameter as a visible, basic-state parameter of password
 * type. Its one editable value uses the common password editor and starts as an empty string.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords
{
    [AtLibraryKey("AT_DEVICE_CONFIGURATOR_PASSWORD")]
    [AtCaptionLocalizationKey("AT_DEVICE_CONFIGURATOR_PASSWORD_CAPTION")]
    public class ConfiguratorPasswordParameter : global::AtDataModel.Parameter
    {
        public ConfiguratorPasswordParameter()
        {
            Visible = true;
            ParType = ParTypes.PASSWORD;
            State = ParStates.BASIC;
            // The setup matches the reader password parameter and differs only in class name and
            // keys.
            Values = new ObservableCollection<ParValue>()
            {
                new ParValue()
                {
                    Editable = true,
                    EditorObj = Editor.CreateCommonPasswordEditor(),
                    Value = "",
                }
            };
        }
    }
}
