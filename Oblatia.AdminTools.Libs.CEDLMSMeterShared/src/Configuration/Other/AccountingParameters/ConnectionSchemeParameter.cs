/*
 * Defines the connection scheme as a read-write combo box whose two items carry the values "0" and
 * "1" with localized captions. It converts between the selected item and a byte string, so device
 * strings map onto items and back.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.AccountingParameters;

/// <summary>Параметры группы.</summary>
[AtLibraryKey("AT_CONNECTION_SCHEME")]
[AtCaptionLocalizationKey("AT_CONNECTION_SCHEME_CAPTION")]
public class ConnectionSchemeParameter : CommonReadWriteParameter
{
	/// <summary>Инициализирует новый экземпляр класса объекта.</summary>
	public ConnectionSchemeParameter(ICEStringLocalizer localizer)
		: base(null)
	{
		base.Visible = true;
		base.ParameterAccessLevel = ParameterAccessLevel.READ_WRITE_AND_READ;
		// Starts as READ; the group exchanges it only once State is READ_WRITE_AND_READ.
		base.State = ParameterState.READ;
		base.Values = new ObservableCollection<ParameterValue>
		{
			new ParameterValue
			{
				Editable = true,
				Editor = Editor.CreateCommonComboBoxObjectValue(new object[2]
				{
					new ParameterItem("", "0", localizer["CONNECTION_SCHEME_ThreeWire"], null),
					new ParameterItem("", "1", localizer["CONNECTION_SCHEME_FourWire"], null)
				}),
				Value = null
			}
		};
	}

	public override string GetValue()
	{
		// Returns the selected item's Value when it parses as a byte, e.g. "1" gives "1". It
		// returns null when nothing is selected or the value is not a byte.
		if (byte.TryParse((base.Values[0].Value as ParameterItem)?.Value, out var result))
		{
			return result.ToString();
		}
		return null;
	}

	/// <summary>Устанавливает значение параметра.</summary>
	/// <param name="val">Значение параметра.</param>
	/// <param name="setState">Флаг установки состояния.</param>
	public override void SetValue(string val, bool setState = true)
	{
		ParameterExecutionState execState;
		// The byte round-trip normalizes the input before lookup, e.g. "01" becomes "1".
		if (byte.TryParse(val?.ToString(), out var result))
		{
			object comboBoxParameterItemByValue = CommonMethods.GetComboBoxParameterItemByValue(base.Values[0].Editor, result.ToString());
			base.Values[0].Value = comboBoxParameterItemByValue;
			// When the lookup returns null, Value is cleared to null and the state is FAULTED.
			execState = ((comboBoxParameterItemByValue != null) ? ParameterExecutionState.APPLIED : ParameterExecutionState.FAULTED);
		}
		else
		{
			execState = ParameterExecutionState.FAULTED;
		}
		// With setState false, the value changes but ExecState keeps its previous state.
		if (setState)
		{
			base.ExecState = execState;
		}
	}
}
