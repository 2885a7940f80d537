/*
 * Declares a visible, user-level parameter that holds one editable integer, starting at 1, which
 * its number editor keeps between 1 and Common.ConstantsCco.MaxBytes.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Commands.SendingCommands.Parameters
{
	[AtLibraryKey("CE841_NUMBER_ARBITRARY_BYTES_PARAMETER")]
	[AtCaptionLocalizationKey("CE841_NUMBER_ARBITRARY_BYTES_PARAMETER_CAPTION")]
	public class NumberArbitraryBytesParameter : Parameter 
	{
		public NumberArbitraryBytesParameter()
		{
			Visible = true;
			ParameterAccessLevel = ParameterAccessLevel.User;
			State = ParameterState.State0;
			// The starting value 1 equals the editor's lower bound, so a new parameter is already
			// in range.
			Values =
			[
				new(null)
				{
					// начальное значение
					Value = 1,

					// можно менять значение
					Editable = true,

					Editor = Editor.CreateCommonNumberEditorIntValue(1, Common.ConstantsCco.MaxBytes)
				}
			];
		}
	}
}
