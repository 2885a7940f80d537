/*
 * Holds one named byte value with a checkable flag and reports validation errors for it through
 * INotifyDataErrorInfo. Setting IsChecked runs the optional Validation delegate through
 * ValidateBool. That method stores at most one message under the key "Value" and raises
 * ErrorsChanged. A later passing check clears the stored errors and raises the event again.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    public partial class BitValueVM:ObservableObject, INotifyDataErrorInfo
    {
        /// <summary>
        /// Takes no arguments, so a supplied check must read any state it needs through its own
        /// captured references.
        /// </summary>
        public delegate ValidationResult ValidationDelegate();
        

        public ValidationDelegate? Validation { get; set; }

        [ObservableProperty]
        private string displayName;

        [ObservableProperty]
        private byte value;
        private bool  _isChecked;
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // Validation below runs on every assignment, even when SetProperty finds the value
                // unchanged.
                SetProperty(ref _isChecked, value);
                if (Validation != null)
                    ValidateBool();
            }
        }
        public ValidationResult Validate()
        {
            if (Validation == null)
                return ValidationResult.Success;

            return Validation();
        }
        public bool ValidateBool()
        {
            var context = Validate();
            if (context != ValidationResult.Success)
            {
                // Replacing the dictionary instead of adding to it keeps a single entry, so
                // repeated failures never pile up messages or throw on a duplicate key.
                _validationErrors = new Dictionary<string, ICollection<string>>();

                _validationErrors.Add("Value", new List<string>(1) { context.ErrorMessage });
                RaiseErrorsChanged(nameof(Value));
                return false;
            }
            else if (_validationErrors.Count != 0)
            {
                // Reached only when errors existed, so a pass following a pass raises no event.
                _validationErrors = new Dictionary<string, ICollection<string>>();
                RaiseErrorsChanged(nameof(Value));
            }
            return true;
        }
        #region INotifyDataErrorInfo

        private Dictionary<string, ICollection<string>> _validationErrors = new Dictionary<string, ICollection<string>>();
        public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;
        private void RaiseErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }
        public IEnumerable GetErrors(string propertyName)
        {
            // Returns null rather than an empty sequence for an empty or unknown name.
            if (string.IsNullOrEmpty(propertyName) || !_validationErrors.ContainsKey(propertyName))
                return null;
            return _validationErrors[propertyName];
        }
        public bool HasErrors => _validationErrors.Count > 0;
        #endregion
    }
}
