/*
 * An event that holds a DeviceLibraryExtensionDescription; because it is required, every object
 * initializer must assign it.
 */
namespace Oblatia.AdminTools.Core.Events;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;

public class ExtensionRemoved : IAtEvent
{
    public required DeviceLibraryExtensionDescription DeviceLibraryExtensionDescription { get; set; }
}
