/*
 * Defines a display-only text parameter with reader access, no editing and one empty-string value.
 * Its State starts as Read, so an exchange loop that filters on Read state, as GeneralPage's does,
 * would not skip it.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE901.Pages.Confiugration.General;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE901.Pages.Information.GroupInformation
{
    public class ReadOnlyTextParameter : Parameter
    {
        /// <summary>
        /// Static, so a single editor object is shared by every instance of this class.
        /// </summary>
        private static readonly Editor _editor = Editor.CreateCommonTextEditor();

        public ReadOnlyTextParameter()
        {
            Visible = true;
            Editable = false;
            ParameterAccessLevel = ParameterAccessLevel.Reader;
            State = ParameterState.Read;
            Values = new System.Collections.ObjectModel.ObservableCollection<ParameterValue>
            {
                new ParameterValue
                {
                    Value = "",
                    Editable = false,
                    Editor = _editor
                }
            };
        }
    }
}
