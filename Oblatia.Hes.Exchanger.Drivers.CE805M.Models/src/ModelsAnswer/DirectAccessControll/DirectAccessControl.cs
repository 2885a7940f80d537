using System.Collections;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.DirectAccessControll
{
    /// <summary>
    /// Shared session settings for the direct-access channel; both the control request and the
    /// state reply carry them in the same byte order.
    /// </summary>
    public abstract class DirectAccessBase
    {
        public SlaveInterfaceType SlaveInterface { get; set; }

        /// <summary>
        /// Defaults to 30 seconds when an instance is built without decoding a reply.
        /// </summary>
        public ushort Timeout { get; set; } = 30; //В сек – время автоматического закрытия, ожидания следующего запроса на установку сессии или первого байта, после того, как дан запрос на его передачу.Передается в двухбайтном целочисленном формате;
        public ushort ByteToByteInterval { get; set; } // В мс, после того, как прошел первый байт передачи, должен начаться первый байт приема в течение ByteToByteInterval или не прийти вообще. Подобное условие – сигнал к тому, что следует сбросить попытку передачи. Передается в двухбайтном целочисленном формате;

        public override string ToString()
        {
            return
                $"{nameof(SlaveInterface)}: {SlaveInterface} \r\n" +
                $"{nameof(Timeout)}: {Timeout} \r\n" +
                $"{nameof(ByteToByteInterval)}: {ByteToByteInterval} \r\n";
        }
    }

    public class DirectAccessControl : DirectAccessBase
    {
        public DirectAccessControl()
        {          
        }

        /// <summary>
        /// Decodes a control frame: byte 0 is the action, then the slave interface, timeout and
        /// byte-to-byte interval. A Close frame is a single byte, so the rest is not read.
        /// </summary>
        public DirectAccessControl(Memory<byte> buff)
        {
            Action = (InterfaceAction)buff.Span[0];

            // Stop here for Close, because a short Close frame has no bytes 1 to 5 to read.
            if (Action == InterfaceAction.Close)
            {
                return;
            }

            SlaveInterface = (SlaveInterfaceType)buff.Span[1];
            // BitConverter uses the host byte order, so the two bytes are combined the same way
            // GetBytesForWrite splits them.
            Timeout = BitConverter.ToUInt16(buff.Span.Slice(2, 2));
            ByteToByteInterval = BitConverter.ToUInt16(buff.Span.Slice(4, 2));
        }

        public InterfaceAction Action { get; set; }       
        /// <summary>
        /// Builds the frame in the same layout the buffer constructor reads, so the two must change
        /// together. Close produces one byte and any other action produces six.
        /// </summary>
        public IEnumerable<byte> GetBytesForWrite()
        {
            var frame = new List<byte>
            {
                (byte)Action,
            };

            if (Action == InterfaceAction.Close)
            {
                return frame;
            }           
           
            frame.Add((byte)SlaveInterface);
            frame.AddRange(BitConverter.GetBytes(Timeout));
            frame.AddRange(BitConverter.GetBytes(ByteToByteInterval));           
            return frame;
        }
    }
}
