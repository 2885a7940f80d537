/*
 * Holds one editable module parameter for data binding and reports its validation errors through
 * INotifyDataErrorInfo. Values come from a GsmModel: the matching parameter entry is found by
 * Header in the legacy layout or by CtrlHeader otherwise, and then the value is picked by
 * ShowIndex. Validation runs on every Value assignment but only counts while IsToSend is true, so
 * toggling IsToSend clears or rebuilds the error set. Implicit conversions let callers read Value
 * directly as a byte, int, ushort, bool or string.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
	public partial class ModulParameter : ObservableObject, INotifyDataErrorInfo
	{
		public delegate ValidationResult ValidationDelegate(object value);

		/// <summary>
		/// Optional check that Validate applies to candidate values; when it is null, every value
		/// passes.
		/// </summary>
		public ValidationDelegate Validation { get; set; }

		/// <summary>
		/// Errors keyed by property name; ValidateValue only ever stores one message under "Value".
		/// </summary>
		private Dictionary<string, ICollection<string>> _validationErrors = new Dictionary<string, ICollection<string>>();

		[ObservableProperty]
		private string name = "";
		[ObservableProperty]
		private string groupName = "";
		[ObservableProperty]
		private string hint = "";
		[ObservableProperty]
		private int maxLength;

		[ObservableProperty]
		private int index;
		[ObservableProperty]
		private byte header;
		[ObservableProperty]
		private string ctrlHeader;

		private bool isToSend;
		public bool IsToSend
		{
			get { return isToSend; }
			// Turning sending off drops all errors so the bound field stops showing them; turning
			// it on re-checks the value already held.
			set
			{
				SetProperty(ref isToSend, value);

				if (isToSend == false)
				{
					_validationErrors.Clear();
					RaiseErrorsChanged(nameof(Value));
				}
				else
				{
					ValidateValue(Value);
				}
			}
		}

		private object value;
		public object Value
		{
			get { return value; }
			set
			{
				// Validation runs before the store and does not block it, so a failing value is
				// still kept and only flagged as an error.
				ValidateValue(value);
				SetProperty(ref this.value, value);
			}
		}



		/// <summary>
		/// Returns Success without calling the delegate when no delegate is set or the parameter is
		/// not being sent.
		/// </summary>
		public ValidationResult Validate(object value)
		{
			if (Validation == null || IsToSend == false)
				return ValidationResult.Success;
			return Validation(value);
		}

		/// <summary>
		/// Swaps in a new dictionary instead of clearing the old one, and raises ErrorsChanged on
		/// success only if errors existed before, so valid-to-valid changes raise no event.
		/// </summary>
		public bool ValidateValue(object value)
		{
			ValidationResult res = Validate(value);
			if (res != ValidationResult.Success)
			{
				_validationErrors = new Dictionary<string, ICollection<string>>();
				_validationErrors.Add("Value", new List<string> { res.ErrorMessage });
				RaiseErrorsChanged(nameof(Value));
				return false;
			}
			else if (_validationErrors.Count > 0)
			{
				_validationErrors = new Dictionary<string, ICollection<string>>();
				RaiseErrorsChanged(nameof(Value));
			}

			return true;
		}

		/// <summary>
		/// Convert maps a null parameter or a null Value to 0, and the bool conversion maps it to
		/// false.
		/// </summary>
		public static implicit operator byte(ModulParameter param)
		{
			return Convert.ToByte(param?.Value);
		}

		public static implicit operator int(ModulParameter param)
		{
			return Convert.ToInt32(param?.Value);
		}

		public static implicit operator ushort(ModulParameter param)
		{
			return Convert.ToUInt16(param?.Value);
		}

		public static implicit operator bool(ModulParameter param)
		{
			return Convert.ToBoolean(param?.Value);
		}

		public static implicit operator string(ModulParameter param)
		{
			return Convert.ToString(param?.Value) ?? "";
		}

		public void UpdateFromModel(IGsmValue modelValue, string locale)
		{
			Name = modelValue.ValueName[locale];
			Value = modelValue.Value;
		}

		/// <summary>
		/// Reads the first parameter of the first group to pick the layout, so the model needs at
		/// least one group holding at least one parameter.
		/// </summary>
		public void UpdateFromModel(GsmModel model, string locale)
		{
			if (model.GroupParameters[0].GroupParam[0].CtrlHeader != null)
			{
				UpdateFromCtrlModel(model, locale);
				return;
			}

			UpdateFromLegacyModel(model, locale);
		}

		/// <summary>
		/// Matches by Header and leaves IsToSend unchanged.
		/// </summary>
		public void UpdateFromLegacyModel(GsmModel model, string locale)
		{
			var p = model.GetParametrs().FirstOrDefault(x => x.Header == Header);
			if (p == null)
				return;

			GroupName = p.GetTitle(locale) ?? "";

			var value = p.GsmValues.FirstOrDefault(x => x.ShowIndex == Index);
			if (value != null)
				UpdateFromModel(value, locale);
		}

		public void UpdateFromCtrlModel(GsmModel model, string locale)
		{
			var p = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == CtrlHeader);
			if (p == null)
				return;

			GroupName = p.GetTitle(locale) ?? "";
			// IsToSend is set before Value so that the incoming value is validated under the new
			// sending state.
			IsToSend = p.Send;

			var value = p.GsmValues.FirstOrDefault(x => x.ShowIndex == Index);
			if (value != null)
				UpdateFromModel(value, locale);
		}

		/// <summary>
		/// Only handles GsmValueUInt8 entries and turns them into a bool: a stored 1 gives true,
		/// while 0 or 2 give false.
		/// </summary>
		public void UpdateEnableFlagFromModel(GsmModel model, string locale)
		{
			var p = model.GetParametrs().FirstOrDefault(x => x.Header == Header);
			if (p == null)
				return;

			var enableValue = p.GsmValues.FirstOrDefault(x => x.ShowIndex == Index) as GsmValueUInt8;
			if (enableValue != null)
			{
				Name = enableValue.ValueName[locale];
				Value = Convert.ToInt32(enableValue.Value) == 1;
			}
		}

		public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;
		void RaiseErrorsChanged(string propertyName)
		{
			ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
		}

		public System.Collections.IEnumerable GetErrors(string? propertyName)
		{
			// Returns null when no property is named or that property has no entry.
			if (string.IsNullOrEmpty(propertyName) || !_validationErrors.ContainsKey(propertyName))
				return null;

			return _validationErrors[propertyName];
		}

		public bool HasErrors => _validationErrors.Count > 0;
	}
}
