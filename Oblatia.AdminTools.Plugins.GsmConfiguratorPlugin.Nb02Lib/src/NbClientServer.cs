namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
/// <summary>
/// Two roles: Client is 0 and Server is 1.
/// </summary>
public enum NbClientServer
    {
        Client,
        Server
    }
}
