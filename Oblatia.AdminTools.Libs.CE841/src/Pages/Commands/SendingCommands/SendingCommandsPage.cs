/*
 * Builds a page that sends a hex byte packet or a byte count to a device, and performs that
 * exchange. The constructor lays out a toolbar holding a send button, an exchange-mode combo box,
 * an address field, a byte-count field and a hex text area. The button sends a run request for the
 * page's single SendCommand. When Exchange runs with the Execute action, it reads those fields,
 * validates the hex packet, calls the session function FUNC_FORWARD_DATA with the address, count
 * and payload, and logs the reply. The combo box toggles the address field's visibility, and
 * Dispose detaches both handlers the constructor attached.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Libs.CE841.Pages.Commands.SendingCommands.Commands;
using Oblatia.AdminTools.Libs.CE841.Pages.Commands.SendingCommands.Enums;
using Oblatia.AdminTools.Libs.CE841.Pages.Commands.SendingCommands.Parameters;
using Oblatia.AdminTools.Libs.CE841.Properties;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using AtException = Oblatia.AdminTools.DataModel.Exceptions.AtException;


namespace Oblatia.AdminTools.Libs.CE841.Pages.Commands.SendingCommands
{
	[AtLibraryKey("CE841_LIB_NODE_SENDING_COMMANDS_PAGE")]
	[AtNode("CE841_LIB_NODE_COMMANDS/CE841_SENDING_COMMANDS", TreeNodesType.Page)]
	public class SendingCommandsPage : Page
	{
		private readonly CommonDataPageZone<IDrawableWidget> _toolbar;
		private ObservableCollection<Parameter> _tableDatas;
		private List<AtDataColumn> _columns;
		private ParameterValueWithCaption _modeComboBox;
		private ParameterValueWithCaption _deviceAddress;
		private ParameterValueWithCaption _numberOfBytes;
		private ParameterValueWithCaption _bytePacket;
		private readonly AtPushButton btnSend;

		/// <summary>
		/// Both handlers are kept in fields so that Dispose can remove the same delegate instances
		/// that were attached.
		/// </summary>
		private readonly EventHandler _btnSendClick;
		private readonly ParameterValueUpdatedDelegate _updatedCombobox;
		private Runtime _runtime;

		public SendingCommandsPage(Runtime runtime)
		{
			// Сохраняем ссылку на Runtime
			_runtime = runtime;

			_tableDatas = [];

			_columns = [];
			_toolbar = new CommonDataPageZone<IDrawableWidget>();
			btnSend = new AtPushButton
			{
				IsEnabled = true,
				Caption = Main.GetString("CE841_SEND_BTN"),
				Icon = ResourcesIcons.Ico_SendCommand
			};
			btnSend.SetProperty<BackgroundColor, Color>((Color)"#0089CF");
			btnSend.SetProperty<ForegroundColor, Color>((Color)"#FFFFFF");
			btnSend.SetProperty<Height, double>(33);

			_deviceAddress = new ParameterValueWithCaption
			{
				Caption = Main.GetString("CE841_NODE_ADDRESS"),
				Editor = Editor.CreateCommonNumberEditorIntValue(1, 999999999999),
				Orientation = PanelOrientation.Horizontal
			};
			_numberOfBytes = new ParameterValueWithCaption
			{
				Caption = Main.GetString("CE841_NUMBER_ARBITRARY_BYTES_PARAMETER_CAPTION"),
				Editor = Editor.CreateCommonNumberEditorIntValue(1, Common.ConstantsCco.MaxBytes),
				Value = null,
				Orientation = PanelOrientation.Horizontal
			};
			_bytePacket = new ParameterValueWithCaption
			{
				Caption = Main.GetString("CE841_PACKET_BYTES_HEX_PARAMETER_CAPTION"),
				Editor = Editor.CreateTextArea(),
				Value = null,
				Orientation = PanelOrientation.Horizontal
			};

			// Commands is assigned later in this constructor, but the lambda reads Commands[0]
			// only when clicked, so it gets the SendCommand set at the end.
			_btnSendClick = (_, _) => { Main.Send(new RunCommandRequest(Commands[0])); };
			btnSend.Clicked += _btnSendClick;

			var panel = new AtStackPanel() { Orientation = PanelOrientation.Horizontal };

			_modeComboBox = new ParameterValueWithCaption
			{
				Caption = Main.GetString("CE841_EXCHANGE_MODE"),
				Editor = Editor.CreateCommonComboBox(new object[]
				{
				Main.GetString("CE841_BROADCAST_TRANSMINSSION"),
				Main.GetString("CE841_ADDRESSED_COMMUNICATION")
				}),
				Value = (int)ExchangeMode.Address,
				Orientation = PanelOrientation.Horizontal
			};
			_modeComboBox.SetProperty<Width, double>(320);

			_updatedCombobox = (refresh, value) => ModeCombobox_ValueUpdated(value.Value); ;
			_modeComboBox.ValueUpdated += _updatedCombobox;

			// Applies the initial Address value once so the address field starts visible;
			// _deviceAddress must already exist here, or this call would throw
			// NullReferenceException.
			ModeCombobox_ValueUpdated(_modeComboBox.Value);
		

			panel.Children.Add(btnSend);
			panel.Children.Add(_modeComboBox);
			panel.Children.Add(_deviceAddress);
			panel.Children.Add(_numberOfBytes);
			panel.Children.Add(_bytePacket);

			


			foreach (var col in panel.Children)
				col.SetProperty<Margin, Space>(new Space(0, 0, 0, 10));

			_toolbar.Values.Add(panel);

			Commands = [
				new SendCommand()
			];

			// Columns and rows are passed in empty, and nothing in this class adds to them.
			Data = new CommonPageData(_toolbar, _columns, _tableDatas);
		}

		/// <summary>
		/// Only the Execute action is handled; any other action type throws NotSupportedException.
		/// </summary>
		public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
		{
			if (context.DeviceActionType == DeviceActionType.Execute)
			{
				var session = context.Session;

				// A validation failure logs an error and returns without throwing, so the exchange
				// ends normally; only exceptions reach the catch blocks.
				try
				{
					// Параметры запроса
					string address;
					// This local shadows the ExchangeMode enum name, which is why the comparison
					// below writes Enums.ExchangeMode; a null combo value leaves it at 0.
					int ExchangeMode = 0;

					if (_modeComboBox?.Value != null)
					{
						ExchangeMode = Convert.ToInt32(_modeComboBox.Value);
					}

					if (ExchangeMode == (int)Enums.ExchangeMode.Address)
					{
						// The address is the editor value's text; null, empty or whitespace stops
						// the exchange.
						address = _deviceAddress?.Value?.ToString() ?? string.Empty;

						if (string.IsNullOrWhiteSpace(address))
						{
							_runtime.LogError(Main.GetString("CE841_WARNING_ADDRESS_NOTSPECIFED"));
							return;
						}
					}
					else
					{
						// When the mode isn't Address, this fixed string is sent; it equals the
						// upper bound of the address editor.
						address = "999999999999";
					}

					long? count = null;
					string payload = null;

					// === 1. Парсинг и ВАЛИДАЦИЯ payload из HEX поля ===
					if (_bytePacket?.Value is string payloadHex &&
						!string.IsNullOrWhiteSpace(payloadHex))
					{
						// 1. Удаляем все пробелы
						var cleanedHex = new string(payloadHex.Where(c => !char.IsWhiteSpace(c)).ToArray());

						// 2.1 Проверка на четность (HEX строка должна иметь четное количество символов)
						if (cleanedHex.Length % 2 != 0)
						{
							_runtime.LogError(Main.GetString("CE841_ERROR_INVALID_HEX_STRING"));
							return;
						}

						// 2.2 Проверка формата HEX (только 0-9, A-F, a-f)
						var hexPattern = new System.Text.RegularExpressions.Regex("^([0-9A-Fa-f]{2})+$");
						if (!hexPattern.IsMatch(cleanedHex))
						{
							_runtime.LogError(Main.GetString("CE841_ERROR_INVALID_HEX_STRING"));
							return;
						}

						// 2.3 Валидация длины данных (не более 600 байт)
						var byteCount = cleanedHex.Length / 2;
						if (byteCount > Common.ConstantsCco.MaxBytes)
						{
							// The format string receives the limit first and the actual byte count
							// second.
							var error = string.Format(Main.GetString("CE841_ERROR_PAYLOAD_TOO_LONG"), Common.ConstantsCco.MaxBytes, byteCount);
							_runtime.LogError(error);
							return;
						}

						// Example: "0a 1B" is cleaned to "0a1B", passes both checks as 2 bytes and
						// is sent as "0A1B", while "0a1" stops at the parity check.
						payload = cleanedHex.Length > 0
							? cleanedHex.ToUpperInvariant()
							: null;
					}
					// === 2. Парсинг количества из числового поля ===
					if (_numberOfBytes?.Value != null)
					{
						// Only a boxed long is taken; a value of any other type leaves count null.
						if (_numberOfBytes.Value is long countLong)
						{
							count = countLong;
						}
					}

					// === 3. Валидация входных параметров до вызова Invoke ===
					// Если не указано кол-во байт и нет HEX - ошибка

					if (count == null)
					{
						// A request needs a count, a payload or both; with a count alone, payload
						// is sent as null.
						if (string.IsNullOrEmpty(payload))
						{
							_runtime.LogError(Main.GetString("CE841_WARNING_PAYLOADHEX"));
							return;
						}
					}

					// === 4. Вызов Invoke ===
					var result = await session.Invoke<Task<string>>(
						"FUNC_FORWARD_DATA",
						address,
						count,
						payload,
						cancellationToken
					);

					// === 5. Обработка результата ===
					if (result != null)
					{
						// The function's string reply goes to the log as information, and a null
						// reply is logged as a command error.
						_runtime.LogInfo(result);
					}
					else
					{
						_runtime.LogError(Main.GetString("CE841_WARNING_COMMAND_ERROR"));
					}
				}
				catch (OperationCanceledException exc)
				{
					var ex = Main.GetString("Log_CcoCancellation");
					_runtime.LogWarning(ex);

					// Cancellation is logged as a warning, then rethrown as a warning-type
					// AtException that keeps the original exception as its inner exception.
					throw new AtException(MessageType.Warning, ex, exc);
				}
				catch (Exception ex)
				{
					// Any other failure, such as Convert.ToInt32 rejecting the mode value, is
					// logged by its message and rethrown unchanged.
					_runtime.LogError(ex.Message);
					throw;
				}
			}
			else
			{
				throw new NotSupportedException(Main.GetString("CE841_WARNING_UNSUPPORTED_EXCHANGE") + " action");
			}
		}

		// Отписываемся от событий
		public void Dispose()
		{
			// Detaching the stored delegates drops the widgets' event references to this page.
			btnSend.Clicked -= _btnSendClick;
			_modeComboBox.ValueUpdated -= _updatedCombobox;
		}

		private void BtnSend_Clicked(object? sender, EventArgs e) =>
			Main.Send(new RunCommandRequest(Commands[0]));

		private void Modecombobox_ValueUpdated(ParameterValueUpdatedArg refresh, ParameterValue value) =>
			ModeCombobox_ValueUpdated(value.Value);

		private void ModeCombobox_ValueUpdated(object value)
		{
			// The value is parsed from its text, so a boxed int and a numeric string both work;
			// null or non-numeric text hides the address field.
			if (value != null && int.TryParse(value.ToString(), out int comboBoxValue))
			{
				// Integers not defined in ExchangeMode also hide the field.
				if (!Enum.IsDefined(typeof(ExchangeMode), comboBoxValue))
				{
					_deviceAddress.Visible = false;
					return;
				}
				switch ((ExchangeMode)comboBoxValue)
				{
					case ExchangeMode.Broadcast: _deviceAddress.Visible = false; break;

					case ExchangeMode.Address: _deviceAddress.Visible = true; break;
				}
			}
			else _deviceAddress.Visible = false;
		}
	}
}
