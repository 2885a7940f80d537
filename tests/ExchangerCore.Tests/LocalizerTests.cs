using System.Globalization;
using System.Resources;
using Oblatia.Hes.Exchanger.Core;

namespace ExchangerCore.Tests;

public class LocalizerTests
{
    /// <summary>
    /// Base names of resources embedded in the test assembly.
    /// </summary>
    private static readonly ResourceManager First = new("ExchangerCore.Tests.Resources.First", typeof(LocalizerTests).Assembly);
    private static readonly ResourceManager Second = new("ExchangerCore.Tests.Resources.Second", typeof(LocalizerTests).Assembly);

    [Fact]
    public void Text_follows_the_set_culture_and_falls_back_to_parent_and_neutral_cultures()
    {
        var localizer = new StringLocalizer(First, CultureInfo.GetCultureInfo("en"));
        Assert.Equal("Hello", localizer["Greeting"]);

        localizer.SetCulture(CultureInfo.GetCultureInfo("ru-RU"));
        Assert.Equal("Привет", localizer["Greeting"]);
        Assert.Equal("First neutral", localizer["OnlyNeutral"]);
        // A key found nowhere returns the key itself, not null or an exception.
        Assert.Equal("NoSuchKey", localizer["NoSuchKey"]);
    }

    [Fact]
    public void Composite_takes_the_first_resource_set_holding_the_key()
    {
        // The array order decides which set wins when several hold a key.
        var localizer = new StringLocalizerComposite([First, Second], CultureInfo.GetCultureInfo("ru"));

        Assert.Equal("Привет", localizer["Greeting"]);
        Assert.Equal("Второй", localizer["OnlySecond"]);
        // The first set holds the key in its neutral resources, which comes before the second
        // set's translation.
        Assert.Equal("First neutral", localizer["OnlyNeutral"]);
        Assert.Equal("NoSuchKey", localizer["NoSuchKey"]);

        // Under the invariant culture only neutral resources apply, so OnlySecond shows Second's
        // neutral text.
        localizer.SetCulture(CultureInfo.InvariantCulture);
        Assert.Equal("Second neutral", localizer["OnlySecond"]);
        Assert.Same(CultureInfo.InvariantCulture, localizer.CurrentCulture);
    }
}
