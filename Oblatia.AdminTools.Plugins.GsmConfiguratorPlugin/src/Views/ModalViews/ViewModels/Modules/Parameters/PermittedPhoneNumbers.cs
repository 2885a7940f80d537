using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>Phone numbers the module takes commands from (three numbers of one parameter).</summary>
    public class PermittedPhoneNumbers : ModulParamsSettings
    {
        /// <summary>
        /// The header comes from the caller, so one type can serve several headers.
        /// </summary>
        public PermittedPhoneNumbers(byte header)
        {
            // Range(1, 3) yields indices 1, 2 and 3, named "Номер 1" to "Номер 3".
            NumberList = new(Enumerable.Range(1, 3).Select(i => Param(i, $"Номер {i}", "", DataValidators.ValidationPhoneNumberInternNullable)));
            Header = header;
        }

        public ObservableCollection<ModulParameter> NumberList { get; }

        /// <summary>
        /// Parameters is the collection itself, so any change to NumberList shows here too.
        /// </summary>
        protected override IEnumerable<ModulParameter> Parameters => NumberList;
    }
}
