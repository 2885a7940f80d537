/*
 * Final sign-on step: it sends the password command it was given and succeeds when the answer's
 * first byte is ACK; nextState is always null.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Session
{
    public class Req3_EnterPassword(byte[] request) : ReqStateAuthorizatoionBase(request)
    {
        public override bool ParseAnswer(Memory<byte> payload, out ReqStateAuthorizatoionBase nextState)
        {
            nextState = null;

            if (payload.Length > 0)
            {
                if (payload.Span[0] == (byte)PackageSymbol.ACK)
                    return true;
            }


            return false;
        }
    }
}
