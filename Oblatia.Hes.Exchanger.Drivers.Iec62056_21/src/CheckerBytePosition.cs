using System;
using System.Linq;
using System.Text;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21
{
    /// <summary>
    /// Extension checks that test single control bytes at fixed positions of a raw frame; each
    /// returns false instead of throwing when the array is too short.
    /// </summary>
    public static class CheckerBytePosition
    {
        /// <summary>
        /// «/» first byte of the fram 
        /// </summary>
        /// <param name="arrBytes"></param> 
        /// <returns></returns>
        public static bool IsForwardSlashFirst(this byte[] arrBytes) => (arrBytes.Length >= 1) && (arrBytes[0] == (byte)PackageSymbol.FORWARD_SLASH);

        public static bool IsSOHFirst(this byte[] arrBytes) => (arrBytes.Length >= 1) && (arrBytes[0] == (byte)PackageSymbol.SOH);

        public static bool IsSTXFirst(this byte[] arrBytes) => (arrBytes.Length >= 1) && (arrBytes[0] == (byte)PackageSymbol.STX);

        public static bool IsSTXFourth(this byte[] arrBytes) => (arrBytes.Length >= 4) && (arrBytes[3] == (byte)PackageSymbol.STX);

        /// <summary>
        /// Despite the name, this tests for SOH (1) at index 3, the same position IsSTXFourth
        /// checks for STX.
        /// </summary>
        public static bool IsCR(this byte[] arrBytes) => (arrBytes.Length >= 4) && (arrBytes[3] == (byte)1);

        public static bool IsFofrwardSlashFirst(this byte[] arrBytes) => (arrBytes.Length >= 1) && (arrBytes[0] == (byte)PackageSymbol.FORWARD_SLASH);

        /// <summary>
        /// Looks for "!" three bytes from the end, so a frame ending "!\r\n" matches; needs at
        /// least six bytes.
        /// </summary>
        public static bool IsExclamationWithAddressSession(this byte[] arrBytes) => (arrBytes.Length > 5) && (arrBytes[arrBytes.Length - 3] == (byte)PackageSymbol.EXCLAMINATION);

        /// <summary>
        /// Trying to get address by bytes
        /// </summary>
        /// <param name="arrBytes"></param>
        /// <param name="address">Address device</param>
        /// <returns>Index soh position, if not contains soh return -1</returns>
        public static int TryGetAddress(this byte[] arrBytes, out byte[] address)
        {
            // Stays -1 when no SOH follows index 2, and address is then left empty.
            int index = -1;
            address = Array.Empty<byte>();

            // Address starts from second symbol ( «/» , address (2 - ..), soh)
            // Including byte (starts from 0 index)
            for (int i = 2; i < arrBytes.Length; i++)
            {
                // The first SOH found ends the address, so an address can never contain byte 1.
                if (arrBytes[i] == (byte)PackageSymbol.SOH)
                {
                    // Example: "/?12" followed by SOH at index 4 gives an address of bytes 2..3,
                    // "12".
                    address = arrBytes[2..i];
                    return i;
                }
            }

            return index;
        }

        /// <summary>
        /// Detect exclamation symbol in 3th postion byte[]
        /// Example request (session): /?ADDRESS!\r\n , return true
        /// Example request (nosession): /?!\r\n , return false
        /// </summary>
        /// <param name="arrBytes"></param>
        /// <returns><inheritdoc/></returns>
        public static bool IsExclamintaionThird(this byte[] arrBytes) => (arrBytes.Length > 3) && (arrBytes[2] == (byte)PackageSymbol.EXCLAMINATION);

        /// <summary>
        /// Matches "/?ADDRESS!...ETX x" style requests where the address is not empty; "/?!" is
        /// rejected by the third-byte check.
        /// </summary>
        public static bool IsExclamationWithAddressNoSession(this byte[] arrBytes, out int exclaminationIndex, out byte[] address)
        {
            address = Array.Empty<byte>();
            exclaminationIndex = -1;

            // First byte / (47)
            // Second byte ? (63)
            // Detects exclamination after address, with any symbols (last byte - CR or maybe LF)
            // But NONE detects byte at 3th index equal "!" (33)

            if (
                (arrBytes.Length > 5) &&
                arrBytes.IsFofrwardSlashFirst() &&
                arrBytes.IsQuestionSecond() &&
                arrBytes.IsETXPrelast() &&
                !arrBytes.IsExclamintaionThird()

                )
            {
                // Takes the first "!" in the whole frame, so a "!" inside the address would cut it
                // short.
                exclaminationIndex = Array.IndexOf(arrBytes, (byte)PackageSymbol.EXCLAMINATION);

                // Index 3 or more means at least one address byte sits between "?" and "!".
                if (exclaminationIndex >= 3)
                {
                    address = arrBytes[2..exclaminationIndex];
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Expects ETX just before a trailing byte, such as the BCC after ETX.
        /// </summary>
        public static bool IsETXPrelast(this byte[] arrBytes) => (arrBytes.Length > 5) && (arrBytes[arrBytes.Length - 2] == (byte)PackageSymbol.ETX);

        public static bool IsQuestionSecond(this byte[] arrBytes) => (arrBytes.Length >= 3) && (arrBytes[1] == (byte)PackageSymbol.QUESTION);

        public static bool IsCRPrelast(this byte[] arrBytes) => (arrBytes.Length >= 2) && (arrBytes[arrBytes.Length - 2] == (byte)PackageSymbol.CR);

        public static bool IsLFLast(this byte[] arrBytes) => (arrBytes.Length >= 2) && (arrBytes.Last() == (byte)PackageSymbol.LF);
        /// <summary>
        /// If message starts ACK (06)
        /// </summary>
        /// <param name="arrBytes"></param>
        /// <returns></returns>
        public static bool IsACKFirst(this byte[] arrBytes) => (arrBytes.Length >= 1) && (arrBytes.First() == (byte)PackageSymbol.ACK);

        /// <summary>
        /// Second byte is B (66)
        /// Mustn't work with full message like SOH
        /// </summary>
        /// <param name="arrBytes"></param>
        /// <returns></returns>
        public static bool IsExitCommand(this byte[] arrBytes) => (arrBytes.Length >= 2) && (arrBytes[1] == (byte)66);



        /// <summary>
        /// Reads the command id between SOH and STX and the text between STX and ETX; example: SOH
        /// "R1" STX "0" ETX gives id "R1" and param "0".
        /// </summary>
        public static bool TryGetCommandIdentifier(this byte[] arrBytes, out string idCommand, out string paramname)
        {
            //ACK004[ACK]
            //P00[STX]()[ETX][LF]

            // Command detect symbol SOH (01), after command STX (02), ETX (03)
            // Doesn's depend of address context
            // Min command 'SOH S 1 STX A ETX'

            idCommand = "";
            paramname = "";

            // Seven bytes is the shortest command, SOH S 1 STX A ETX plus a BCC.
            if (arrBytes.Length >= 7)
            {
                int indexSOH = Array.IndexOf(arrBytes, (byte)PackageSymbol.SOH);
                int indexExclamination = Array.IndexOf(arrBytes, (byte)PackageSymbol.EXCLAMINATION);
                int indexSTX = Array.IndexOf(arrBytes, (byte)PackageSymbol.STX);
                int indexETX = Array.IndexOf(arrBytes, (byte)PackageSymbol.ETX);

                // Only the first SOH, STX and ETX count; SOH must come before STX and STX before
                // ETX, otherwise the frame is rejected.
                if (indexSOH != -1 && indexSTX != -1 && indexSTX > indexSOH && indexETX > indexSTX)
                {
                    idCommand = Encoding.ASCII.GetString(arrBytes[(indexSOH + 1)..indexSTX]);
                    paramname = Encoding.ASCII.GetString(arrBytes[(indexSTX + 1)..indexETX]);

                    return true;
                }
            }

            return false;



        }









    }
}
