// Stand-in for the Gurux DLMS library (not served here): the state of one reply while its frames and blocks come in.
using Gurux.DLMS.Enums;

namespace Gurux.DLMS
{
    [Flags]
    internal enum GXMoreData { None = 0, Frame = 1, Block = 2 }

    public class GXReplyData
    {
        /// <summary>The reply's data: the A-XDR value of a GET/ACTION answer, else the whole APDU (AARE) or UA parameters.</summary>
        public GXByteBuffer Data { get; set; } = new GXByteBuffer();

        public object Value { get; set; }

        public DataType DataType { get; set; }

        /// <summary>0, a data-access result, or a negative link state (see ErrorCode).</summary>
        public short Error { get; set; }

        public bool IsComplete { get; set; }

        public bool IsMoreData => MoreData != GXMoreData.None && Error == 0;

        /// <summary>Set when a notification carried a concentrator's own data (not used by this stand-in's meters).</summary>
        public object PrimeDc { get; set; }

        /// <summary>Blocks pushed without requests are not used here.</summary>
        public bool IsStreaming() => false;

        internal GXMoreData MoreData;
        internal uint BlockNumber;
        internal GXByteBuffer Segments = new GXByteBuffer();
        internal GXByteBuffer Blocks = new GXByteBuffer();
        internal bool FirstSegment = true;
        internal byte Command;

        public void Clear()
        {
            Data = new GXByteBuffer();
            Value = null;
            DataType = DataType.None;
            Error = 0;
            IsComplete = false;
            PrimeDc = null;
            MoreData = GXMoreData.None;
            BlockNumber = 0;
            Segments = new GXByteBuffer();
            Blocks = new GXByteBuffer();
            FirstSegment = true;
            Command = 0;
        }
    }

    public class GXDLMSException : Exception
    {
        public GXDLMSException(int errorCode) : base(Describe(errorCode)) { ErrorCode = errorCode; }


        internal GXDLMSException(int errorCode, string message) : base(message) { ErrorCode = errorCode; }

        public int ErrorCode { get; set; }

        private static string Describe(int code) => Enum.IsDefined(typeof(ErrorCode), code) ? ((ErrorCode)code).ToString() : "Error " + code;
    }

    /// <summary>A meter's Exception-Response APDU.</summary>
    public class GXDLMSExceptionResponse : Exception
    {
        public GXDLMSExceptionResponse(ExceptionServiceError error) : base("Exception response: " + error) { ExceptionServiceError = error; }

        public ExceptionServiceError ExceptionServiceError { get; }
    }
}
