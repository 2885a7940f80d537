/*
 * Base class for the date-time group rows. Each subclass passes a type string, which is kept as
 * DateTimeType and also localized into the first cell. The constructor makes the row visible,
 * editable and in the Undefined state. It then lays out six read-only cells: the third uses a
 * date-time editor, the other five use text editors, and all but the first start empty.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupDateTime;

using Oblatia.AdminTools.DataModel;

public abstract class DateTimeParameter: Parameter
{
	public string DateTimeType { get; }

	public DateTimeParameter(string type)
	{
		DateTimeType = type;

		Visible = true;
		base.State = ParStates.Undefined;
		ParType = ParTypes.Mod;
		Editable = true;

		var values = new System.Collections.ObjectModel.ObservableCollection<ParValue>();

		// A null type is looked up as an empty string rather than as null.
		values.Add(new ParValue(null)
		{
			Editable = false,
			EditorObj = Editor.CreateCommonTextEditor(),
			Value = Main.GetString(type ?? "")
		});

		values.Add(new ParValue(null)
		{
			Editable = false,
			EditorObj = Editor.CreateCommonTextEditor(),
			Value = null
		});

		values.Add(new ParValue(null)
		{
			Editable = false,
			EditorObj = Editor.CreateCommonDateTimeEditor(),
			Value = null
		});

		values.Add(new ParValue(null)
		{
			Editable = false,
			EditorObj = Editor.CreateCommonTextEditor(),
			Value = null
		});

		values.Add(new ParValue(null)
		{
			Editable = false,
			EditorObj = Editor.CreateCommonTextEditor(),
			Value = null
		});

		values.Add(new ParValue(null)
		{
			Editable = false,
			EditorObj = Editor.CreateCommonTextEditor(),
			Value = null
		});

		Values = values;
	}
}
