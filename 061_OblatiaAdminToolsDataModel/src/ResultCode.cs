namespace Oblatia.AdminTools.DataModel
{
    public enum ResultCode
    {
        /// <summary>
        /// Ok is zero, so a default-initialized result reads as Ok.
        /// </summary>
        Ok,
        SessionClosed,
        OperationCancelled,
        Other
    }
}
