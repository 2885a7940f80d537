using System.Reflection;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace ExchangerCore.Tests;

public class ExportUtilsTests
{
    [Fact]
    public void Exported_protocol_functions_are_called_by_name()
    {
        var protocol = new EchoProtocol();

        // Arguments pass as an object array, and the result comes back boxed: 3 + 4 gives 7.
        Assert.Equal(7, ExportUtils.Call(protocol, "Add", [3, 4]));
        Assert.Equal(true, ExportUtils.Call(protocol, "InitClient"));
        // An exception from the exported method arrives wrapped in TargetInvocationException.
        var failure = Assert.Throws<TargetInvocationException>(() => ExportUtils.Call(protocol, "Fail"));
        Assert.IsType<InvalidOperationException>(failure.InnerException);
        // An unknown export name throws rather than returning null.
        Assert.Throws<KeyNotFoundException>(() => ExportUtils.Call(protocol, "Missing"));
    }

    /// <summary>
    /// Accepted forms: the enum itself, a name in any case with spaces around it, an int, a uint or
    /// numeric text. 4 is Space, 2u is Even.
    /// </summary>
    [Theory]
    [InlineData(Mode.Even, Mode.Even)]
    [InlineData("odd", Mode.Odd)]
    [InlineData(" Mark ", Mode.Mark)]
    [InlineData(4, Mode.Space)]
    [InlineData(2u, Mode.Even)]
    [InlineData("1", Mode.Odd)]
    public void Enum_values_are_read_from_members_names_and_numbers(object value, Mode expected)
    {
        Assert.True(ExportUtils.ParseEnumValue(value, out var error, out Mode parity, () => "bad"));
        Assert.Equal(expected, parity);
        Assert.Null(error);
    }

    /// <summary>
    /// Refused: null, an unknown name, a number past the last member (as int or text), and a bool.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData("Purple")]
    [InlineData(9)]
    [InlineData("9")]
    [InlineData(true)]
    public void Values_naming_no_enum_member_fail_with_the_given_text(object? value)
    {
        Assert.False(ExportUtils.ParseEnumValue(value, out var error, out Mode _, () => "bad parity"));
        Assert.Equal("bad parity", error);
    }

    public enum Mode { None, Odd, Even, Mark, Space }

    private sealed class EchoProtocol : Protocol
    {
        public EchoProtocol() : base(new TestRuntime())
        {
            // Each export is bound to this instance, so calls by name reach its methods.
            Exports = new Dictionary<string, Delegate>
            {
                ["Add"] = ExportUtils.CreateDelegate(GetType().GetMethod(nameof(Add))!, this),
                ["InitClient"] = ExportUtils.CreateDelegate(GetType().GetMethod(nameof(InitClient))!, this),
                ["Fail"] = ExportUtils.CreateDelegate(GetType().GetMethod(nameof(Fail))!, this),
            };
        }

        public int Add(int a, int b) => a + b;
        public bool InitClient() => true;
        public void Fail() => throw new InvalidOperationException();
    }
}
