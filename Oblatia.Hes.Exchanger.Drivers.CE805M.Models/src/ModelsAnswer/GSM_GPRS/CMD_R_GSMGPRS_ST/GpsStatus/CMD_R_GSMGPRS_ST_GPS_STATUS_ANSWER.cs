/*
 * Decodes a 154-byte GPS status reply made of ten 15-byte UTF-8 text fields followed by a 4-byte
 * DT32 timestamp at offset 150, decoded with a zero offset.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using System.Buffers.Binary;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.GpsStatus
{
    public class CMD_R_GSMGPRS_ST_GPS_STATUS_ANSWER
    {
        public GpsStatus Answer { get; protected set; }

        public CMD_R_GSMGPRS_ST_GPS_STATUS_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;

            // The ten text fields start at offsets stepping by 15, from 0 through 135. They are
            // stored exactly as the device's text with no numeric parsing, so coordinates, date,
            // time, altitude, speed and course must be parsed by whoever reads them.
            Answer = new GpsStatus
            {
                Latitude = UspdTypeConverter.GetStringUTF8(span.Slice(0, 15)),
                LatitudeDirection = UspdTypeConverter.GetStringUTF8(span.Slice(15, 15)),
                Longitude = UspdTypeConverter.GetStringUTF8(span.Slice(30, 15)),
                LongitudeDirection = UspdTypeConverter.GetStringUTF8(span.Slice(45, 15)),
                Date = UspdTypeConverter.GetStringUTF8(span.Slice(60, 15)),
                UtcTime = UspdTypeConverter.GetStringUTF8(span.Slice(75, 15)),
                Altitude = UspdTypeConverter.GetStringUTF8(span.Slice(90, 15)),
                Speed = UspdTypeConverter.GetStringUTF8(span.Slice(105, 15)),
                Course = UspdTypeConverter.GetStringUTF8(span.Slice(120, 15)),
                DiagnosticInfo = UspdTypeConverter.GetStringUTF8(span.Slice(135, 15)),
                StatusFixDateTime = UspdTypeConverter.GetDT32Date(span.Slice(150, 4), TimeSpan.Zero)
            };
        }
    }

    /// <summary>
    /// Holds the decoded GPS fields; every member except StatusFixDateTime is raw text.
    /// </summary>
    public class GpsStatus
    {
        public string Latitude { get; set; }
        public string LatitudeDirection { get; set; }
        public string Longitude { get; set; }
        public string LongitudeDirection { get; set; }
        public string Date { get; set; }
        public string UtcTime { get; set; }
        public string Altitude { get; set; }
        public string Speed { get; set; }
        public string Course { get; set; }
        public string DiagnosticInfo { get; set; }
        public DateTime StatusFixDateTime { get; set; }
    }
}
