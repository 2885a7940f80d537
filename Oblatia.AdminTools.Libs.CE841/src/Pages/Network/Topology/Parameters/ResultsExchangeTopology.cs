using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Network.Topology.Parameters
{
	/// <summary>
	/// Результаты чтения топологии сети
	/// </summary>
	public class ResultsExchangeTopology : Parameter
	{
		/// <summary>
		/// Номер устроства в сети
		/// </summary>
		ParameterValue _numberAddress;

		/// <summary>
		/// Адрес устроства
		/// </summary>
		ParameterValue _adressesDevice;

		/// <summary>
		/// Короткий адрес устройства
		/// </summary>
		ParameterValue _shortAddress;

		/// <summary>
		/// Короткий адрес родительского узла
		/// </summary>
		ParameterValue _shortAddressParentNode;

		/// <summary>
		/// Категория устройства
		/// </summary>
		ParameterValue _categoryNode;

		/// <summary>
		/// Уровень маршрутизации устройства
		/// </summary>
		ParameterValue _routingLevel;

		/// <summary>
		/// Возможность связи с устройством
		/// </summary>
		ParameterValue _communicationMode;

		/// <summary>
		/// Нужен для поиска CCO гасился в таблице топологии
		/// </summary>
		ParameterValue _hasCco;


		/// <summary>
		/// Конструктор
		/// </summary>
		public ResultsExchangeTopology()
		{
			// All seven visible values are editable text fields.
			_numberAddress = CreateDefaultPars();
			_adressesDevice = CreateDefaultPars();
			_shortAddress = CreateDefaultPars();
			_shortAddressParentNode = CreateDefaultPars();
			_categoryNode = CreateDefaultPars();
			_routingLevel = CreateDefaultPars();
			_communicationMode = CreateDefaultPars();

			// The order of Values must match the ValueIndex 0..6 of the table columns on the
			// topology page.
			Values.Add(_numberAddress);
			Values.Add(_adressesDevice);
			Values.Add(_shortAddress);
			Values.Add(_shortAddressParentNode);
			Values.Add(_categoryNode);
			Values.Add(_routingLevel);
			Values.Add(_communicationMode);

			// HasCco is not added to Values, so it never appears as a column; it is hidden,
			// read-only and used only to recognise the coordinator row.
			_hasCco = new ParameterValue() //отделить CCO = hasCCO
			{
				Editable = false,
				Editor = Editor.CreateLabel(),
				Visible = false,
			};
		}

		/// <summary>
		/// Номер устроства в сети
		/// </summary>
		public string? NumberAddress { get => _numberAddress.Value as string; set => _numberAddress.Value = value; }

		/// <summary>
		/// Адрес устроства
		/// </summary>
		public string? AdressesDevice { get => _adressesDevice.Value as string; set => _adressesDevice.Value = value; }

		/// <summary>
		/// Короткий адрес устропства
		/// </summary>
		public string? ShortAddress { get => _shortAddress.Value as string; set => _shortAddress.Value = value; }

		/// <summary>
		/// Короткий адрес родительского узла
		/// </summary>
		public string? ShortAddressParentNode { get => _shortAddressParentNode.Value as string; set => _shortAddressParentNode.Value = value; }

		/// <summary>
		/// Категория устройства
		/// </summary>
		public string? CategoryNode { get => _categoryNode.Value as string; set => _categoryNode.Value = value; }

		/// <summary>
		/// Уровень маршрутизации устройства
		/// </summary>
		public string? RoutingLevel { get => _routingLevel.Value as string; set => _routingLevel.Value = value; }

		/// <summary>
		/// Возможность связи с устройством
		/// </summary>
		public string? CommunicationMode { get => _communicationMode.Value as string; set => _communicationMode.Value = value; }

		/// <summary>
		/// Нужен для поиска CCO гасился в таблице топологии 
		/// </summary>
		public string? HasCco { get => _hasCco.Value as string; set => _hasCco.Value = value; }

		private static ParameterValue CreateDefaultPars()
		{
			return new ParameterValue()
			{
				Editable = true,
				Editor = Editor.CreateCommonTextEditor(),
				Visible = true,
			};
		}
	}
}
