namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Protocol settings that a protocol hands to its channel; no protocol fills any yet.
/// </summary>
public class ExchProtSpecialSettings
{
}
