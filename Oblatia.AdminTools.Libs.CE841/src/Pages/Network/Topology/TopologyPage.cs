/*
 * Builds the network topology page: a table of nodes read from the device, a node count, and (for
 * one device symbol) controls for an echo test. On Read, Exchange fetches a topology state string,
 * parses a semicolon-separated node list into ResultsExchangeTopology rows, and marks the first
 * row as the coordinator. The test button queues TestEchoCommand, so the ping runs on a later
 * Execute pass through ExecutePingCommandAsync. That method pings the rows the user selected, once
 * or repeatedly while the permanent-mode checkbox is ticked, and records the outcome in each row's
 * execution state.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Libs.CE841.Pages.Network.Topology.Parameters;
using Oblatia.AdminTools.Libs.CE841.Properties;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using static Oblatia.AdminTools.Libs.CE841.Pages.Network.Topology.TopologyNetworkResponse;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Network.Topology;

/// <summary>
/// Страница топологии сети
/// </summary>
[AtNode("CE841_LIB_NODE_NETWORK/CE841_TOPOLOGY_TABLE", TreeNodesType.TopologyTablePage)] // путь, под которым узел будет встроен в библиотеку
[AtLibraryKey("AT_LIB_NODE_TOPOLOGY_PAGE")] // идентификатор страницы для использования в списке страниц библиотеки
public class TopologyPage : Page
{
	/// <summary>
	/// Модель устройства
	/// </summary>
	readonly DeviceVersion _deviceVersion;

	/// <summary>
	/// Панель инструментов
	/// </summary>
	CommonDataPageZone<IDrawableWidget> _toolbar;

	/// <summary>
	/// Данные для таблицы
	/// </summary>
	readonly ObservableCollection<Parameter> _tableDatas;

	/// <summary>
	/// Колонки таблицы.
	/// </summary>
	readonly List<AtDataColumn> _columns;

	/// <summary>
	/// Поле с информацией об активных устроствах
	/// </summary>
	ParameterValueWithCaption _totalNodes;

	/// <summary>
	/// Поле длины тестового сообшения
	/// </summary>
	ParameterValueWithCaption _pingPayload;

	/// <summary>
	/// Чекбокс для выбора перманентного или однократного опроса
	/// </summary>
	ParameterValue _selectPermanentMode;

	/// <summary>
	/// Кнопка теста
	/// </summary>
	readonly AtPushButton _btnTest;

	/// <summary>
	/// Обработчик кнопки теста!
	/// </summary>
	readonly EventHandler _btnTestClicked;

	/// <summary>
	/// Среда выполнения для логирования
	/// </summary>
	Runtime _runtime;

	/// <summary>
	/// Конструктор
	/// </summary>
	public TopologyPage(Runtime runtime, DeviceVersion deviceVersion)
	{
		// device version
		_deviceVersion = deviceVersion;


		// store runtime for logging
		_runtime = runtime;

		// init table data
		_tableDatas = [];

		// add columns
		_columns =
		[
			new AtDataColumn // столбец с номером узла сбора
			{
				// ValueIndex is a position in a row's Values list, so indexes 0 to 6 match the
				// seven visible values added in the ResultsExchangeTopology constructor; the
				// hidden HasCco value is not in that list and gets no column.
				Caption = Main.GetString(ResourcesNetworkTable.CE841_NUMBER_DEVICE),
				ValueIndex = 0,
				ColumnType = ColumnType.Rectangle,
			},
			new AtDataColumn // адрес устройства
			{
				Caption = Main.GetString(ResourcesNetworkTable.CE841_ADDRESS_DEVICE),
				ValueIndex = 1,
				ColumnType = ColumnType.Rectangle,
			},
			new AtDataColumn // короткий адрес
			{
				Caption = Main.GetString(ResourcesNetworkTable.CE841_SHORT_ADDRESS_DEVICE),
				ValueIndex = 2,
				ColumnType = ColumnType.Rectangle,
			},
			new AtDataColumn // короткий адрес родительского узла
			{
				Caption = Main.GetString(ResourcesNetworkTable.CE841_SHORT_ADDRESS_PARENT_NODE_DEVICE),
				ValueIndex = 3,
				ColumnType = ColumnType.Rectangle,
			},
			new AtDataColumn // категория устройства
			{
				Caption = Main.GetString(ResourcesNetworkTable.CE841_ELEMENT_TYPE_NODE),
				ValueIndex = 4,
				ColumnType = ColumnType.Rectangle,
			},
			new AtDataColumn // Уровень маршрутизации
			{
				Caption = Main.GetString(ResourcesNetworkTable.CE841_ROUTING_LEVEL_DEVICE),
				ValueIndex = 5,
				ColumnType = ColumnType.Rectangle,
			},
			new AtDataColumn // режим связи в зависимости устройства
			{
				Caption = Main.GetString(ResourcesNetworkTable.CE841_COMMUNICATION_MODE_DEVICE),
				ValueIndex = 6,
				ColumnType = ColumnType.Rectangle,
			},
		];

		// create toolbar
		_toolbar = new();

		_btnTest = new AtPushButton() { IsEnabled = true, Caption = Main.GetString("CE841_COMMAND_TEST_ECHO") };

		// The button only queues the first registered command, TestEchoCommand; the ping itself
		// runs later in Exchange under the Execute action.
		_btnTestClicked = (s, e) =>
		{
			Main.Send(new RunCommandRequest(Commands[0]));
		};

		// The handler is kept in a field so that Dispose can detach the same delegate instance.
		_btnTest.Clicked += _btnTestClicked;

		var toolBarCoord = new AtStackPanel()
		{
			Orientation = PanelOrientation.Vertical,
		};

		var sp = new AtStackPanel()
		{
			Orientation = PanelOrientation.Horizontal,
		};

		var createStackPanelActiveNode = new AtStackPanel()
		{
			Orientation = PanelOrientation.Horizontal
		};

		// The number editor limits the ping payload length to 1 to 600, and it starts at 200;
		// ExecutePingCommandAsync reads it at the start of each run.
		_pingPayload = new ParameterValueWithCaption()
		{
			Caption = Main.GetString("CE841_LENGTH_DATA_FOR_TEST"),
			Editor = Editor.CreateCommonNumberEditorIntValue(1, 600),
			Orientation = PanelOrientation.Vertical,
			Value = 200,
		};

		// Read on every pass of the ping loop, so unticking it during a run stops the test after
		// the current pass.
		_selectPermanentMode = new ParameterValue()
		{
			Editor = Editor.CreateCheckbox(),
			Value = false,
		};

		var makingTextBoxOneMe = new ParameterValue()
		{
			Editor = Editor.CreateLabel(),
		};

		makingTextBoxOneMe.Value = Main.GetString("CE841_TEST_PERMANENT_MODE");

		// Caption stays empty until a Read finds a "Total nodes:" count in the topology state.
		_totalNodes = new();

		var actualCountAllNodes = new AtStackPanel()
		{
			Orientation = PanelOrientation.Horizontal,
		};

		actualCountAllNodes.Children.Add(_totalNodes);

		_totalNodes.SetProperty<Margin, Space>(new Space(0, 10, 0, 0));

		createStackPanelActiveNode.Children.Add(_btnTest);
		_btnTest.SetProperty<Margin, Space>(new Space(0, 28, 10, 0));

		createStackPanelActiveNode.Children.Add(_pingPayload);
		_pingPayload.SetProperty<Margin, Space>(new Space(0, 10, 0, 0));

		createStackPanelActiveNode.Children.Add(_selectPermanentMode);
		_selectPermanentMode.SetProperty<Margin, Space>(new Space(10, 29, 0, 0));

		createStackPanelActiveNode.Children.Add(makingTextBoxOneMe);
		makingTextBoxOneMe.SetProperty<Margin, Space>(new Space(0, 30, 0, 0));

		toolBarCoord.Children.Add(sp);
		toolBarCoord.Children.Add(createStackPanelActiveNode);

		// The echo-test controls are shown only when the symbol matches exactly; the same check is
		// passed to CommonPageData as its last argument.
		if (deviceVersion.Symbol.Equals("CE841 (G3-PLC+RF)"))
			_toolbar.Values.Add(toolBarCoord);

		_toolbar.Values.Add(actualCountAllNodes);

		// register commands
		Commands = [new TestEchoCommand()];

		// Page data
		Data = new CommonPageData(_toolbar, _columns, _tableDatas, [DeviceActionType.Read], deviceVersion.Symbol.Equals("CE841 (G3-PLC+RF)"));
	}

	/// <summary>
	/// The rows to ping come from the selection state of _tableDatas, not from the items argument.
	/// </summary>
	async Task ExecutePingCommandAsync(IEnumerable<ResultsExchangeTopology> items, IDeviceSession session, CancellationToken cancellationToken)
	{
		List<ResultsExchangeTopology> selectedItems = [.. _tableDatas.OfType<ResultsExchangeTopology>().Where(r => r.State == ParameterState.Selected)];

		// если ничего не выбрано - показываем сведения об этом и выходим
		if (!selectedItems.Any())
		{
			_runtime.LogError(Main.GetString("CE841_WARNING_NO_ROW"));
			return;
		}

		// The coordinator row is flagged by Read; for example, with selected rows 1 (CCO), 3 and
		// 5, index 0 is found and removed, so only 3 and 5 are pinged.
		int idx = selectedItems.FindIndex(x => x.HasCco == "CCO");

		if (idx >= 0)
		{
			// A coordinator-only selection leaves nothing to test, so the run stops.
			if (selectedItems.Count == 1)
			{
				_runtime.LogError(Main.GetString("CE841_ERROR_CANNOT_TEST_COORDINATOR_CONNECTION"));
				return;
			}
			else
			{
				_runtime.LogError(Main.GetString("CE841_ERROR_CANNOT_TEST_COORDINATOR_CONNECTION"));
				selectedItems.RemoveAt(idx);
			}
		}

		// The payload value is passed to the session function unchanged; null stops the run before
		// any ping.
		var payload = _pingPayload.Value;

		if (payload == null)
		{
			_runtime.LogError(Main.GetString("CE841_WARNING_NODATA"));
			return;
		}

		// do-while runs at least one pass even when permanent mode is off.
		do
		{
			foreach (var item in selectedItems)
			{
				string adress = item.AdressesDevice;
				bool result = false;

				try
				{
					// The session function returns a Task<bool>; when the invoke yields null,
					// result stays false and the row is marked as failed.
					var pingTask = session.Invoke<Task<bool>>("FUNC_PING_ECHO", adress, payload, cancellationToken);

					if (pingTask != null)
						result = await pingTask;

					if (result)
					{
						item.ExecState = ParameterExecutionState.Success;
						_runtime.LogInfo(Main.GetString("CE841_TEST_ECHO_SUCCESS"));
					}
					else
					{
						item.ExecState = ParameterExecutionState.Failure;
						_runtime.LogInfo(Main.GetString("CE841_TEST_ECHO_FAILED"));
					}
				}
				catch (OperationCanceledException oce)
				{
					var cancelMsg = Main.GetString("Log_CcoCancellation");
					_runtime.LogWarning(cancelMsg);
					// Cancellation is rethrown as a warning AtException, which aborts the
					// remaining rows and passes; other exceptions only fail the current row, and
					// the loop continues.
					throw new AtException(MessageType.Warning, cancelMsg, oce);
				}
				catch (Exception pingEx)
				{
					item.ExecState = ParameterExecutionState.Failure;
					_runtime.LogError($"{pingEx.Message}");
				}
			}

			// The pause between passes takes the token, so cancelling it here ends the loop with
			// an OperationCanceledException that is not wrapped.
			await Task.Delay(200, cancellationToken);
		} while (((bool)_selectPermanentMode.Value));
	}

	/// <summary>
	/// Blank symbols and symbols that match neither case fall back to the default key; matching
	/// ignores case, so "ce841 (hplc+hrf) v3" selects the V3 key.
	/// </summary>
	string GetStateKey(string symbol)
	{
		if (string.IsNullOrWhiteSpace(symbol))
			return "ST_GET_NETWORK_TOPOLOGY_FROM_ZERO";

		return symbol switch
		{
			_ when symbol.Equals("CE841 (HPLC+HRF) V2", StringComparison.InvariantCultureIgnoreCase) => "ST_GET_NETWORK_TOPOLOGY_FROM_ONE",
			_ when symbol.Equals("CE841 (HPLC+HRF) V3", StringComparison.InvariantCultureIgnoreCase) => "ST_GET_NETWORK_TOPOLOGY_VANGO",
			_ => "ST_GET_NETWORK_TOPOLOGY_FROM_ZERO",
		};
	}

	/// <inheritdoc/>
	public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
	{
		var session = context.Session;
		var action = context.DeviceActionType;

		if (action == DeviceActionType.Read)
		{
			try
			{
				var stateKey = GetStateKey(_deviceVersion.Symbol);
				// A null state ends the Read and leaves the current rows as they are.
				var topologyState = (await context.Session.ReadState(stateKey, cancellationToken));

				if (topologyState == null)
				{
					return;
				}

				// For example, "Total nodes: 12" sets the caption to the active-nodes text
				// followed by " 12".
				var rMatchNodes = Regex.Match(topologyState, @"Total nodes:\s*(\d+)");
				if (rMatchNodes.Success)
				{
					_totalNodes.Caption = Main.GetString("CE841_INFO_ACTIVE_NODES") + " " + rMatchNodes.Groups[1].Value;
				}

				// парсим таблицу устройств
				string markCoordTable = "Addr";
				int testAddr = topologyState.IndexOf(markCoordTable);
				// Parsing starts at the first "Addr"; without it the segment is empty, so no
				// entries are produced.
				string segment = testAddr != -1 ? topologyState.Substring(testAddr) : string.Empty;

				// Splitting on ';' gives one entry per node; blank pieces are dropped, so a
				// trailing ';' adds no row.
				string[] entries = [.. segment.Split(';').Select(p => p.Trim()).Where(p => !string.IsNullOrEmpty(p))];

				var dictionary = new Dictionary<int, List<string>>();

				for (int i = 0; i < entries.Length; i++)
				{
					var valuesList = new List<string>();
					foreach (var part in entries[i].Split(','))
					{
						string kv = part.Trim();

						// Each comma-separated part keeps only the text after its first ':' (or
						// '=' if there is no ':'). For example, "Addr: 01AB" gives "01AB"; ":x"
						// (pos 0) and "x:" (nothing after it) are skipped.
						int pos = kv.IndexOf(':');

						if (pos < 0)
							pos = kv.IndexOf('=');

						if (pos > 0 && pos < kv.Length - 1)
						{
							string value = kv[(pos + 1)..].Trim();
							valuesList.Add(value);
						}
					}

					// Keys start at 1, so the first entry becomes node number "1".
					dictionary[i + 1] = valuesList;
				}

				// Values are mapped by position: first to address, second to short address, third
				// to parent, fourth to category, fifth to routing level, sixth to communication
				// mode; category and mode are passed through GetTranslated.
				var topologyData = dictionary.Select(data =>
					new ResultsExchangeTopology
					{
						NumberAddress = data.Key.ToString(),
						AdressesDevice = data.Value[0].ToString(),
						ShortAddress = data.Value[1].ToString(),
						ShortAddressParentNode = data.Value[2].ToString(),
						CategoryNode = GetTranslated(data.Value[3].ToString()),
						RoutingLevel = data.Value[4].ToString(),
						CommunicationMode = GetTranslated(data.Value[5].ToString()),
					}).ToList();

				// Отделить единицу
				topologyData[0].HasCco = "CCO";

				// The rows are replaced only after parsing finishes, so a parse exception leaves
				// the previous rows shown. Items are added one at a time into the same collection
				// instance that the page data holds.
				_tableDatas.Clear();

				foreach (var datum in topologyData)
					_tableDatas.Add(datum);
			}
			catch (OperationCanceledException oce)
			{
				// Cancellation during Read is reported the same way as during a ping: a warning
				// log and a warning AtException.
				var cancelMsg = Main.GetString("Log_CcoCancellation");
				_runtime.LogWarning(cancelMsg);
				throw new AtException(MessageType.Warning, cancelMsg, oce);
			}
			catch (Exception)
			{
				// Other Read failures are logged and swallowed, so Exchange completes without
				// error.
				_runtime.LogError(Main.GetString("Log_CcoReadError"));
				return;
			}
		}
		else if (action == DeviceActionType.Execute)
		{
			// Only the commands selected for execution are run here.
			foreach (AtCommand command in Commands.Where(x => x.State == AtCommandState.Selected))
			{
				// The switch has a single arm, for the nested TestEchoCommand, which is the only
				// command registered in Commands.
				Func<Task> execute = command switch
				{
					TestEchoCommand => () => ExecutePingCommandAsync(_tableDatas.OfType<ResultsExchangeTopology>(), session, cancellationToken),
				};

				// Commands are awaited one after another; an AtException from a cancelled ping
				// stops the remaining commands.
				await execute();
			}
		}
	}

	/// <inheritdoc />
	public void Dispose()
	{
		// Detaches the button handler attached in the constructor.
		_btnTest.Clicked -= _btnTestClicked;
	}

	/// <summary>
	/// Команда теста эхо
	/// </summary>
	public class TestEchoCommand : AtCommand
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public TestEchoCommand() : base("TestEchoCommand")
		{
			// Hidden from the command palette; it is queued only through the toolbar test button.
			ShowInCommandPalette = false;
		}
	}
}
