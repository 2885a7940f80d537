/*
 * Provides a plug-in channel library for RS-232 serial ports. It exposes the library's identity, a
 * fixed set of port settings with validators, a settings form that groups those settings, and a
 * factory bound to the current `Runtime`. Each setting object is static, so every library instance
 * and every `Settings` dictionary share the same `Setting` objects. The port-name setting keeps a
 * list of COM ports that a background thread refreshes every second. When that list changes, the
 * setting notifies each port-name instance. The form disables the read and write timeouts while
 * asynchronous mode is on.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO.Ports;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Stubs;
using Oblatia.Hes.Exchanger.Drivers.RS232.Properties;

#pragma warning disable IDE0090

namespace Oblatia.Hes.Exchanger.Drivers.RS232;

/// <summary>
/// Библиотека для работы с каналом посредством RS-232
/// </summary>
public class Rs232ChannelLibrary : IChannelLibrary
{
	
	/// <inheritdoc />
	public string Symbol => "CHAN_TYPE_RS232";
	
	/// <inheritdoc />
	public string? TagDesc { get; } = "RS232";

	/// <inheritdoc />
	public CeVersion Version => new CeVersion(1, 0, 0);

	/// <inheritdoc />
	public string Name => Resources.LibName;
	
	/// <inheritdoc />
	public string Description => Resources.LibDescription;
	
	/// <inheritdoc />
	public byte[] LibraryIcon => Resources.Icon;
	
	/// <summary>
	/// Static and shared, so `SetCulture` on any instance changes the language of setting names and
	/// errors for all instances.
	/// </summary>
	internal static readonly StringLocalizer StringLocalizer = new(Resources.ResourceManager, null);
	

	/// <inheritdoc />
	public void SetCulture(CultureInfo cultureInfo)
		=> StringLocalizer.SetCulture(cultureInfo);

	/// <inheritdoc />
	public IReadOnlyDictionary<string, Setting> Settings => new Dictionary<string, Setting>
	{
		["PortName"]       = _COMPortNameSetting,
		["BaudRate"]       = _BaudRateSetting,
		["DataBits"]       = _DataBitsSetting,
		["Parity"]         = _Settings_Parity,
		["StopBits"]       = _StopBitsSetting,
		["ReadTimeOut"]    = _Settings_ReadTimeOut,
		["WriteTimeOut"]   = _Settings_WriteTimeOut,
		["ParityReplace"]  = _Settings_ParityReplace,
		["UseAsync"]       = _Settings_UseAsync
	};
	
	#region Settings

	private class COMPortNameSetting : Setting
	{
		/// <summary>
		/// Always replaced with a new sorted array and never changed in place, so readers on other
		/// threads see either the whole old list or the whole new one.
		/// </summary>
		private static string[] _availableComPorts = Array.Empty<string>();
		private static Thread _comPortStatusChecker;

		/// <summary>
		/// Runs once, before the first instance is created. It fills the port list and then starts
		/// polling.
		/// </summary>
		static COMPortNameSetting()
		{
			// The empty handler keeps `PortsChanged.Invoke()` from failing on a null event during
			// the first update, which runs before any instance has subscribed.
			PortsChanged += () => {}; 
			UpdateAvailablePortsList();
			// The thread is a background thread, so its endless loop does not keep the process
			// alive at shutdown.
			_comPortStatusChecker = new Thread(CheckPorts) { Name = "COMPortStatusChecker", Priority  = ThreadPriority.BelowNormal, IsBackground = true };
			_comPortStatusChecker.Start();
		}

		/// <summary>
		/// The default is the first port in the sorted list. For example, found ports {COM3, COM1}
		/// give "COM1". The default falls back to "COM1" when no port is found.
		/// </summary>
		public COMPortNameSetting() : base(name: () => StringLocalizer["Settings_PortName"],
			type: typeof(string), 
			defaultValue: () => _availableComPorts.Length > 0 ? _availableComPorts[0] : "COM1",
			validator: IsValidPortName,
			hintProvider: null,
			canPrintHintInVariantList: true)
		{
			// Every instance subscribes to the static event, so each one rebuilds its variants
			// when the poller detects a change.
			PortsChanged += OnPortsChanged;
		}
		
		private static event Action PortsChanged;
		
		/// <summary>
		/// Polls forever, once per second. After start-up, `PortsChanged` handlers therefore run on
		/// this thread.
		/// </summary>
		private static void CheckPorts(object? state)
		{
			while (true)
			{
				UpdateAvailablePortsList();
				Thread.Sleep(1000);
			}
		}
		
		private static void UpdateAvailablePortsList()
		{
			// The set drops duplicate names that the OS may report.
			var temp = new HashSet<string>(SerialPort.GetPortNames() ?? Array.Empty<string>());
			var added = temp.Where(x => !_availableComPorts.Contains(x)).ToArray();
			var removed = _availableComPorts.Where(x => !temp.Contains(x)).ToArray();
			// The list is published and the event raised only when the set really differs. For
			// example, old [COM1] and found {COM4, COM1} give added [COM4], so the new list is
			// [COM1, COM4].
			if (added.Length > 0 || removed.Length > 0)
			{
				string[] newPortList = temp.ToArray();
				Array.Sort(newPortList);
				_availableComPorts = newPortList;
				PortsChanged.Invoke();
			}
		}
		
		public override object[]? Variants => _availableComPorts ?? Array.Empty<string>();

		/// <summary>
		/// The port list changed: editors rebuild the variants.
		/// </summary>
		private void OnPortsChanged() => OnModelChanged();
	}

	/// <summary>
	/// Offers only One, OnePointFive and Two. `IsValidStopBits` also rejects `None`, so the
	/// variants and the validator agree.
	/// </summary>
	private class StopBitsSetting : Setting
	{
		public StopBitsSetting() : base(name: () => StringLocalizer["Settings_StopBits"],
			type: typeof(StopBits), 
			defaultValue: StopBits.One,
			validator: IsValidStopBits)
		{
			
		}
		
		public override object[] Variants => _stopBits;
		private static readonly object[] _stopBits = { StopBits.One, StopBits.OnePointFive, StopBits.Two };
	}

	private class BaudRateSetting : Setting
	{
		public BaudRateSetting() : base(
			name: () => StringLocalizer["Settings_BaudRate"],
			type: typeof(uint),
			defaultValue: 9600u,
			validator: IsValidBaudRate,
			hintProvider: null,
			canPrintHintInVariantList: true
		) { }

		public override object[] Variants => _baudRates;
		/// <summary>
		/// Internal because `IsValidBaudRate` uses this same array as the allowed set. A rate added
		/// here becomes both offered and valid.
		/// </summary>
		internal static readonly object[] _baudRates = { 110u, 300u, 600u, 1200u, 2400u, 4800u, 9600u, 14400u, 19200u, 38400u, 56000u, 57600u, 115200u, 128000u };
	}

	private class DataBitsSetting : Setting
	{
		public DataBitsSetting() : base(name: () => StringLocalizer["Settings_DataBits"],
			type: typeof(uint),
			defaultValue: 8u,
			validator: IsValidDataBits)
		{
			
		}

		public override object[] Variants => _variants;
		/// <summary>
		/// Matches the 7–8 range accepted by `IsValidDataBits`.
		/// </summary>
		private static readonly object[] _variants = { 7u, 8u };
	}

	/// <summary>
	/// Creating this instance triggers the static constructor of `COMPortNameSetting`, so the
	/// polling thread starts when this class's statics are initialized.
	/// </summary>
	private static readonly Setting _COMPortNameSetting = new COMPortNameSetting();

	private static readonly Setting _BaudRateSetting = new BaudRateSetting();
	
	private static readonly Setting _DataBitsSetting = new DataBitsSetting();
	
	private static readonly Setting _Settings_Parity = new(name: () => StringLocalizer["Settings_Parity"], 
		type: typeof(Parity), 
		defaultValue: Parity.None,
		validator: IsValidParity);
	
	private static readonly Setting _StopBitsSetting = new StopBitsSetting();

	/// <summary>
	/// Both timeouts default to 256, and `IsValidTimeout` rejects zero.
	/// </summary>
	private static readonly Setting _Settings_ReadTimeOut = new(name: () => StringLocalizer["Settings_ReadTimeOut"],
		type: typeof(uint),
		defaultValue: 256u,
		validator: IsValidTimeout);
	
	private static readonly Setting _Settings_WriteTimeOut = new(name: () => StringLocalizer["Settings_WriteTimeOut"],
		type: typeof(uint),
		defaultValue: 256u,
		validator: IsValidTimeout);
	
	private static readonly Setting _Settings_ParityReplace = new(name: () => Resources.Settings_ParityReplace,
		type: typeof(byte),
		defaultValue: 63,
		validator: (object? o, [NotNullWhen(false)] out string? e) => {
			e = null;
			// A byte value passes, and a string passes only if it parses as a byte. For example,
			// "63" passes and "300" fails.
			bool isValid = o is byte || (o is not string s || byte.TryParse(s, out _));
			if (!isValid)
			{
				e = StringLocalizer["InvalidParityReplace"];
			}

			return isValid;
		});

	private static Setting _Settings_UseAsync = new(name: () => StringLocalizer["Settings_UseAsync"],
		type: typeof(bool),
		defaultValue: true,
		validator: BoolValidator);
	
	private static bool BoolValidator(object? parameter, [NotNullWhen(false)] out string? error)
	{
		error = null;
		// Text is accepted if `bool.TryParse` reads it, as with "true" or "False". Null becomes an
		// empty string and fails.
		if (parameter is bool || bool.TryParse(parameter?.ToString() ?? string.Empty, out _))
			return true;

		error = "Boolean value required";
		return false;
	}

	/// <inheritdoc />
	public SettingsForm Form => CreateForm();
	
	/// <summary>
	/// Builds a new form on every access to `Form`. The form holds a common group (port, baud rate)
	/// and an advanced group (everything else).
	/// </summary>
	private SettingsForm CreateForm()
	{
		// Declared before construction so the local `UpdateControlsState` can capture `form` and
		// be passed as the `onReady` callback.
		SettingsForm form = null!;
		form = new SettingsForm(onReady: UpdateControlsState)
		{
			Title = string.Empty
		};

		var settingsCommonGroup = new SettingsGroup()
		{
			Name = () => StringLocalizer["Settings_Common"], 
			Decryptions =
			[
				new SettingFormDecryption()
				{
					IsEnabled = true,
					IsVisible = true,
					Symbol    = "PortName",
					Setting   = _COMPortNameSetting
				},

				new SettingFormDecryption()
				{
					IsEnabled = true,
					IsVisible = true,
					Symbol    = "BaudRate",
					Setting   = _BaudRateSetting

				},
			]
		};
		
		var settingsAdvancedGroup = new SettingsGroup()
		{
			Name = () => StringLocalizer["Settings_Advanced"], 
			Decryptions =
			[
				new SettingFormDecryption()
				{
					IsEnabled = true,
					IsVisible = true,
					Symbol    = "Parity",
					Setting   = _Settings_Parity
				},
				
				new SettingFormDecryption()
				{
					IsEnabled = true,
					IsVisible = true,
					Symbol    = "DataBits",
					Setting   = _DataBitsSetting
				},
				
				new SettingFormDecryption()
				{
					IsEnabled = true,
					IsVisible = true,
					Symbol    = "StopBits",
					Setting   = _StopBitsSetting
				},
				
				new SettingFormDecryption()
				{
					IsEnabled = true,
					IsVisible = true,
					Symbol    = "UseAsync",
					Setting   = _Settings_UseAsync
				},
				
				new SettingFormDecryption()
				{
					IsEnabled = true,
					IsVisible = true,
					Symbol    = "ReadTimeOut",
					Setting   = _Settings_ReadTimeOut
				},
				
				new SettingFormDecryption()
				{
					IsEnabled = true,
					IsVisible = true,
					Symbol    = "WriteTimeOut",
					Setting   = _Settings_WriteTimeOut
				},
				
				new SettingFormDecryption()
				{
					IsEnabled = true,
					IsVisible = true,
					Symbol    = "ParityReplace",
					Setting   = _Settings_ParityReplace
				},
			]
		};
		
		form.Groups.Add(settingsCommonGroup);
		
		form.Groups.Add(settingsAdvancedGroup);

		// Applied once here so the initial enabled state matches the current UseAsync value before
		// any `onReady` call.
		UpdateControlsState();
		
		return form;

		void UpdateControlsState()
		{
			// `ToDictionary` throws on a repeated `Symbol`, so symbols must stay unique across
			// both groups.
			var group = form.Groups.SelectMany(x => x.Decryptions).ToDictionary(x => x.Symbol, x => x);
			// If UseAsync holds no bool, the timeout enabled states are left as they are. If
			// UseAsync is true, both timeouts are disabled.
			if (group["UseAsync"].Value is bool useAsync)
			{
				group["ReadTimeOut"].IsEnabled  = !useAsync;
				group["WriteTimeOut"].IsEnabled = !useAsync;
			}
		}
	}
	#endregion
	
	/// <inheritdoc />
	public IChannelFactory GetChannelFactory() => new Rs232ChannelFactory(Runtime);

	/// <inheritdoc />
	public Runtime Runtime { get; set; } = StubRuntime.Instance;
	
	private static bool IsValidParity(
		object? o,
		[NotNullWhen(false)] out string? error
	)
	{
		// Parsing is delegated to `ExportUtils.ParseEnumValue`. The error message is built only
		// through the supplied lambda.
		return ExportUtils.ParseEnumValue(o, out error, out Parity _, () => StringLocalizer["InvalidParityValue"]);
	}
	
	private static bool IsValidStopBits(
		object? o,
		[NotNullWhen(false)] out string? error
	)
	{
		// On a parse failure the error is reset to the stop-bits message, whatever the helper set.
		if (!ExportUtils.ParseEnumValue(o, out error, out StopBits r, () => StringLocalizer["InvalidStopBitsValue"]))
		{
			error = StringLocalizer["InvalidStopBitsValue"];
			return false;
		}

		// `None` is a `StopBits` member and so parses, but it is excluded from the allowed values.
		if (r == StopBits.None)
		{
			error = StringLocalizer["InvalidStopBitsValue"];
			return false;
		}

		return true;
	}

	internal static bool IsValidPortName(
		object? o,
		[NotNullWhen(false)] out string? error
	)
	{
		error = null;
		// Any non-blank string passes. The name is not checked against the current port list.
		if (o is string s && !string.IsNullOrWhiteSpace(s))
			return true;
		
		error = StringLocalizer["InvalidPortName"];
		return false;
	}

	private static bool IsValidBaudRate(
		object? o,
		[NotNullWhen(false)] out string? error
	)
	{
		error = null;
		if (o is not null)
		{
			// A `uint` must appear in `_baudRates`. Other inputs are parsed to `uint` and
			// re-checked through this branch. For example, "9600" becomes 9600u and passes, while
			// "9601" fails with InvalidBaudRate.
			if (o is uint t)
			{
				if (BaudRateSetting._baudRates.Contains(t))
					return true;
			}
			else
			{
				if (o is string s && uint.TryParse(s, out uint p))
				{
					return IsValidBaudRate(p, out error);
				}

				// Non-string values such as an `int` are converted through `ToString` before
				// parsing.
				if (uint.TryParse(o.ToString(), out uint e))
				{
					return IsValidBaudRate(e, out error);
				}
			}
		}

		error = StringLocalizer["InvalidBaudRate"];
		return false;
	}

	private static bool IsValidTimeout(
		object? o,
		[NotNullWhen(false)] out string? error
	)
	{
		error = null;
		if (o is not null)
		{
			// Any non-zero `uint` passes. Strings and other values are parsed, and zero is
			// rejected before recursing. For example, "0" fails and "500" passes.
			if (o is uint t && t != 0)
			{
				return true;
			}

			if (o is string s && uint.TryParse(s, out uint p))
			{
				if (p != 0)
					return IsValidTimeout(p, out error);
			}
			else if (uint.TryParse(o.ToString(), out uint e) && e != 0)
			{
				return IsValidTimeout(e, out error);
			}
		}

		error = StringLocalizer["InvalidTimeout"];
		return false;
	}

	private static bool IsValidDataBits(
		object? o,
		[NotNullWhen(false)] out string? error
	)
	{
		error = null;
		if (o is not null)
		{
			if (o is uint t)
			{
				// Only 7 or 8 pass. For example, "9" parses to 9u and fails with InvalidDataBits.
				if (t is >= 7 and <= 8)
					return true;
			}
			else
			{
				if (o is string s && uint.TryParse(s, out uint p))
				{
					return IsValidDataBits(p, out error);
				}

				if (uint.TryParse(o.ToString(), out uint e))
				{
					return IsValidDataBits(e, out error);
				}
			}
		}

		error = StringLocalizer["InvalidDataBits"];
		return false;
	}
}
