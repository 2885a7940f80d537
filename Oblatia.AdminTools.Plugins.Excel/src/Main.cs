using System.Text;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.PluginSDK.Abstractions;

namespace Oblatia.AdminTools.Plugins.Excel;

/// <summary>
/// What the export and import reach from anywhere: the shell and the core the plugin was given,
/// and the ways they tell the user of errors and warnings.
/// </summary>
public static class Main
{
  public static IShell? Shell { get; internal set; }

  public static AtCore? Core { get; internal set; }

  /// <summary>Shows the error to the user; the caller goes on (it returns after it).</summary>
  public static void ThrowErr(string message, string kind) => _ = ShowMessageWindow(message, MessageType.Error);

  /// <summary>Shows the warning to the user; the caller goes on.</summary>
  public static void ThrowWar(string message, string kind) => _ = ShowMessageWindow(message, MessageType.Warning);

  public static void ExceptionCommonProc(Exception exception) => Shell?.HandleException(exception);

  public static byte[] SvgImageInBytesGet(string svg) => Encoding.UTF8.GetBytes(svg);

  public static Task ShowMessageWindow(string message, MessageType messageType) =>
    Shell?.ShowMessageWindow(message, messageType) ?? Task.CompletedTask;
}
