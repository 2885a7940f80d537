/*
 * An event that carries a DeviceLibraryExtensionDescription, which the required modifier forces
 * every object initializer to set.
 */
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;

namespace Oblatia.AdminTools.Core.Events;

using Oblatia.AdminTools.DataModel;

public class ExtensionAdded : IAtEvent
{
    public required DeviceLibraryExtensionDescription DeviceLibraryExtensionDescription { get; set; }
}
