using System.Diagnostics.CodeAnalysis;
using Oblatia.Hes.Exchanger;
using Oblatia.Hes.Exchanger.Core;

namespace ExchangerCore.Tests;

public class SettingTests
{
    private static bool PositivePort(object? value, [NotNullWhen(false)] out string? error)
    {
        // Null or non-numeric text fails the parse. 0 parses but is refused, so only 1 to 65535
        // pass.
        error = ushort.TryParse(value?.ToString(), out var port) && port > 0 ? null : "bad port";
        return error == null;
    }

    [Fact]
    public void Values_are_checked_by_the_validator_unless_validation_is_off()
    {
        var checkedSetting = new Setting(() => "Port", typeof(ushort), (ushort)5205, PositivePort);
        var noCheck = new Setting(nameGetter: () => "Port", type: typeof(ushort), defaultValue: (ushort)5205,
            isValid: PositivePort, preventValidation: true);
        // Without a validator any value passes, even text that isn't a number.
        var free = new Setting("Port", typeof(ushort), (ushort)5205);

        Assert.True(checkedSetting.IsValidValue("80", out _));
        Assert.False(checkedSetting.IsValidValue("0", out var error));
        Assert.Equal("bad port", error);
        Assert.True(noCheck.IsValidValue("0", out _));
        Assert.True(free.IsValidValue("x", out _));
    }

    [Fact]
    public void Name_and_default_getters_are_read_anew_each_time()
    {
        var ports = new List<string> { "COM1" };
        var caption = "Port";
        // Both getters run on every read, so changes made after construction show up.
        var setting = new Setting(nameGetter: () => caption, type: typeof(string), getDefaultValue: () => ports[^1], isValid: null);

        ports.Add("COM7");
        caption = "Порт";

        Assert.Equal("COM7", setting.DefaultValue);
        Assert.Equal("Порт", setting.Name);
    }

    [Theory]
    [InlineData("0.0.1.2", 258u)]
    [InlineData("255.255.255.255", uint.MaxValue)]
    [InlineData(" 10.0.0.1 ", 0x0A000001u)]
    public void System_addresses_read_as_four_bytes_high_first(string text, uint address)
    {
        var parsed = SystemAddress.Parse(text);

        Assert.Equal(address, parsed.Address);
        Assert.Equal(text.Trim(), parsed.ToString());
    }

    [Theory]
    [InlineData("1.2.3")]
    [InlineData("1.2.3.256")]
    [InlineData("1.2.3.-4")]
    [InlineData("a.b.c.d")]
    [InlineData(null)]
    public void Malformed_system_addresses_are_refused(string? text)
    {
        Assert.False(SystemAddress.TryParse(text, out _));
    }
}
