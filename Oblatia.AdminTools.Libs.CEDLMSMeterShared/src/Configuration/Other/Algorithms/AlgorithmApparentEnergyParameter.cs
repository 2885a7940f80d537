using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.Algorithms;

/// <summary>
/// Each key below is looked up as a resource string, so the combo box shows localized captions in
/// this order; keys with no resource are dropped and shift the later ones up.
/// </summary>
[AtLibraryKey("AT_ALGORITHM_APPARENT_ENERGY")]
[AtCaptionLocalizationKey("AT_ALGORITHM_APPARENT_ENERGY_CAPTION")]
public class AlgorithmApparentEnergyParameter : CommonParameters
{
	/// <summary>Initializes a new instance of the class.</summary>
	public AlgorithmApparentEnergyParameter(ICEStringLocalizer localizer)
		: base(localizer, new object[16]
		{
			"AlgorithmApparent_0",
			"AlgorithmApparent_1",
			"AlgorithmApparent_2",
			"AlgorithmApparent_3",
			"AlgorithmApparent_4",
			"AlgorithmApparent_5",
			"AlgorithmApparent_6",
			"AlgorithmApparent_7",
			"AlgorithmApparent_8",
			"AlgorithmApparent_9",
			"AlgorithmApparent_10",
			"AlgorithmApparent_11",
			"AlgorithmApparent_12",
			"AlgorithmApparent_13",
			"AlgorithmApparent_14",
			"AlgorithmApparent_15"
		})
	{
	}
}

/// <summary>
/// Represents a common read parameter class that provides functionality for displaying and managing parameters
/// with a combo box editor type.
/// </summary>
public class CommonParameters : CommonReadParameter
{
	private ICEStringLocalizer _localizer;

	/// <summary>
	/// Initializes a new instance of the CommonParameters class with the specified localizer and values.
	/// </summary>
	/// <param name="localizer">The ICEStringLocalizer instance used for localizing string resources. Cannot be null.</param>
	/// <param name="values">An array of values representing resource keys. Each value must correspond to a valid resource key; values
	/// that do not have a corresponding resource will be ignored.</param>
	public CommonParameters(ICEStringLocalizer localizer, params object[] values)
		: base(null)
	{
		// Collects only the captions that resolve in the current culture; the editor gets an empty
		// list if none resolve.
		List<object> captions = new List<object>();
		foreach (object value in values)
		{
			string key = value.ToString();
			if (key != null)
			{
				string caption = Resources.ResourceManager.GetString(key, localizer.CurrentCulture);
				if (caption != null)
				{
					captions.Add(caption);
				}
			}
		}
		object[] captionItems = captions.ToArray();
		// Read-only display: the user can view the value but never edit it, and it starts in the
		// READ state.
		base.Visible = true;
		base.ParameterAccessLevel = ParameterAccessLevel.READ_ONLY;
		base.State = ParameterState.READ;
		base.Values = new ObservableCollection<ParameterValue>
		{
			new ParameterValue
			{
				Editable = false,
				Editor = Editor.CreateCommonComboBox(captionItems),
				Value = null
			}
		};
		// Kept so the culture used for the captions stays with the parameter; SetValue does not
		// use it.
		_localizer = localizer;
	}

	/// <summary>Устанавливает значение параметра.</summary>
	/// <param name="val">Значение параметра.</param>
	/// <param name="setState">Флаг установки состояния.</param>
	public override void SetValue(string val, bool setState = true)
	{
		ParameterExecutionState execState;
		if (val != null)
		{
			// The device returns the selected index as a number; a non-numeric string throws here
			// rather than marking the parameter FAULTED.
			int index = Convert.ToInt32(val);
			base.Values[0].Value = index;
			execState = ParameterExecutionState.APPLIED;
		}
		else
		{
			// A null value means the device gave nothing for this parameter, so it is reported as
			// failed.
			execState = ParameterExecutionState.FAULTED;
		}
		if (setState)
		{
			base.ExecState = execState;
		}
	}
}
