/*
 * Turns an IecRequestCommand into request bytes. GetBccScope lays out the id, STX, the name, the
 * value in parentheses and ETX, and the BCC is computed over exactly those bytes and appended
 * last. CreatePackageSession puts SOH in front, while CreatePackageWithoutSession puts "/?", the
 * address, "!" and SOH in front, so the BCC never covers those prefixes. SetCommand must be called
 * before either Create method, since GetBccScope reads IecCommand directly.
 */
using Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Calculation;
using System.Collections.Generic;
using System.Text;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Request
{
    public class RequestBuilder
    {
        public IecRequestCommand IecCommand { get; protected set; }
        public string AddressDevice { get; private set; } = "";

        public RequestBuilder SetCommand(IecRequestCommand cmd)
        {
            IecCommand = cmd;
            return this;
        }



        public byte[] CreatePackageSession()
        {
            var arrScopeBcc = GetBccScope();
            var bcc = BccCalculator.CalculateBcc(arrScopeBcc);

            var sohFirstSymbol = (byte)PackageSymbol.SOH;

            // For R1 with name "0", the result is SOH, 'R', '1', STX, '0', '(', ')', ETX, BCC.
            return [sohFirstSymbol, .. arrScopeBcc, bcc];
        }

        public byte[] CreatePackageWithoutSession(string addressDevice)
        {
            var arrScopeBcc = GetBccScope();
            var bcc = BccCalculator.CalculateBcc(arrScopeBcc);

            // DEMO /?DEMO!SOHR1STX0ETXETX

            List<byte> buffer = [.. Encoding.ASCII.GetBytes("/?")];
            // The address is written as ASCII as given; a null address makes GetBytes throw.
            buffer.AddRange(Encoding.ASCII.GetBytes(addressDevice));

            buffer.Add((byte)PackageSymbol.EXCLAMINATION); // !
            buffer.Add((byte)PackageSymbol.SOH); //SOH

            // Add already formed scope bcc
            buffer.AddRange(arrScopeBcc);

            // Add BCC
            buffer.Add(bcc);

            return buffer.ToArray();
        }

        private byte[] GetBccScope()
        {
            List<byte> buffer = new List<byte>();

            buffer.AddRange(Encoding.ASCII.GetBytes(IecCommand.Id));
            buffer.Add((byte)PackageSymbol.STX);// STX
            buffer.AddRange(Encoding.ASCII.GetBytes(IecCommand.CmdName));
            buffer.Add((byte)PackageSymbol.LEFT_PARENTHESIS);// (
            buffer.AddRange(Encoding.ASCII.GetBytes(IecCommand.CmdValue));
            buffer.Add((byte)PackageSymbol.RIGHT_PARENTHESIS);// )
            buffer.Add((byte)PackageSymbol.ETX); // ETX


            return buffer.ToArray();
        }





    }
}
