/*
 * Invokes a device method by name with loose parameters, either awaited or returning a
 * reference-type result.
 */
namespace Oblatia.AdminTools.DataModel.Common.UILib;

public interface IDeviceCommandInvoker
{
    Task Invoke(string method, params object[] parameters);
    T Invoke<T>(string method, params object[] parameters) where T : class;
}
