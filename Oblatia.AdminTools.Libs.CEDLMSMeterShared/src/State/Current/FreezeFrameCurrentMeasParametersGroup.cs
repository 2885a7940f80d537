/*
 * Builds a read-only table group of freeze-frame current measurement parameters, one for each enum
 * member that suits the meter version, and fills it from a state read over the exchange session.
 * The constructor derives the group key and OBIS tag, then creates the parameters. Handle reads
 * JSON state under that key, deserializes it and matches each parameter back to its enum member
 * through its Symbol. That Symbol is the only link between creating a parameter and filling it.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.AdminTools.Shared;
using Oblatia.Cloud.Functional;
using Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Current;

public class FreezeFrameCurrentMeasParametersGroup : GroupEx
{
	/// <summary>
	/// Group key from CommonMethods.GetGroupKey. When it is null the group gets no tag, and Handle
	/// reports failure without reading.
	/// </summary>
	private string _hesSymbol;
	public FreezeFrameCurrentMeasParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer)
	{
		base.Caption = localizer["MeasurementsFreezeFrame"];
		_hesSymbol = CommonMethods.GetGroupKey(this);
		base.Tags = ((_hesSymbol != null) ? new System.Collections.ObjectModel.ObservableCollection<Tag>
		{
			CommonMethods.GetTagObis(_hesSymbol)
		} : new System.Collections.ObjectModel.ObservableCollection<Tag>());
		base.ShowTable = true;
		base.Visible = true;
		base.Editable = false;
		base.CheckBoxShow = true;
		CreateParameters(version, this);
	}

	private void CreateParameters(DeviceVersion version, GroupEx currentGroup)
	{
		base.Parameters.Clear();
		foreach (FreezeFrameCurrentMeasurementItem item in Enum.GetValues<FreezeFrameCurrentMeasurementItem>())
		{
			// Each member's description holds a binary flag string that is parsed into a
			// DevicePhase mask; for example "11" gives 3. A member whose description does not
			// parse is left out of the table.
			if (!byte.TryParse(EnumExtensions.GetDescription(item), System.Globalization.NumberStyles.BinaryNumber, System.Globalization.CultureInfo.CurrentUICulture, out var result))
			{
				continue;
			}
			DevicePhase devicePhase = (DevicePhase)result;
			// CE401 symbols keep only OnlyPnx members. Other three-phase symbols drop OnlyP1
			// members, and symbols that are not three-phase drop OnlyP2 members.
			if (version.Symbol.Contains("CE401") && !devicePhase.HasFlag(DevicePhase.OnlyPnx))
			{
				continue;
			}
			if (Constants.MetersPhase3.Any((string a) => version.Symbol.Contains(a)) && !version.Symbol.Contains("CE401") && devicePhase.HasFlag(DevicePhase.OnlyP1))
			{
				continue;
			}
			if (!Constants.MetersPhase3.Any((string a) => version.Symbol.Contains(a)) && devicePhase.HasFlag(DevicePhase.OnlyP2))
			{
				continue;
			}
			string caption = Resources.ResourceManager.GetString(item.ToString());
			Tag[] tags = new Tag[1] { CommonMethods.GetTagObis(item.ToString()) };
			// The zero-valued member becomes a read-only text box, which Handle fills with the DTO
			// timestamp. Every other member becomes a measurement cell.
			CommonOperationParameter commonOperationParameter = ((item != 0) ? new MeasParameterCommon(tags)
			{
				Caption = (caption ?? item.ToString()),
				Symbol = item.ToString()
			} : new TextBoxEditorReadOnlyCommonParameter(null, tags)
			{
				Caption = (caption ?? item.ToString()),
				Symbol = item.ToString()
			});
			commonOperationParameter.GroupObj = this;
			commonOperationParameter.RelationKey = "FREEZE_FRAME_CURRENT_MEAS";
			// Attaches the member name as the state key and library key at runtime through
			// TypeDescriptor, so the parameter types stay unchanged.
			System.ComponentModel.TypeDescriptor.AddAttributes(commonOperationParameter, new AtMetaAttribute<string>("HES_STATE_KEY", item.ToString()), new AtLibraryKeyAttribute("AT_STATE_" + item));
			base.Parameters.Add(commonOperationParameter);
		}
	}

	public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
	{
		// Nothing is read unless at least one row is enabled, and only for the zero-valued action
		// type.
		if (!base.Parameters.Any((Parameter x) => x.State == ParameterState.Enabled))
		{
			return;
		}
		DeviceActionType deviceActionType = context.DeviceActionType;
		if (deviceActionType != 0)
		{
			return;
		}
		if (_hesSymbol != null)
		{
			try
			{
				string json = await context.Session.ReadState(_hesSymbol, cancellationToken);
				if (json != null)
				{
					FreezeFrameCurrentMeasurementsDTO freezeFrameCurrentMeasurementsDTO = System.Text.Json.JsonSerializer.Deserialize<FreezeFrameCurrentMeasurementsDTO>(json);
					if (freezeFrameCurrentMeasurementsDTO != null)
					{
						foreach (CommonOperationParameter item in base.Parameters.OfType<CommonOperationParameter>())
						{
							string symbol = item.Symbol;
							if (symbol == null)
							{
								continue;
							}
							if (Enum.TryParse<FreezeFrameCurrentMeasurementItem>(symbol, out var result))
							{
								if (item is MeasParameterCommon measParameterCommon)
								{
									// A member missing from MeasValues shows "0" rather than
									// staying blank.
									measParameterCommon.SetValue(freezeFrameCurrentMeasurementsDTO.MeasValues.ContainsKey(result) ? freezeFrameCurrentMeasurementsDTO.MeasValues[result].ToString() : "0");
								}
								else if (item is TextBoxEditorReadOnlyCommonParameter textBoxEditorReadOnlyCommonParameter)
								{
									textBoxEditorReadOnlyCommonParameter.SetValue(freezeFrameCurrentMeasurementsDTO.DateTime.ToString());
								}
								else
								{
									// A row whose type or Symbol does not match an enum member is
									// disabled instead of filled.
									item.SetState(state: false);
								}
							}
							else
							{
								item.SetState(state: false);
							}
						}
						return;
					}
				}
			}
			catch (OperationCanceledException)
			{
				// Cancellation goes on to the caller and is not shown as a failed read.
				throw;
			}
			catch
			{
				base.Parameters.SetExecutionResultState(isSuccess: false);
			}
		}
		// Reached when the key is null, the state is null, the state deserializes to null, or the
		// read threw. A complete fill returns above and skips this.
		base.Parameters.SetExecutionResultState(isSuccess: false);
	}
}
