namespace Oblatia.Hes.Exchanger.Core;

/// <summary>
/// Version of a driver library.
/// </summary>
public record CeVersion(int Major, int Minor, int Build)
{
    public override string ToString() => $"{Major}.{Minor}.{Build}";
}
