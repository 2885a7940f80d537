namespace Oblatia.Cloud.Primitives.Exchange;


/// <summary>
/// ДТО для двухэлементных настроек учета 
/// </summary>
public record TwoElementMeteringSettingsDTO
{
  /// <summary>
  /// Настройки для двухэлементного учета
  /// </summary>
  public Dictionary<TwoElementMeteringSettings, string> Settings { get; }

  /// <param name="settings">Настройки для двухэлементного учета</param>
  public TwoElementMeteringSettingsDTO(Dictionary<TwoElementMeteringSettings, string>? settings = null)
  {
    // A null argument becomes an empty dictionary, so Settings is never null; a given dictionary
    // is stored as is, not copied.
    Settings = settings == null ?
               [] : settings;
  }
}
