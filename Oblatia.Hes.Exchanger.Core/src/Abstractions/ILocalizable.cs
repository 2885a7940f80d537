using System.Globalization;

namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// Lets a library be switched to another culture.
/// </summary>
public interface ILocalizable
{
    void SetCulture(CultureInfo cultureInfo);
}
