/*
 * Extends Group with a read-only link to the DeviceNodeStorage passed to its constructor.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt
{
    public class GroupExt : Group
    {
        public DeviceNodeStorage Node { get; private set; }

        public GroupExt(DeviceNodeStorage node)
        {
            Node = node;
        }
    }
}
