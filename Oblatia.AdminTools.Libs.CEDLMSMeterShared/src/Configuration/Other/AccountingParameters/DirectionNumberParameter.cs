/*
 * Shows the EnergySettingsDirectionNumber enum as a one-based number in an editor limited to 1
 * through 2. GetValue subtracts one to get the enum, and SetValue adds one to get the shown
 * number.
 */
using System;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.AccountingParameters;

/// <summary>Параметры группы.</summary>
[AtLibraryKey("AT_ACTIVE_ENERGY_ACCOUNTING_DIRECTION_NUMBER")]
[AtCaptionLocalizationKey("AT_ACTIVE_ENERGY_ACCOUNTING_DIRECTION_NUMBER_CAPTION")]
public class DirectionNumberParameter : CommonReadWriteParameter
{
	/// <summary>Инициализирует новый экземпляр класса объекта.</summary>
	public DirectionNumberParameter()
		: base(null)
	{
		base.Visible = true;
		base.ParameterAccessLevel = ParameterAccessLevel.READ_WRITE_AND_READ;
		base.State = ParameterState.READ;
		base.Values = new ObservableCollection<ParameterValue>
		{
			new ParameterValue
			{
				Editable = true,
				Editor = Editor.CreateCommonNumberEditorIntValue(1L, 2L),
				Value = null
			}
		};
	}

	public override string GetValue()
	{
		// Shown number 2 becomes "1", which parses to the enum member with underlying value 1, and
		// that member's ToString is returned. The method returns null for an empty or non-byte
		// value.
		if (byte.TryParse(base.Values[0].Value?.ToString(), out var shownNumber) && Enum.TryParse<EnergySettingsDirectionNumber>((shownNumber - 1).ToString(), out var direction))
		{
			return direction.ToString();
		}
		return null;
	}

	/// <summary>Устанавливает значение параметра.</summary>
	/// <param name="val">Значение параметра.</param>
	/// <param name="setState">Флаг установки состояния.</param>
	public override void SetValue(string val, bool setState = true)
	{
		ParameterExecutionState execState;
		// Accepts a member name or a numeric string, e.g. the member with value 0 is shown as 1.
		if (Enum.TryParse<EnergySettingsDirectionNumber>(val?.ToString(), out var result))
		{
			base.Values[0].Value = (int)(result + 1);
			execState = ParameterExecutionState.APPLIED;
		}
		else
		{
			execState = ParameterExecutionState.FAULTED;
		}
		// With setState false, only the shown value is updated.
		if (setState)
		{
			base.ExecState = execState;
		}
	}
}
