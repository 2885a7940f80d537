/*
 * Second sign-on step. It sends a fixed six-byte request and expects an answer that starts with
 * SOH and has STX at index 3, such as SOH P 0 STX ( hex ) ETX BCC. The hex text in the parentheses
 * gives a 32-bit number. From it the step builds either a P2 command carrying a password hashed by
 * OblatiaHashPassword or a P1 command carrying the plain password, and it passes that command to
 * Req3_EnterPassword as the next state. Any other answer returns false with nextState null.
 */
using Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Calculation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Session
{
    public class Req2_SpeedHandShake : ReqStateAuthorizatoionBase
    {
        private readonly string _passwordDevice;
        private readonly bool _isHashedPassword;

        public Req2_SpeedHandShake(string passwordDevice, bool isHashedPassword) : base(new byte[] { 0x06, 0x30, 0x35, 0x31, 0x0D, 0x0A })
        {
            _passwordDevice = passwordDevice;
            _isHashedPassword = isHashedPassword;
        }

        public override bool ParseAnswer(Memory<byte> payload, out ReqStateAuthorizatoionBase nextState)
        {
            // EXAMPLE PROTO FROM DEVICE
            // STX 0 ( 0 0 4 E 0 7 E 6 ) ETX

            byte[] payloadArr = payload.ToArray();


            if (payloadArr.IsSOHFirst() && payloadArr.IsSTXFourth())
            {
                int indexSTX = 1;
                int indexETX = 2;
                // Reads two bytes starting at index 1 (the count is 2, not an end index). These
                // are the bytes between SOH and STX, for example "P0".
                string paramName = Encoding.ASCII.GetString(payloadArr, indexSTX, indexETX);

                int indexStartNumber = 4;
                // Takes the text from index 4 up to the last two bytes, which are ETX and BCC in
                // the expected frame. For SOH P 0 STX (004E07E6) ETX BCC, 16 bytes in all, the
                // count is 16 - 2 - 4 = 10, giving "(004E07E6)". A frame shorter than six bytes
                // makes the count negative, and GetString throws.
                string value = Encoding.ASCII.GetString(payloadArr, indexStartNumber, payloadArr.Length - 2 - indexStartNumber);

                if (
                    value.Length >= 2 &&
                    value[0] == '(' &&
                    value.Last() == ')' &&
                    paramName.Contains("P0")
                    )
                {
                    // This is the text between the parentheses, such as "004E07E6"; the
                    // conversions below throw on odd-length or non-hex text instead of returning
                    // false.
                    var hashpasswordDevice = value[1..^1];
                    var hashRev = Convert.FromHexString(hashpasswordDevice).Reverse().ToArray();

                    // "004E07E6" parses to 0x004E07E6; more than eight hex digits overflow and
                    // throw.
                    var passwordIntegerFormat = UInt32.Parse(hashpasswordDevice, NumberStyles.HexNumber);

                    // The hash flag picks the command: P2 carries OblatiaHashPassword's result for
                    // the configured password and the device's number, and P1 carries the password
                    // as given.
                    if (_isHashedPassword)
                    {
                        var passwordDeviceHashed = OblatiaHashPassword.CalculateHashPassword(_passwordDevice, passwordIntegerFormat);
                        nextState = new Req3_EnterPassword(GetPasswordPackage("P2", passwordDeviceHashed));
                    }
                    else
                    {
                        nextState = new Req3_EnterPassword(GetPasswordPackage("P1", _passwordDevice));
                    }


                    return true;
                }
            }



            nextState = null;
            return false;
        }

        /// <summary>
        /// Frames a password command as SOH, id, STX, '(', password, ')', ETX, BCC, with the BCC
        /// taken over everything between SOH and the BCC. This is the same layout RequestBuilder
        /// uses with an empty command name.
        /// </summary>
        private byte[] GetPasswordPackage(string idCmdPassword, string hashCodePassword)
        {
            // DEMO /ELM5IEC >>>>>> SOH P 1 (40 40 3D 34 32 89 50 45 36 34 84) ETX ~

            List<byte> buffer = new List<byte>();

            buffer.AddRange(Encoding.ASCII.GetBytes(idCmdPassword));
            buffer.Add((byte)PackageSymbol.STX);
            buffer.Add((byte)PackageSymbol.LEFT_PARENTHESIS);
            buffer.AddRange(Encoding.ASCII.GetBytes(hashCodePassword));
            buffer.Add((byte)PackageSymbol.RIGHT_PARENTHESIS);
            buffer.Add((byte)PackageSymbol.ETX);

            byte[] arrBefore = buffer.ToArray();

            var arrBcc = BccCalculator.CalculateBcc(arrBefore);

            byte sohFirstSymbol = (byte)PackageSymbol.SOH;

            return [sohFirstSymbol, .. arrBefore, arrBcc];
        }


    }
}
