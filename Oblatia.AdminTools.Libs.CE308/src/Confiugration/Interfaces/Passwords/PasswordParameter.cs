/*
 * Defines the device reader password parameter as a visible, basic-state parameter of password
 * type. Its one editable value uses the common password editor and starts as an empty string.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords
{
    [AtLibraryKey("AT_DEVICE_READER_PASSWORD")]
    [AtCaptionLocalizationKey("AT_DEVICE_READER_PASSWORD_CAPTION")]
    public class PasswordParameter : global::AtDataModel.Parameter
    {
        public PasswordParameter()
        {
            Visible = true;
            ParType = ParTypes.PASSWORD;
            State = ParStates.BASIC;
            // The setup matches the configurator password parameter; only the class name and keys
            // set them apart.
            Values = new ObservableCollection<ParValue>()
            {
                new ParValue()
                {
                    Editable = true,
                    EditorObj = Editor.CreateCommonPasswordEditor(),
                    Value = ""
                }
            };
        }
    }
}
