/*
 * Plain settings holder for a protocol instance: resend count, answer timeout and device address.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21
{
    public class Iec62056_21ProtocolConfig
    {
        public uint ResendCount { get; set; }
        public TimeSpan TimeoutAnswer { get; set; }
        public string AddressDevice { get; set; }
    }
}
