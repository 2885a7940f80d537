/*
 * Base of the sign-on states: package holds the bytes to send, and ParseAnswer judges the reply
 * and yields the following state.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Session
{
    public abstract class ReqStateAuthorizatoionBase(Memory<byte> value)
    {
        public Memory<byte> package = value;
        public abstract bool ParseAnswer(Memory<byte> payload, out ReqStateAuthorizatoionBase nextState);
    }
}
