using System;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Session
{
    /// <summary>
    /// First login step: waits for the identification reply "/...\r\n" and then moves on to the
    /// speed handshake.
    /// </summary>
    public class Req1_AddressDevice(byte[] request) : ReqStateAuthorizatoionBase(request)
    {
        private string _passwordDevice;
        private bool _isHashedPassword;

        /// <summary>
        /// Sign-on "/?address!" CR LF; the password and hash flag go on to the password step.
        /// </summary>
        public Req1_AddressDevice(string addressDevice, string passwordDevice, bool isHashedPassword)
            : this(System.Text.Encoding.ASCII.GetBytes($"/?{addressDevice}!\r\n"))
        {
            _passwordDevice = passwordDevice;
            _isHashedPassword = isHashedPassword;
        }

        public override bool ParseAnswer(Memory<byte> payload, out ReqStateAuthorizatoionBase nextState)
        {
            // EXAMPLE PROTO FROM DEVICE
            // / ? E 6 2 0 0 3 8 8 \ 2 \ F O R W _ 1 S K 5 . 3 \ r \ n

            byte[] payloadArr = payload.ToArray();

            // The identification reply must start with "/", end with CR LF and be longer than
            // eight bytes.
            if (payloadArr.Length > 8 && payloadArr.IsForwardSlashFirst() && payloadArr.IsLFLast() && payloadArr.IsCRPrelast())
            {
                var speedClassSymbolOriginal = payloadArr[4];
                // The password and hash flag are passed on unchanged into the next state.
                nextState = new Req2_SpeedHandShake(_passwordDevice, _isHashedPassword);
                return true;
            }



            nextState = null;
            return false;
        }
    }
}
