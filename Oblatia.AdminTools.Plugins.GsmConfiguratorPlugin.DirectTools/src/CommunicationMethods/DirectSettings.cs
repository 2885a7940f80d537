using Oblatia.AdminTools.DataModel;


namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.CommunicationMethods
{
    /// <summary>
    /// Параметры подключения к счетчику
    /// </summary>
  public class DirectSettings
  {
    /// <summary>
    /// Канал, порт
    /// </summary>
    public IAtNetCommChannel Channel { get; set; }

    /// <summary>
    /// Адрес счетчика
    /// </summary>
    public int DirectPort { get; set; }

    /// <summary>
    /// Password passed to OpenDirectCtrl when a direct session is opened.
    /// </summary>
    public string MekPassword { get; set; }
  }
}
