/*
 * Holds a resend count and a wait time as settable values.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm
{
    public class SmpmAuthInfo
    {
        public uint ResendCount { get; set; }
        public TimeSpan WaitTime { get; set; }
    }
}
