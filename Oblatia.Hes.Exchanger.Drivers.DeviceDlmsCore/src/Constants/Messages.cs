/*
 * Declares the internal Messages class, which has no members.
 */
using Oblatia.Cloud.Primitives;
using System.Security.Cryptography;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Constants
{
    internal class Messages
    {
    }
}
