/*
 * Drives a serial-line exchange with an electricity meter using IEC 62056-21-style framing. Every
 * request gets even parity on each byte and is resent up to RequeryAttemptCount more times.
 * Received bytes are collected one at a time and handed to a detector chosen by CommandTypes until
 * a complete, checksum-valid reply is recognised. On success the payload is stripped to its text,
 * and any "ERR" in it becomes a meter error. Sessions go open, baud/mode select, then optional
 * password, then read/write commands, then a break frame. The OpenDirect paths use that sequence
 * to send a direct-connection command that depends on the meter type.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.CommunicationMethods;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;






using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils
{
    /// <summary>
    /// Holds the session settings and the shared stop flag. Every exchange goes through
    /// CommInterface, which must be set before any request or CloseSession is called, or an
    /// exception is thrown.
    /// </summary>
    public class SimpleMek
    {
        const int R_OK = 0;

        /// <summary>
        /// Framing control bytes: SOH opens a command frame, STX and ETX enclose the data, and
        /// ACK/NAK are single-byte replies.
        /// </summary>
        const byte SOH = 0x01;
        const byte STX = 0x02;
        const byte ETX = 0x03;

        const byte ACK = 0x06;
        const byte NAK = 0x15;

        const byte CR = 0x0D;
        const byte LF = 0x0A;

        /// <summary>
        /// Static, so it is shared by every instance and every running exchange; setting it ends
        /// receive loops and retry loops with STOP at their next check.
        /// </summary>
        static public bool IsStop = false;

        char[] splitCharsXX = CreateSplitCharArray().ToArray();

        /// <summary>
        /// Besides the instance defaults, this resets the static TimeOut and RequeryAttemptCount,
        /// so creating any instance changes them for all instances.
        /// </summary>
        public SimpleMek()
        {
            Ident = "";
            Password = "777777";
            TimeOut = 3500;
            RequeryAttemptCount = 3;
        }

        public string Ident { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Milliseconds of silence allowed while waiting for a reply. WaitRequest restarts its
        /// stopwatch on each received byte, so this limits the gap between bytes, not the whole
        /// reply.
        /// </summary>
        public static int TimeOut { get; set; }
        
        /// <summary>
        /// Number of resends after the first send, so the default of 3 gives up to 4 transmissions
        /// of one request.
        /// </summary>
        public static int RequeryAttemptCount { get; set; }
        

        /// <summary>
        /// Selects which reply detector IsAllResive applies, because each request type ends in a
        /// differently shaped answer.
        /// </summary>
        public enum CommandTypes
        {
            READ, WRITE, OPEN, AUTHENTIFICATION, BAUD
        };


        /// <summary>
        /// One parameter name from a reply with its values in order of appearance; built by
        /// GetValues.
        /// </summary>
        public struct Data
        {
            public string Parametr;
            public string[] Values;


            public Data(string Parametr, string[] Values)
            {
                this.Parametr = Parametr;
                this.Values = Values;
            }
        }

        /// <summary>
        /// Port that all reads, writes, baud-rate lookups and error reporting go through.
        /// </summary>
        public SerialInterface CommInterface { get; set; }

        /// <summary>
        /// Returns a new array with parity applied to every byte; the input array is left
        /// unchanged.
        /// </summary>
        public static byte[] AddParity(byte[] buff)
        {
            var res = new byte[buff.Length];
            for (var xx = 0; xx < buff.Length; xx++)
            {
                res[xx] = AddParityToByte(buff[xx]);
            }
            return res;
        }

        /// <summary>
        /// Clears bit 7 of every byte in place and returns the same list instance.
        /// </summary>
        static List<byte> RemoveParity(List<byte> buff)
        {
            for (var xx = 0; xx < buff.Count; xx++)
            {
                buff[xx] &= 0b01111111;
            }
            return buff;
        }

        /// <summary>
        /// Additive checksum, not XOR: adds every byte after the SOH, including STX and ETX, and
        /// skips SOH bytes themselves. Example: SOH 'B' '0' ETX gives 0x42+0x30+0x03 = 0x75. Bytes
        /// before the first SOH are ignored, so a frame without SOH gets 0.
        /// </summary>
        static byte CalcBCC(List<byte> array)
        {
            bool startFlag = false;
            byte res = 0;

            for (var xx = 0; xx < array.Count; xx++)
            {
                if (array[xx] == SOH)
                    startFlag = true;
                else
                {
                    if (startFlag)
                    {
                        res += array[xx];
                    }
                }
            }
            // Only 7 bits are kept because the checksum is sent as a 7-bit character that later
            // gets its own parity bit.
            res &= 0b01111111;
            return res;
        }

        /// <summary>
        /// Accepts a reply whose last byte matches either the 7-bit additive sum or the 7-bit XOR
        /// of the bytes from index 1 through the first ETX. Index 0 (SOH or STX) is left out of the
        /// sum.
        /// </summary>
        static bool CheckBCC(List<byte> array)
        {
            // SOH ... STX ERR  ETX BCC
            //0x01 ... 0x02 0x02 0x03 0x4f
            byte sum = 0;
            byte BCC = 0;
            var xx = 0;
            // Each step advances first and then adds, so the ETX byte itself is included in both
            // sums.
            while (array[xx] != ETX && xx < array.Count)
            {
                xx++;
                sum += array[xx];
                BCC ^= array[xx];
            }
            sum &= 0b01111111;
            BCC &= 0b01111111;
            // Either checksum style is accepted, so replies from meters using additive or XOR
            // checks both pass.
            if (sum == array[array.Count - 1])
            {
                return true;
            }
            else if (BCC == array[array.Count - 1])
            {
                return true;
            }
            else
                return false;
        }

        // 30.05.2022 - доработана для референтов
        static bool CheckBCC1(List<byte> array)
        {
            // SOH ... STX ERR  ETX BCC
            //0x01 ... 0x02 0x02 0x03 0x4f
            byte sumAll = 0;
            byte BCCAll = 0;

            byte sum = 0;
            byte BCC = 0;

            for (var xx = 1; xx < array.Count-1; xx++)
            {
                if (sum == 2)
                {
                    sum = 0;
                    BCC = 0;
                }
                else
                {
                    sum += array[xx];
                    BCC ^= array[xx];
                }
            }

            sum &= 0b01111111;
            BCC &= 0b01111111;

            if (sum == array[array.Count - 1])
            {
                return true;
            }
            else if (BCC == array[array.Count - 1])
            {
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Counts the set bits of the 7-bit character and sets bit 7 when the count is odd, giving
        /// even parity overall. Example: 'A' 0x41 has two set bits and stays 0x41; 'C' 0x43 has
        /// three and becomes 0xC3.
        /// </summary>
        static byte AddParityToByte(byte val)
        {
            var count = 0;
            var value = val;

            for (var xx = 0; xx < 8; xx++)
            {
                count += value & 0x01;
                value >>= 1;
            }

            return count % 2 > 0 ? (byte)(val | 0x80) : val;
        }

        static List<char> CreateSplitCharArray()
        {
            var res = new List<char>();

            for (var xx = 0; xx < 32; xx++)
            {
                if (xx != CR && xx != LF)
                    res.Add((char)xx);
            }

            return res;
        }


        /// <summary>
        /// Detects the end of a reply to a W1 frame. A bare ACK or NAK ends it. A framed reply is
        /// complete once a byte follows ETX; it is then reduced to the text between STX and ETX. If
        /// no complete frame shows up within 50 bytes, the result is ERR_RECOVER.
        /// </summary>
        private static RESIVE_RESULTS FindEndWriteRequest(ref List<byte> bytes)
        {
            int start = bytes.IndexOf(STX);
            int end = bytes.IndexOf(ETX);
            int ack = bytes.IndexOf(ACK);

            if (start < 0 && end < 0 && ack >= 0) //пустые данные ACK -> STOP
                return RESIVE_RESULTS.OK;

            int nak = bytes.IndexOf(NAK);

            if (start < 0 && end < 0 && nak >= 0) //пустые данные NAK -> STOP
                return RESIVE_RESULTS.NAK;

            // Because this runs after every received byte, the first time the count reaches end+2
            // is when the BCC byte has just arrived.
            if (start >= 0 && end > start && bytes.Count >= end + 2)
            {
                if (!CheckBCC(bytes))
                    return RESIVE_RESULTS.INVALID_BCC;

                // Leading bytes before STX are dropped so that the three removals below leave only
                // the payload.
                bytes.RemoveRange(0, start);

                start = bytes.IndexOf(STX);
                end = bytes.IndexOf(ETX);

                // Removal order runs from the highest index down (BCC, then ETX, then STX) so the
                // earlier indices stay valid.
                bytes.RemoveAt(end + 1);
                bytes.RemoveAt(end);
                bytes.RemoveAt(start);

                return RESIVE_RESULTS.OK;
            }
            else if (bytes.Count < 50) return RESIVE_RESULTS.WAITE;
            else return RESIVE_RESULTS.ERR_RECOVER;
        }


        /// <summary>
        /// Detects the end of a reply to the P1 password frame. A bare ACK or NAK ends it. The
        /// meter's own break frame SOH B0 ETX 0x75 means the password was refused. A data frame
        /// without SOH is checked and stripped like a read reply. Anything else waits up to 50
        /// bytes, then gives ERR_RECOVER.
        /// </summary>
        private static RESIVE_RESULTS FindEndPasswordRequest(ref List<byte> bytes)
        {
            int soh = bytes.IndexOf(SOH);
            int start = bytes.IndexOf(STX);
            int end = bytes.IndexOf(ETX);
            int ack = bytes.IndexOf(ACK);

            if (soh < 0 && start < 0 && end < 0 && ack >= 0) //пустые данные ACK -> STOP
                return RESIVE_RESULTS.OK;

            int nak = bytes.IndexOf(NAK);

            if (soh < 0 && start < 0 && end < 0 && nak >= 0) //пустые данные NAK -> STOP
                return RESIVE_RESULTS.NAK;

            if (soh >= 0 && bytes.Count >= soh + 5 && bytes[soh + 1] == 66 && bytes[soh + 2] == 48 && bytes[soh + 3] == 0x03 && bytes[soh + 4] == 0x75)       // SOHB0ETX-> STOP - no password
                return RESIVE_RESULTS.INVALID_PASSWORD;


            // 1 1  2 2 3 4 5 6 3 7  8
            //01 42 31 02 28 29 03 64 0d 0a INVALID_BCC
            //01 42 31 02 30 03 31 0d 0a INVALID_BCC

            if (soh < 0 && start >= 0 && end > start)
            {
                // Only an exact end+2 length counts as complete; more bytes after the BCC leave
                // this returning WAITE until the 50-byte limit no longer applies here and the
                // caller times out.
                if (bytes.Count == end + 2)
                {
                    if (!CheckBCC(bytes))
                        return RESIVE_RESULTS.INVALID_BCC;

                    bytes.RemoveRange(0, start);

                    start = bytes.IndexOf(STX);
                    end = bytes.IndexOf(ETX);

                    bytes.RemoveAt(end + 1);
                    bytes.RemoveAt(end);
                    bytes.RemoveAt(start);

                    return RESIVE_RESULTS.OK;
                }
                else
                    return RESIVE_RESULTS.WAITE;
            }
            else if (bytes.Count < 50) return RESIVE_RESULTS.WAITE;
            else return RESIVE_RESULTS.ERR_RECOVER;
        }


        /// <summary>
        /// Waits for an STX…ETX frame followed by one BCC byte, checks it and strips it to the
        /// payload. It has no byte limit, so only the caller's timeout ends a reply that never
        /// completes.
        /// </summary>
        private static RESIVE_RESULTS Find_STX_ERR_ETX_BCC(ref List<byte> bytes)
        {
            int start = bytes.IndexOf(STX);
            int end = bytes.IndexOf(ETX);

            if (start < 0 || end < 0)
                return RESIVE_RESULTS.WAITE;

            // A byte count beyond end+2 never matches again, so an over-long reply waits until the
            // inactivity timeout.
            if (bytes.Count == end + 2)
            {
                if (!CheckBCC(bytes))
                    return RESIVE_RESULTS.INVALID_BCC;

                bytes.RemoveRange(0, start);

                start = bytes.IndexOf(STX);
                end = bytes.IndexOf(ETX);

                bytes.RemoveAt(end + 1);
                bytes.RemoveAt(end);
                bytes.RemoveAt(start);

                return RESIVE_RESULTS.OK;
            }
            else
                return RESIVE_RESULTS.WAITE;
        }

        /// <summary>
        /// Recognises a complete SOH…STX…ETX BCC frame, or a NAK when no frame has started. A valid
        /// frame is returned as OK without removing the framing bytes.
        /// </summary>
        private static RESIVE_RESULTS Find_SOH_STX_ETX_BCC(ref List<byte> bytes)
        {
            int soh = bytes.IndexOf(SOH);
            int start = bytes.IndexOf(STX);
            int end = bytes.IndexOf(ETX);

            int nak = bytes.IndexOf(NAK);

            if (soh < 0 && start < 0 && nak >= 0)
                return RESIVE_RESULTS.NAK;

            if (soh < 0 && start < 0 && end < 0 && nak < 0 && bytes.Count < 50)
                return RESIVE_RESULTS.WAITE;

            if (soh < 0 || start < 0 || end < 0)
                return RESIVE_RESULTS.WAITE;

            if (bytes.Count == end + 2)
            {
                if (!CheckBCC(bytes))
                    return RESIVE_RESULTS.INVALID_BCC;

                // The list keeps the framing bytes, so the resulting text still contains the SOH,
                // command and STX/ETX characters.
                return RESIVE_RESULTS.OK;
            }

            return RESIVE_RESULTS.WAITE;
        }

        /// <summary>
        /// Detects the end of a reply to an R1 read. A NAK with no frame ends it. An STX…ETX frame
        /// becomes complete once one BCC byte follows; the BCC is checked and the frame is stripped
        /// to its payload, such as "MODEL(820)".
        /// </summary>
        private static RESIVE_RESULTS FindEndReadRequest(ref List<byte> bytes)
        {
            int start = bytes.IndexOf(STX);
            int end = bytes.IndexOf(ETX);

            int nak = bytes.IndexOf(NAK);

            if (start < 0 && end < 0 && nak >= 0) //пустые данные NAK -> STOP
                return RESIVE_RESULTS.NAK;

            // Once STX and ETX are seen, the 50-byte limit below no longer applies, so a long but
            // unfinished frame waits rather than failing.
            if (start >= 0 && end > 0)
            {
                if (bytes.Count == end + 2)
                {
                    if (!CheckBCC(bytes))
                        return RESIVE_RESULTS.INVALID_BCC;

                    bytes.RemoveRange(0, start);

                    start = bytes.IndexOf(STX);
                    end = bytes.IndexOf(ETX);

                    bytes.RemoveAt(end + 1);
                    bytes.RemoveAt(end);
                    bytes.RemoveAt(start);

                    return RESIVE_RESULTS.OK;
                }
                else return RESIVE_RESULTS.WAITE;
            }

            // Without any frame, 50 bytes of unrecognised data stop the wait with ERR_RECOVER
            // instead of waiting for the timeout.
            if (bytes.Count >= 50) return RESIVE_RESULTS.ERR_RECOVER;

            return RESIVE_RESULTS.WAITE;
        }


        /// <summary>
        /// Detects the identification reply, which starts with '/' and ends with CR LF. Bytes
        /// before the first '/' are discarded, so the list then starts at '/'. If no '/' arrives,
        /// the result stays WAITE until the timeout.
        /// </summary>
        private static RESIVE_RESULTS FindEndOpenRequest(ref List<byte> bytes)
        {
            var res = RESIVE_RESULTS.WAITE;

            var index = bytes.IndexOf(0x2F);

            // After this trim, the '/' is at index 0, so the CR and LF checks below only need to
            // find positions above 0.
            if(index > 0)
            {
                bytes.RemoveRange(0, index);
                index = 0;
            }

            if (index >= 0)
            {
                var cr = bytes.IndexOf(0x0D);
                var lf = bytes.IndexOf(0x0A);

                // Only the presence of both CR and LF is checked, not their order or that they are
                // at the end.
                if (cr > 0 && lf > 0)
                    res = RESIVE_RESULTS.OK;
            }

            return res;
        }


        //01 42 30 03 75 
        //01 42 31 02 3F 21 03 6F 

        public static RESIVE_RESULTS IsAllResive(ref List<byte> bytes, CommandTypes cmd)
        {
            // Called after each received byte with the accumulated list; a result other than WAITE
            // ends the receive loop. On OK, most detectors have already reduced the list to the
            // payload in place.
            var res = RESIVE_RESULTS.OK;

            switch (cmd)
            {
                case CommandTypes.OPEN:
                    res = FindEndOpenRequest(ref bytes);
                    break;

                case CommandTypes.BAUD:
                    // The baud/mode-select reply is accepted as a full SOH frame first; if that is
                    // still incomplete, a frame without SOH is tried, which also covers an STX
                    // "ERR" reply.
                    res = Find_SOH_STX_ETX_BCC(ref bytes);
                    if (res == RESIVE_RESULTS.WAITE)
                        return Find_STX_ERR_ETX_BCC(ref bytes);
                    break;

                case CommandTypes.AUTHENTIFICATION:
                    res = FindEndPasswordRequest(ref bytes);
                    break;

                case CommandTypes.WRITE:
                    res = FindEndWriteRequest(ref bytes);
                    break;

                case CommandTypes.READ:
                    res = FindEndReadRequest(ref bytes);
                    break;
            }

            return res;
        }


        //A       K     S   T       X     E    T   X     B     C     C
        //2 0x41 0x4b 0x53 0x54 0x02 0x45 0x54 0x03 0x41
        //A       K     S     T     S     T     X     E     R     R     E     T     X     B     C     C
        //2 0x41 0x4b 0x53 0x54 0x53 0x54 0x02 0x45 0x52 0x52 0x45 0x54 0x03 0x41
        private async Task<RESIVE_RESULTS> WaitRequest(CommandTypes cmd, ExchangeResult result, CancellationToken token)
        {
            // Reads one byte at a time into a list until the detector for cmd reports an outcome,
            // the silence limit TimeOut passes, a read error occurs, or a stop is requested. On OK
            // the payload becomes result.GetString, and text containing "ERR" is turned into
            // METER_ERROR.
            if (CommInterface == null) throw (new Exception("CommInterface not defined (is null)"));

            RESIVE_RESULTS res = RESIVE_RESULTS.OK;
            var bytes = new List<byte>(1024);
            var timeElapsed = new Stopwatch();

            timeElapsed.Start();

            try
            {
                while (true)
                {
                    if (IsStop) return RESIVE_RESULTS.STOP;

                    if (token.IsCancellationRequested)
                        return RESIVE_RESULTS.STOP;

                    byte val = 0;
                    // A TIME_OUT from ReadByte only means no byte was available yet; the overall
                    // limit is decided below from the stopwatch.
                    res = await CommInterface.ReadByte(result, token);
                    val = result.ReadedByte;

                    if (res == RESIVE_RESULTS.ERROR)
                    {
                        result.Result = false;
                        return RESIVE_RESULTS.ERROR;
                    }
                    else if (res == RESIVE_RESULTS.TIME_OUT)
                    {
                        // The stopwatch is restarted after every received byte, so this triggers
                        // only after TimeOut ms without any byte.
                        if (timeElapsed.ElapsedMilliseconds >= TimeOut)
                        {
                            result.Result = false;
                            return RESIVE_RESULTS.TIME_OUT;
                        }
                        else
                        {
                            // Blocks the current thread for 30 ms between empty polls instead of
                            // yielding it.
                            Thread.Sleep(30);
                        }
                    }
                    else
                    {
                        // Parity is stripped before detection so that the control-byte comparisons
                        // in the detectors match.
                        val &= 0b01111111;
                        bytes.Add(val);

                        res = IsAllResive(ref bytes, cmd);

                        if (res == RESIVE_RESULTS.WAITE)
                        {
                            // More than 15 zero bytes with no recognised frame are treated as a
                            // silent line and reported as TIME_OUT.
                            if (bytes.All((x) => { return x == 0; }) && bytes.Count > 15)
                            {
                                result.Result = false;
                                return RESIVE_RESULTS.TIME_OUT;
                            }
                        }

                        timeElapsed.Restart();

                        if (res != RESIVE_RESULTS.WAITE) break;
                    }
                }

                if (res == RESIVE_RESULTS.OK)
                {
                    if (bytes.Count > 0)
                    {
                        result.GetString = Encoding.ASCII.GetString(RemoveParity(bytes).ToArray(), 0, bytes.Count);

                        if (result.GetString.Contains("ERR"))
                        {
                            result.Error = result.GetString;
                            result.Result = false;
                            return RESIVE_RESULTS.METER_ERROR;
                        }
                    }
                }

                // Also reached for NAK, INVALID_BCC, INVALID_PASSWORD and ERR_RECOVER, so callers
                // must check the returned code and not only Result.
                result.Result = true;
                return res;
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
                result.Result = false;
                return RESIVE_RESULTS.ERROR;
            }
        }

        /// <summary>
        /// Sends the parity-applied request and waits for its reply, resending on TIME_OUT, NAK,
        /// INVALID_BCC, METER_ERROR or a token-based STOP. It returns at once on OK, ERROR,
        /// ERR_RECOVER, INVALID_PASSWORD, a failed write or the static stop flag.
        /// </summary>
        private async Task<RESIVE_RESULTS> ExecuteReuqest(CommandTypes cmd, List<byte> request, ExchangeResult callbackResult, CancellationToken token)
        {

            if (CommInterface == null) throw (new Exception("CommInterface not defined (is null)"));

            var result = callbackResult.Result;
            RESIVE_RESULTS res = RESIVE_RESULTS.OK;

            // Parity is applied once outside the loop, so every resend transmits the same bytes.
            byte[] sendBuffer = AddParity(request.ToArray());

            // Runs RequeryAttemptCount + 1 times; with the default of 3, a request is sent at most
            // 4 times.
            for (int xx = 0; xx <= RequeryAttemptCount; xx++)
            {
                if (IsStop) return RESIVE_RESULTS.STOP;

                await CommInterface.Write(sendBuffer, 0, sendBuffer.Length, callbackResult, token);

                if (!callbackResult.Result) return RESIVE_RESULTS.ERROR;

                res = await WaitRequest(cmd, callbackResult, token);


                if (IsStop) return RESIVE_RESULTS.STOP;
                



                // These outcomes are final and are not retried; ERR_RECOVER in particular means
                // data did arrive but could not be framed.
                if (res == RESIVE_RESULTS.ERR_RECOVER) return res;
                if (res == RESIVE_RESULTS.INVALID_PASSWORD) return res;
                if (res == RESIVE_RESULTS.ERROR || res == RESIVE_RESULTS.OK) return res;
            }

            if (res == RESIVE_RESULTS.WAITE)
                return RESIVE_RESULTS.ERR_RECOVER;
            else
                return res;
        }

        /// <summary>
        /// Sends the sign-on request "/?" + ident + "!\r\n" and waits for the '/'…CR LF
        /// identification. It also stores the protocol baud character for the current port rate in
        /// callbackResult.Baud, for BaudCmd to use.
        /// </summary>
        private async Task<RESIVE_RESULTS> OpenCmd(string ident, ExchangeResult callbackResult, CancellationToken token)
        {
            string recived = "";
            string cmdstr = "/?" + ident + "!\r\n";
            // Port rates not listed below keep "5", the character for 9600. Example: a 19200 port
            // gives "6".
            callbackResult.Baud = "5";

            switch (CommInterface.BaudRate)
            {
                case 300:
                    callbackResult.Baud = "0";
                    break;
                case 600:
                    callbackResult.Baud = "1";
                    break;
                case 1200:
                    callbackResult.Baud = "2";
                    break;
                case 2400:
                    callbackResult.Baud = "3";
                    break;
                case 4800:
                    callbackResult.Baud = "4";
                    break;
                case 9600:
                    callbackResult.Baud = "5";
                    break;
                case 19200:
                    callbackResult.Baud = "6";
                    break;
                case 38400:
                    callbackResult.Baud = "7";
                    break;
                case 57600:
                    callbackResult.Baud = "8";
                    break;
                case 115200:
                    callbackResult.Baud = "9";
                    break;
            }

            byte[] openCmd = Encoding.ASCII.GetBytes(cmdstr);
            var res = await ExecuteReuqest(CommandTypes.OPEN, openCmd.ToList(), callbackResult, token);

            // On a meter error, a break frame is sent to reset the meter and the sign-on is tried
            // once more.
            if (res == RESIVE_RESULTS.METER_ERROR)
            {
                await CloseSession();
                res = await ExecuteReuqest(CommandTypes.OPEN, openCmd.ToList(), callbackResult, token);
            }



            if (res != RESIVE_RESULTS.OK) return res;

            if (recived.Length > 4)
            {
                callbackResult.Baud = recived[4].ToString();
            }

            return RESIVE_RESULTS.OK;
        }

        /// <summary>
        /// Sends the option-select message ACK, '0', the baud character, '1', CR, LF, and waits for
        /// the meter's answer. The ident argument is not used in the message.
        /// </summary>
        private async Task<RESIVE_RESULTS> BaudCmd(string ident, string baud, ExchangeResult callbackResult, CancellationToken token)
        {

            byte[] writeCmd;
            string cmd;
            


            // Example: baud "5" gives the bytes 06 30 35 31 0D 0A before parity.
            cmd = string.Format("{0}{1}{2}{3}\r\n", (char)ACK, 0, baud, 1);

            writeCmd = Encoding.ASCII.GetBytes(cmd);

            RESIVE_RESULTS res = await ExecuteReuqest(CommandTypes.BAUD, writeCmd.ToList(), callbackResult, token);

            if (res == RESIVE_RESULTS.OK)
            {
                if (callbackResult.GetString.Contains("ERR"))
                {
                    callbackResult.Error = callbackResult.GetString;
                    callbackResult.Result = false;
                    return RESIVE_RESULTS.METER_ERROR;
                }
                else
                {
                    return RESIVE_RESULTS.OK;
                }
            }
            else
            {
                // Every result other than OK, including METER_ERROR, ends the session with a break
                // frame before it is returned.
                await CloseSession();
                return res;
            }
        }

        /// <summary>
        /// Sends the password frame SOH "P1" STX "(password)" ETX BCC. Communication failures end
        /// the session with a break. INVALID_PASSWORD is returned without a break, because the
        /// meter has already sent its own.
        /// </summary>
        private async Task<RESIVE_RESULTS> AuthCmd(string password, ExchangeResult callbackResult, CancellationToken token)
        {
            //01 42 31 02 28 31 32 33 34 35 36 37 29 03 49
            //01 42 31 02 32 31 32 33 34 35 36 37 03 43
            List<byte> buff = new List<byte>();


            buff.Clear();
            buff.Add(SOH);
            buff.AddRange(Encoding.ASCII.GetBytes("P1"));
            buff.Add(STX);
            buff.AddRange(Encoding.ASCII.GetBytes("(" + password + ")"));
            buff.Add(ETX);
            buff.Add(CalcBCC(buff));


            RESIVE_RESULTS res = await ExecuteReuqest(CommandTypes.AUTHENTIFICATION, buff, callbackResult, token);

            // METER_ERROR and INVALID_PASSWORD are not in this list, so they return without a
            // break frame.
            if (res == RESIVE_RESULTS.NAK || res == RESIVE_RESULTS.INVALID_BCC || res == RESIVE_RESULTS.TIME_OUT || res == RESIVE_RESULTS.ERR_RECOVER || res == RESIVE_RESULTS.STOP)
            {
                await CloseSession();
                return res;
            }

            return res;
        }

        /// <summary>
        /// Runs the full session-opening sequence and passes any result other than OK, with the
        /// error text, to CommInterface.RecognizeResult.
        /// </summary>
        public async Task OpenSession(string ident, string password, ExchangeResult callbackResult, CancellationToken token)
        {
            var res = await _OpenSession(ident, password, callbackResult, token);
            
            if (res != RESIVE_RESULTS.OK)
                CommInterface.RecognizeResult(res, callbackResult.Error);
        }

        
        /// <summary>
        /// Same as OpenSession, but drives _OpenSessionCtrl; used by OpenDirectCtrl.
        /// </summary>
        public async Task OpenSessionCtrl(string ident, string password, ExchangeResult callbackResult, CancellationToken token)
        {
            var res = await _OpenSessionCtrl(ident, password, callbackResult, token);
            
            if (res != RESIVE_RESULTS.OK)
                CommInterface.RecognizeResult(res, callbackResult.Error);
        }

        /// <summary>
        /// Follows the same steps as _OpenSession: sign-on, baud/mode select, one full repeat after
        /// a meter error, then password if one is given.
        /// </summary>
        private async Task<RESIVE_RESULTS> _OpenSessionCtrl(string ident, string password, ExchangeResult callbackResult, CancellationToken token)
        {
            var res = await OpenCmd(ident, callbackResult, token);

            if (res != RESIVE_RESULTS.OK) return res;

            // callbackResult.Baud was filled in by OpenCmd, so these two calls must stay in this
            // order.
            res = await BaudCmd(ident, callbackResult.Baud, callbackResult, token);

            // BaudCmd has already sent a break for METER_ERROR; the whole sign-on and mode select
            // are repeated once, and a second failure is returned as is.
            if (res == RESIVE_RESULTS.METER_ERROR)
            {
                await CloseSession();
                res = await OpenCmd(ident, callbackResult, token);
                if (res != RESIVE_RESULTS.OK) return res;

                res = await BaudCmd(ident, callbackResult.Baud, callbackResult, token);
            }

            if (res != RESIVE_RESULTS.OK) return res;
            // An empty or null password skips authentication, leaving the session open without P1.
            if (!string.IsNullOrEmpty(password))
                return (await AuthCmd(password, callbackResult, token));

            return res;
        }

        /// <summary>
        /// Opens a session: sign-on, then baud/mode select with the baud character OpenCmd stored,
        /// repeating both once after a meter error, then P1 authentication when a password is
        /// given.
        /// </summary>
        private async Task<RESIVE_RESULTS> _OpenSession(string ident, string password, ExchangeResult callbackResult, CancellationToken token)
        {
            var res = await OpenCmd(ident, callbackResult, token);

            if (res != RESIVE_RESULTS.OK) return res;

            res = await BaudCmd(ident, callbackResult.Baud, callbackResult, token);

            if (res == RESIVE_RESULTS.METER_ERROR)
            {
                await CloseSession();
                res = await OpenCmd(ident, callbackResult, token);
                if (res != RESIVE_RESULTS.OK) return res;

                res = await BaudCmd(ident, callbackResult.Baud, callbackResult, token);
            }

            if (res != RESIVE_RESULTS.OK) return res;
            if (!string.IsNullOrEmpty(password))
                return (await AuthCmd(password, callbackResult, token));

            return res;
        }

        //SOH R 1 STX() ETX [p] //0x02 0x17(empty string READ) 0x03 [0x38]
        //SOH R 1 STX 0x02 SCSD() ETX n(bcc)
        //SOH R 1 STX 0x02 DIREC(600) ETX n(bcc)


        private async Task<RESIVE_RESULTS> _Read(string cmd, bool needStopByError, ExchangeResult callbackResult, CancellationToken token)
        {
            // Builds SOH "R1" STX cmd ETX BCC, where cmd is a full query such as "MODEL()". The
            // reply payload ends up in callbackResult.GetString.
            List<byte> buff = new List<byte>();

            buff.Clear();
            buff.Add(SOH);
            buff.AddRange(Encoding.ASCII.GetBytes("R1"));
            buff.Add(STX);
            buff.AddRange(Encoding.ASCII.GetBytes(cmd));
            buff.Add(ETX);
            buff.Add(CalcBCC(buff));

            RESIVE_RESULTS res = await ExecuteReuqest(CommandTypes.READ, buff, callbackResult, token);

            // With needStopByError, a meter error also ends the session; without it, the session
            // stays open so the caller can go on after a rejected command.
            if (needStopByError)
            {
                if (res == RESIVE_RESULTS.METER_ERROR)
                {
                    await CloseSession();
                    return res;
                }
            }

            // Communication failures always end the session with a break frame, whatever
            // needStopByError says.
            if (res == RESIVE_RESULTS.NAK || res == RESIVE_RESULTS.INVALID_BCC || res == RESIVE_RESULTS.TIME_OUT || res == RESIVE_RESULTS.ERR_RECOVER || res == RESIVE_RESULTS.STOP)
            {
                await CloseSession();
                return res;
            }

            return res;
        }


        /// <summary>
        /// Builds SOH "W1" STX cmd ETX BCC, where cmd carries the value, such as "DIREC(10)". It
        /// uses the same session-closing rules as _Read. A bare ACK reply counts as success.
        /// </summary>
        private async Task<RESIVE_RESULTS> _Write(string cmd, bool needStopByError, ExchangeResult callbackResult, CancellationToken token)
        {
            List<byte> buff = new List<byte>();

            buff.Clear();
            buff.Add(SOH);
            buff.AddRange(Encoding.ASCII.GetBytes("W1"));
            buff.Add(STX);
            buff.AddRange(Encoding.ASCII.GetBytes(cmd));
            buff.Add(ETX);
            buff.Add(CalcBCC(buff));

            RESIVE_RESULTS res = await ExecuteReuqest(CommandTypes.WRITE, buff, callbackResult, token);
            if (needStopByError)
            {
                if (res == RESIVE_RESULTS.METER_ERROR)
                {
                    await CloseSession();
                    return res;
                }
            }

            if (res == RESIVE_RESULTS.NAK || res == RESIVE_RESULTS.INVALID_BCC || res == RESIVE_RESULTS.TIME_OUT || res == RESIVE_RESULTS.ERR_RECOVER || res == RESIVE_RESULTS.STOP)
            {
                await CloseSession();
                return res;
            }

            return res;
        }

        /// <summary>
        /// Public read; any result other than OK is passed with its error text to
        /// CommInterface.RecognizeResult.
        /// </summary>
        public async Task Read(string cmd, bool needStopByError, ExchangeResult callbackResult, CancellationToken token)
        {
            var res = await _Read(cmd, needStopByError, callbackResult, token);

            if (res != RESIVE_RESULTS.OK)
                CommInterface.RecognizeResult(res, callbackResult.Error);
        }

        /// <summary>
        /// Public write; any result other than OK is passed with its error text to
        /// CommInterface.RecognizeResult.
        /// </summary>
        public async Task Write(string cmd, bool needStopByError, ExchangeResult callbackResult, CancellationToken token)
        {
            var res = await _Write(cmd, needStopByError, callbackResult, token);

            if (res != RESIVE_RESULTS.OK)
                CommInterface.RecognizeResult(res, callbackResult.Error);
        }

        /// <summary>
        /// Returns "OK" or the error text instead of reporting through an ExchangeResult. Only when
        /// rlyStopByError is set are failures also passed to RecognizeResult.
        /// </summary>
        public async Task<string> Write(string cmd, bool needStopByError, bool rlyStopByError, CancellationToken token)
        {
            ExchangeResult callbackResult = new ExchangeResult();
            var res = await _Write(cmd, needStopByError, callbackResult, token);

            if (rlyStopByError)
            {
                if (res != RESIVE_RESULTS.OK)
                {
                    CommInterface.RecognizeResult(res, callbackResult.Error);
                    return callbackResult.Error;
                }
                return "OK";
            }

            if (res != RESIVE_RESULTS.OK)
                return callbackResult.Error;

            return "OK";
        }

        /// <summary>
        /// Reports METER_WITHOUT_GSM for a type string containing "303" or "301" that contains
        /// neither "v11.8" nor "v12". Other types pass silently.
        /// </summary>
        private void Check303Vers(string cetype)
        {
            if (cetype.Contains("303") | cetype.Contains("301")) 
            {
                if (!cetype.Contains("v11.8") & !cetype.Contains("v12"))
                {
                    CommInterface.RecognizeResult(RESIVE_RESULTS.METER_WITHOUT_GSM, "");
                }
            }
        }

        /// <summary>
        /// Reads MODEL, reports a meter without GSM when the checked bit is set, and then writes
        /// DIREC with timeDirect and closes the session.
        /// </summary>
        private async Task OpenDirect304(int timeDirect, CancellationToken token)
        {
            ExchangeResult answer = new ExchangeResult();

            await Read("MODEL()", true, answer, token);

            // Here the MODEL value is read as hex, and bit 0x100 marks a meter without GSM.
            if ((int.Parse(GetOneValue(answer.GetString), NumberStyles.HexNumber) & 0x100) > 0)
            {
                await CloseSession();
                CommInterface.RecognizeResult(RESIVE_RESULTS.METER_WITHOUT_GSM, "");
            }

            // Runs even after METER_WITHOUT_GSM was reported, unless RecognizeResult ends the flow
            // itself.
            await Write(string.Format("DIREC({0})", timeDirect), true, answer, token);
            await CloseSession();
        }

        /// <summary>
        /// Sends a direct-connection command whose value packs the port number and time with two
        /// flag bits. It falls back to CMDDI when VPPCO is refused, and closes the session at the
        /// end.
        /// </summary>
        private async Task OpenDirectDLMS(Scsd skop, int portNumber, int timeDirect, CancellationToken token)
        {
            ExchangeResult answer = new ExchangeResult();

            // A port number of 0 means the port is derived from the meter's SCSD and MODEL values.
            if (portNumber == 0)
                portNumber = GetPortNumberForSpds(skop, token);

            // Value = port << 8 plus timeDirect plus 0xC000, written in upper-case hex. Example:
            // port 2, time 10 gives 0x200 + 0x0A + 0xC000 = 0xC20A, so "VPPCO(C20A)". The time
            // only stays in the low byte while it is below 256.
            var str = string.Format("VPPCO({0:X})", (portNumber << 8) + timeDirect + 0x8000 + 0x4000);
            var res = await _Write(str, false, answer, token);

            // Meters that answer ERR12 or ERR17 to VPPCO get the same value sent through CMDDI;
            // any other failure closes the session and is raised.
            if (res != RESIVE_RESULTS.OK)
            {
                if (answer.Error.Contains("ERR12"))
                {
                    str = string.Format("CMDDI({0:X})", (portNumber << 8) + timeDirect + 0x8000 + 0x4000);
                    await Write(str, true, answer, token);
                }
                else if (answer.Error.Contains("ERR17"))
                {
                    str = string.Format("CMDDI({0:X})", (portNumber << 8) + timeDirect + 0x8000 + 0x4000);
                    await Write(str, true, answer, token);
                }
                else
                {
                    await CloseSession();
                    CommInterface.RecognizeResult(res, answer.Error);
                }
            }

            await CloseSession();
        }

        /// <summary>
        /// Sends only CMDDI with the same packed value as OpenDirectDLMS, using the SCSD-only port
        /// choice. It ends with the break plus "+++" close.
        /// </summary>
        private async Task OpenDirectDLMSOnlyCMDDI(Scsd skop, int portNumber, int timeDirect, CancellationToken token)
        {
            ExchangeResult answer = new ExchangeResult();

            if (portNumber == 0)
                portNumber = GetPortNumberForSpdsCtrl(skop, token);

            var str = string.Format("CMDDI({0:X})", (portNumber << 8) + timeDirect + 0x8000 + 0x4000);
            await Write(str, true, answer, token);
            await CloseSessionCtrl();
        }

        /// <summary>
        /// Opens a session, checks the meter type reported at sign-on, and sends the
        /// direct-connection command for that type. Type "304" uses DIREC; other types read SCSD_
        /// and use VPPCO or CMDDI.
        /// </summary>
        public async Task OpenDirect(string ident, string password, int portNumber, int timeDirect, CancellationToken token)
        {
            ExchangeResult answer = new ExchangeResult();
            await OpenSession(ident, password, answer, token);
            // answer.CeType is expected to be filled in by the session exchange; it is read here
            // with no null check.
            Check303Vers(answer.CeType);

            if (answer.CeType.Contains("304"))
            {
                await OpenDirect304(timeDirect, token);
                return;
            }

            // The first value of the SCSD_ reply is parsed into an Scsd, whose V2 text picks the
            // port in GetPortNumberForSpds.
            await Read("SCSD_()", true, answer, token);
            var skop = Scsd.CreateScsd(GetOneValue(answer.GetString));
            var version = skop.V2.ToString();
            if (!(version.Contains("303")) || !(version.Contains("304")))
                await OpenDirectDLMS(skop, portNumber, timeDirect, token);
            else
                CommInterface.RecognizeResult(RESIVE_RESULTS.METER_WITHOUT_GSM, "");
        }

        /// <summary>
        /// Same flow as OpenDirect, but the session is opened through OpenSessionCtrl, and non-304
        /// meters get CMDDI only, followed by the "+++" close.
        /// </summary>
        public async Task OpenDirectCtrl(string ident, string password, int portNumber, int timeDirect, CancellationToken token)
        {
            ExchangeResult answer = new ExchangeResult();
            await OpenSessionCtrl(ident, password, answer, token);
            Check303Vers(answer.CeType);

            if (answer.CeType.Contains("304"))
            {
                await OpenDirect304(timeDirect, token);
                return;
            }

            await Read("SCSD_()", true, answer, token);
            var skop = Scsd.CreateScsd(GetOneValue(answer.GetString));

            var version = skop.V2.ToString();
            if (!(version.Contains("303")) || !(version.Contains("304")))
                await OpenDirectDLMSOnlyCMDDI(skop, portNumber, timeDirect, token);
            else
                CommInterface.RecognizeResult(RESIVE_RESULTS.METER_WITHOUT_GSM, "");


        }

        /// <summary>
        /// Chooses the port number from the SCSD V2 text and the MODEL bits. Type 307 or 208 gives
        /// 3 if MODEL bit 11 is set, else 1. For other types, MODEL bit 0x20 leads to the same
        /// bit-11 test, otherwise the result is 2.
        /// </summary>
        private int GetPortNumberForSpds(Scsd skop, CancellationToken token)
        {
            ExchangeResult answer = new ExchangeResult();
            var port = 0;

            var tt = skop.V2.ToString();

            if (tt.Contains("307") || tt.Contains("208"))
            {
                // Blocks on the async read with Wait, because this method is synchronous.
                this.Read("MODEL()", true, answer, token).Wait();
                if (IsChangeModul(uint.Parse(GetOneValue(answer.GetString), NumberStyles.HexNumber)))
                    port = 3;
                else
                    port = 1;
            }
            else
            {
                this.Read("MODEL()", true, answer, token).Wait();
                // Example: MODEL "820" is hex 0x820, so bit 0x20 is set, and bit 11 (0x800) is set
                // too, giving port 3.
                if ((int.Parse(GetOneValue(answer.GetString), NumberStyles.HexNumber) & 0x20) > 0) // если счетчик R5 - 23.10.2021
                {
                    if (IsChangeModul(uint.Parse(GetOneValue(answer.GetString), NumberStyles.HexNumber)))
                        port = 3;
                    else
                        port = 1;
                }
                else port = 2;
            }
            return port;
        }

        /// <summary>
        /// Port choice from the SCSD V2 text alone: 2 when it contains "207", otherwise 1. No meter
        /// query is made.
        /// </summary>
        private int GetPortNumberForSpdsCtrl(Scsd skop, CancellationToken token)
        {
            ExchangeResult answer = new ExchangeResult();
            var port = 0;

            var tt = skop.V2.ToString();

            if (tt.Contains("207"))
                port = 2;
            else
                port = 1;

            return port;
        }

        /// <summary>
        /// True when bit 11 (mask 0x800) of the model value is set.
        /// </summary>
        private bool IsChangeModul(uint Model)
        {
            if (GetBitFrame(Model, 11, 1) == 1) return true;
            else return false;
        }

        /// <summary>
        /// Returns the first value of the first parameter found by GetValues, or "" when there is
        /// none. Example: "MODEL(820)" gives "820".
        /// </summary>
        public string GetOneValue(string answer)
        {
            var values = GetValues(answer);

            return (values.Count > 0 && values[0].Values != null && values[0].Values.Length >= 1) ? values[0].Values[0] : "";
        }

        /// <summary>
        /// Splits reply text such as "NAME(v1)(v2)" into Data entries. Values that follow without a
        /// name are added to the preceding name, and a new name starts a new entry. Before parsing,
        /// "(ERRnn" or "(ERnn" codes are reported to CommInterface as METER_ERROR.
        /// </summary>
        public List<Data> GetValues(string getString)
        {
            List<Data> result = new List<Data>();

            // Matches the digits after "(ERR" only. Example: "(ERR12)" is reported as "ERR12",
            // with the number padded to two digits.
            string rxS = @"(?<=[(]ERR)\d+";

            Match match = Regex.Match(getString, rxS);

            if (match.Success)
            {
                CommInterface.RecognizeResult(RESIVE_RESULTS.METER_ERROR, "ERR" + Convert.ToInt32(match.Value).ToString("D2"));
            }

            // The short form "(ER5)" is reported as "ERR05". "(ERR…)" does not match here, because
            // an R, not a digit, follows "ER".
            rxS = @"(?<=[(]ER)\d+";

            match = Regex.Match(getString, rxS);

            if (match.Success)
            {
                CommInterface.RecognizeResult(RESIVE_RESULTS.METER_ERROR, "ERR" + Convert.ToInt32(match.Value).ToString("D2"));
            }

            // The Parametr group takes a word directly before '(', and the Value group takes text
            // up to ')' that contains no '('. Matches where both are empty are skipped below.
            string pattern = @"\b*?(?<Parametr>\w+(?=[(]))*([(])?(?<Value>[^(]+(?=[)]))*\b";
            string parametr = "";

            List<string> vals = new List<string>();

            foreach (Match m in Regex.Matches(getString, pattern))
            {
                var val = m.Groups["Parametr"].Value;
                var prm = m.Groups["Value"].Value;

                if (prm != "" || val != "")
                {

                    // A value with no name of its own belongs to the previous parameter, so
                    // "A(1)(2)" gives a single entry A with two values.
                    if (val == "")
                        val = parametr;

                    // A new name flushes the values collected so far under the previous name
                    // before collecting starts again.
                    if (val != parametr && vals.Count > 0)
                    {
                        result.Add(new Data(parametr, vals.ToArray()));
                        vals.Clear();
                    }

                    parametr = val;
                    vals.Add(prm);
                }
            }

            // The last group is never followed by a new name, so it is added after the loop.
            if (vals.Count > 0)
            {
                result.Add(new Data(parametr, vals.ToArray()));
            }

            return result;
        }


        /// <summary>
        /// Sends the break frame SOH "B0" ETX BCC (0x75) with parity and does not wait for a reply.
        /// It throws if the write fails, then blocks the thread for one second so the meter can
        /// drop the session.
        /// </summary>
        public async Task CloseSession()
        {
            if (CommInterface == null) throw (new Exception("CommInterface not defined (is null)"));

            List<byte> buff = new List<byte>();

            buff.Clear();
            buff.Add(SOH);
            buff.AddRange(Encoding.ASCII.GetBytes("B0"));
            buff.Add(ETX);
            buff.Add(CalcBCC(buff));

            var bytes = AddParity(buff.ToArray());
            ExchangeResult answer = new ExchangeResult();

            // The default token means a close cannot be cancelled once started.
            await CommInterface.Write(bytes, 0, bytes.Length, answer, token:default);

            if (!answer.Result) throw (new Exception(answer.Error));

            Thread.Sleep(1000);
        }

        /// <summary>
        /// Sends the same break frame as CloseSession, then "+++" with one-second pauses before and
        /// after it, the guard-time pattern of the modem escape sequence. Each write failure
        /// throws.
        /// </summary>
        public async Task CloseSessionCtrl()
        {
            if (CommInterface == null) throw (new Exception("CommInterface not defined (is null)"));

            List<byte> buff = new List<byte>();

            buff.Clear();
            buff.Add(SOH);
            buff.AddRange(Encoding.ASCII.GetBytes("B0"));
            buff.Add(ETX);
            buff.Add(CalcBCC(buff));

            var bytes = AddParity(buff.ToArray());
            ExchangeResult answer = new ExchangeResult();

            await CommInterface.Write(bytes, 0, bytes.Length, answer, token: default);

            if (!answer.Result) throw (new Exception(answer.Error));

            
            // Unlike CloseSession, this waits asynchronously, so the calling thread is not
            // blocked.
            await Task.Delay(1000);

            buff.Clear();
            buff.AddRange(Encoding.ASCII.GetBytes("+++"));

            bytes = AddParity(buff.ToArray());
            answer = new ExchangeResult();

            await CommInterface.Write(bytes, 0, bytes.Length, answer, token: default);

            if (!answer.Result) throw (new Exception(answer.Error));


            await Task.Delay(1000);


        }

        /// <summary>
        /// Returns length bits of source starting at bit position. Example: source 0x820, position
        /// 11, length 1 gives (0x820 &gt;&gt; 11) &amp; 1 = 1.
        /// </summary>
        private uint GetBitFrame(uint source, int position, int length)
        {
            return (source >> position) & (UInt32.MaxValue >> (32 - length));
        }
    };
}
