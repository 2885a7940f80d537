/*
 * Declares a parameter that is visible at user access level, with one editable value that starts
 * as a null string and is edited through the common text editor created with the arguments 0 and
 * 100.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Commands.SendingCommands.Parameters
{
	[AtLibraryKey("CE841_PACKET_BYTES_HEX_PARAMETER")]
	[AtCaptionLocalizationKey("CE841_PACKET_BYTES_HEX_PARAMETER_CAPTION")]
	public class PacketBytesHexParameter : Parameter
	{
		public PacketBytesHexParameter()
		{
			Visible = true;
			ParameterAccessLevel = ParameterAccessLevel.User;
			State = ParameterState.State0;
			Values =
			[
				new(null)
			{
				// НУЛЕВОЕ начальное значение (строка null)
				Value = null,

				// Можно менять значение
				Editable = true,

				// Редактор текстового поля
				Editor = Editor.CreateCommonTextEditor(0, 100)
			}
			];
		}
	}
}
