/*
 * Describes the DALNOVO channel type to the host: its identity, localized texts and icon, the
 * settings it takes with their defaults and validators, the form used to edit them, and the
 * factory that builds channels. The validators accept either typed values or their text forms, so
 * stored strings and parsed values pass the same checks. Runtime must be assigned before
 * GetChannelFactory, since the factory takes it as is.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.DALNOVO.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.DALNOVO
{
  public class DalnovoChannelLibrary : IChannelLibrary, IRuntimeRequiredLibrary, ILibrary, IHasSettings, ILocalizable
  {
    public string TagDesc { get; } = "DALNOVO";

    public string Symbol { get; } = "CHAN_TYPE_DALNOVO";

    public string Name => Resources.LibName;

    public string Description => Resources.LibDescription;

    public CeVersion Version { get; } = new CeVersion(1, 0, 0);

    public byte[] LibraryIcon => Resources.Icon;

    /// <summary>
    /// Keys here must match the keys read by DalnovoChannelFactory and the form symbols.
    /// </summary>
    public IReadOnlyDictionary<string, Setting> Settings { get; } =
      new Dictionary<string, Setting>()
      {
        ["CHAN_TYPE_DALNOVO_OP_SERVER_USER_NAME"] = new Setting(() => Resources.Settings_DALNOVO_USERNAME, typeof(string), "", ValidateString),
        ["CHAN_TYPE_DALNOVO_OP_SERVER_PASSWORD"] = new Setting(() => Resources.Settings_DALNOVO_PASSWORD, typeof(PasswordString), "", ValidateString),
        ["CHAN_TYPE_DALNOVO_OP_DEVICE_SERIAL_NUMBER"] = new Setting(() => Resources.Settings_DALNOVO_DEVICE_SN, typeof(string), "", ValidateString),
        ["CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS"] = new Setting(() => Resources.Settings_DALNOVO_DEVICE_SYSETME_ADDRESS, typeof(SystemAddress), "0.0.0.0", Validate_CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS),
        ["CHAN_TYPE_DALNOVO_OP_IP_ADDRESS"] = new Setting(() => Resources.Settings_IPAddress, typeof(IPAddress), "192.168.1.2", ValidateIPAddress, Required: true),
        ["CHAN_TYPE_DALNOVO_OP_IP_PORT"] = new Setting(() => Resources.Settings_IPPort, typeof(ushort), 22002, ValidatePort, Required: true),
        ["CHAN_TYPE_DALNOVO_OP_USE_7E1"] = new Setting(() => Resources.Settings_Use7E1, typeof(bool), false, ValidateBool),
      };

    /// <summary>
    /// Each access builds a new form whose fields start at the setting defaults.
    /// </summary>
    public SettingsForm Form => CreateForm();

    /// <summary>
    /// Groups appear as common connection settings, then server login, then device identity.
    /// </summary>
    private SettingsForm CreateForm()
    {
      var osCommon = new SettingsGroup()
      {
        Name = () => Resources.Settings_Common,
        Decryptions =
        [
          new SettingFormDecryption()
          {
            IsEnabled = true,
            IsVisible = true,
            Symbol =  "CHAN_TYPE_DALNOVO_OP_IP_ADDRESS",
            Value =   Settings["CHAN_TYPE_DALNOVO_OP_IP_ADDRESS"].DefaultValue,
            Setting =  Settings["CHAN_TYPE_DALNOVO_OP_IP_ADDRESS"]
          },
          new SettingFormDecryption()
          {
            IsEnabled = true,
            IsVisible = true,
            Symbol =  "CHAN_TYPE_DALNOVO_OP_IP_PORT",
            Value =   Settings["CHAN_TYPE_DALNOVO_OP_IP_PORT"].DefaultValue,
            Setting =  Settings["CHAN_TYPE_DALNOVO_OP_IP_PORT"]
          },
          new SettingFormDecryption()
          {
            IsEnabled = true,
            IsVisible = true,
            Symbol =  "CHAN_TYPE_DALNOVO_OP_USE_7E1",
            Value =   Settings["CHAN_TYPE_DALNOVO_OP_USE_7E1"].DefaultValue,
            Setting =  Settings["CHAN_TYPE_DALNOVO_OP_USE_7E1"]
          }
        ]
      };
      var device = new SettingsGroup()
      {
        Name = () => Resources.Settings_Device,
        Decryptions =
        [
          new SettingFormDecryption()
          {
            IsEnabled = true,
            IsVisible = true,
            Symbol =  "CHAN_TYPE_DALNOVO_OP_DEVICE_SERIAL_NUMBER",
            Value =   Settings["CHAN_TYPE_DALNOVO_OP_DEVICE_SERIAL_NUMBER"].DefaultValue,
            Setting =  Settings["CHAN_TYPE_DALNOVO_OP_DEVICE_SERIAL_NUMBER"]
          },
          new SettingFormDecryption()
          {
            IsEnabled = true,
            IsVisible = true,
            Symbol =  "CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS",
            Value =   Settings["CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS"].DefaultValue,
            Setting =  Settings["CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS"]
          }
        ]
      };
      var userData = new SettingsGroup()
      {
        Name = () => Resources.Settings_Server,
        Decryptions =
        [
          new SettingFormDecryption()
          {
            IsEnabled = true,
            IsVisible = true,
            Symbol =  "CHAN_TYPE_DALNOVO_OP_SERVER_USER_NAME",
            Value =   Settings["CHAN_TYPE_DALNOVO_OP_SERVER_USER_NAME"].DefaultValue,
            Setting = Settings["CHAN_TYPE_DALNOVO_OP_SERVER_USER_NAME"]
          },
          new SettingFormDecryption()
          {
            IsEnabled = true,
            IsVisible = true,
            Symbol =  "CHAN_TYPE_DALNOVO_OP_SERVER_PASSWORD",
            Value =   Settings["CHAN_TYPE_DALNOVO_OP_SERVER_PASSWORD"].DefaultValue,
            Setting = Settings["CHAN_TYPE_DALNOVO_OP_SERVER_PASSWORD"]
          }
        ]
      };
      // Runs as the form's change callback: when a serial number is entered the system-address
      // field is disabled, since either one identifies the device. It relies on the device group's
      // order, serial number at index 0 and system address at index 1.
      return new SettingsForm(() =>
      {
        var sn = device.Decryptions[0].Value as string;
        device.Decryptions[1].IsEnabled = sn == null || sn.Length == 0;
      })
      {
        Groups =
        {
          osCommon, userData, device
        }
      };
    }

    public IChannelFactory GetChannelFactory()
    {
      return new DalnovoChannelFactory(Runtime);
    }

    /// <summary>
    /// The error message is set before checking, so it is present even when the result is true. A
    /// ushort passes when nonzero; a string must parse as a ushort first; any other value, null
    /// included, is converted to text and checked again, so null becomes "" and fails.
    /// </summary>
    private static bool ValidatePort(object o, [NotNullWhen(false)] out string? error)
    {
      error = Resources.ResourceManager.GetString("ERROR_VALIDATION_INVALID_PORT")!;
      return o switch
      {
        ushort port => port > 0,
        string port => ushort.TryParse(port, out var p) && ValidatePort(p, out error),
        _ => ValidatePort(o?.ToString() ?? "", out error)
      };
    }

    /// <summary>
    /// Any string passes, empty included, so the empty defaults are valid; non-strings fail.
    /// </summary>
    private static bool ValidateString(object o, [NotNullWhen(false)] out string? error)
    {
      error = null;
      return o is string;
    }

    private static bool Validate_CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS(object o, [NotNullWhen(false)] out string? error)
    {
      error = Resources.ResourceManager.GetString("ERROR_VALIDATION_INVALID_SYSTEM_ADDRESS_FROMAT")!;
      // Null is checked as ""; the result rests entirely on SystemAddress.TryParse.
      var isSuccess = SystemAddress.TryParse(o?.ToString() ?? "", out _);
      if (!isSuccess) error = Resources.ResourceManager.GetString("ERROR_VALIDATION_INVALID_SYSTEM_ADDRESS_FROMAT")!;
      return isSuccess;
    }

    private static bool ValidateIPAddress(object o, [NotNullWhen(false)] out string? error)
    {
      error = Resources.ResourceManager.GetString("ERROR_VALIDATION_INVALID_IP_ADDRESS_FROMAT")!;
      return o switch
      {
        IPAddress address => !address.Equals(IPAddress.Any) &&
                              !address.Equals(IPAddress.IPv6Any) &&
                              !address.Equals(IPAddress.None),
        string address => IPAddress.TryParse(address, out var addr) && ValidateIPAddress(addr, out error),
        _ => false
      };
    }

    /// <summary>
    /// Accepts a bool or a string that bool.TryParse reads, such as "True" or "false"; never sets
    /// an error message.
    /// </summary>
    private static bool ValidateBool(object o, [NotNullWhen(false)] out string? error)
    {
      error = null;
      return o switch
      {
        bool _ => true,
        string s => bool.TryParse(s, out bool _),
        _ => false
      };
    }

    /// <summary>
    /// Assigned by the host; null until then.
    /// </summary>
    public Runtime Runtime { get; set; } = null!;

    /// <summary>
    /// Later Resources lookups, including setting names and validation messages, use this culture;
    /// the property is static, so it applies to every user of Resources.
    /// </summary>
    public void SetCulture(CultureInfo cultureInfo)
    {
      Resources.Culture = cultureInfo;
    }
  }
}
