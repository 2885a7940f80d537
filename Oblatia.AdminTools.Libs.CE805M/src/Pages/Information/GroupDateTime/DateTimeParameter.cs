/*
 * Base for the date-time rows on the information page: each instance records which time type it
 * describes and builds a visible, customer-level, editable parameter holding five empty, read-only
 * value cells.
 */
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Information.GroupDateTime
{
	public abstract class DateTimeParameter : Parameter
	{
		/// <summary>
		/// Set once by the subclass constructor; for example HostDateTimeParameters passes
		/// "CurrentHost".
		/// </summary>
		public string DateTimeType { get; }
		public DateTimeParameter(Hes.Exchanger.Core.ICEStringLocalizer localizer, string type)
		{
            DateTimeType = type;
            Visible = true;
			State = ParameterState.Model;
			ParameterAccessLevel = ParameterAccessLevel.Customer;
			Editable = true;
			// Cell order fixes the editor each cell gets: index 1 is the only date-time cell, and
			// indices 0, 2, 3 and 4 use text editors; every cell starts with a null value.
			Values = new ObservableCollection<ParameterValue>()
			{
				new ParameterValue()
                {
                    Editable = false,
                    Editor = Editor.CreateCommonTextEditor(),
                    Value = null
                },

				new ParameterValue()
				{
					Editable = false,
					Editor = Editor.CreateCommonDateTimeEditor(),
					Value = null,
				},

				new ParameterValue()
				{
					Editable = false,
					Editor = Editor.CreateCommonTextEditor(),
					Value = null
				},

                new ParameterValue()
                {
                    Editable = false,
                    Editor = Editor.CreateCommonTextEditor(),
                    Value = null
                },

                new ParameterValue()
                {
                    Editable = false,
                    Editor = Editor.CreateCommonTextEditor(),
                    Value = null
                }
            };
		}
	}
}
