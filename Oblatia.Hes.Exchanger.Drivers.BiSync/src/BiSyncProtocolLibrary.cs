using System.Globalization;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Stubs;

namespace Oblatia.Hes.Exchanger.Drivers.BiSync;

/// <summary>
/// The PROTO_BISYNC protocol library (the protocol the CE805M device library offers): the user and
/// password the session logs in with and the session timeout.
/// </summary>
public class BiSyncProtocolLibrary : IProtocolLibrary
{
    /// <summary>
    /// Key of the login user name in Settings; the form lists the settings under these keys.
    /// </summary>
    public const string UserName = "BISYNC_USER_NAME";
    public const string Password = "BISYNC_PASSWORD";
    public const string SessionTimeout = "BISYNC_SESSION_TIMEOUT";

    public Runtime Runtime { get; set; } = StubRuntime.Instance;

    public string Symbol => "PROTO_BISYNC";
    public string TagDesc => "BiSync";
    public CeVersion Version => new(1, 0, 0);
    public string Name => "BiSync";
    public string Description => "BiSync (CE805M data concentrator)";
    public byte[] LibraryIcon => null!;

    /// <summary>
    /// Defaults are user "admin", an empty password and 300 s. Each validator runs on the value as
    /// entered.
    /// </summary>
    public IReadOnlyDictionary<string, Setting> Settings { get; } = new LibrarySettings
    {
        [UserName] = new Setting(() => "User name", typeof(string), "admin", NotEmpty),
        [Password] = new Setting(() => "Password", typeof(PasswordString), "", null),
        [SessionTimeout] = new Setting(() => "Session timeout, s", typeof(int), 300, SessionTimeoutRange),
    };

    public SettingsForm Form => new()
    {
        Title = Name,
        Groups =
        [
            new SettingsGroup
            {
                // Read through a lambda, so the group label follows Name when it is shown.
                Name = () => Name,
                Decryptions = Settings.Select(x => new SettingFormDecryption
                {
                    Symbol = x.Key, Setting = x.Value, Value = x.Value.DefaultValue, IsEnabled = true, IsVisible = true
                }).ToList()
            }
        ]
    };

    public ProtocolFactory GetProtocolFactory() => new BiSyncProtocolFactory(Runtime);

    public void SetCulture(CultureInfo cultureInfo) { }

    private static bool NotEmpty(object? value, out string? error)
    {
        // Null, empty and whitespace-only values all fail.
        error = string.IsNullOrWhiteSpace(Convert.ToString(value)) ? "A user name is required" : null;
        return error == null;
    }

    /// <summary>
    /// The unit takes the timeout in 5-second steps in one byte: 5 to 1275 s.
    /// </summary>
    private static bool SessionTimeoutRange(object? value, out string? error)
    {
        // Parsing with the invariant culture accepts both a boxed int and its text. 1275 is 255
        // steps of 5 s. For example, 300 passes, while 4, 1280 and "abc" fail.
        error = int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out var seconds)
            && seconds is >= 5 and <= 1275 ? null : "The session timeout is 5 to 1275 s";
        return error == null;
    }
}
