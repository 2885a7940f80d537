/*
 * Ties the day-profile reading reply to the DayProfPassiv setting number and otherwise relies on
 * SmpmUl16bDayProfBaseR for its fields and parsing. Both constructors forward to the base, and
 * Deserialise returns a parsed packet or null.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters
{
    public class SmpmUl16bDayProfPassivR : SmpmUl16bDayProfBaseR, ISmpmPacket<SmpmPacketsUlId>
    {
        public override ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.DayProfPassiv;

        public SmpmUl16bDayProfPassivR(SmpmMeterDayR[] smpmMeterDays, byte dayId1, byte dayId2) : base(smpmMeterDays, dayId1, dayId2)
        {
        }

        public SmpmUl16bDayProfPassivR()
        {
        }

        public new static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            var res = SmpmUl16bDayProfBaseR.CommonDeserialise(in buf, size, out SmpmUl16bDayProfPassivR? packet);
            // A false result and a null packet both become null, so callers check for one failure
            // value.
            if (!res || packet == null)
                return null;
            return packet;
        }
    }
}
