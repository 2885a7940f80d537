namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    /// <summary>
    /// One module parameter. Legacy modules address it by the byte Header: header byte, the values'
    /// bytes, end byte 17 (hex). ceGSMctrl modules address it by CtrlHeader: "CtrlHeader=v1,v2".
    /// </summary>
    public class GsmParameter
    {
        private const string END_PARAMETER = "17";
        private const byte EOP = 23;

        public byte Header { get; set; }
        public string CtrlHeader { get; set; }
        public string Symbol { get; set; }
        public Dictionary<string, string> Title { get; set; } = [];
        /// <summary>A name of ParameterAccessLevel.</summary>
        public string ParType { get; set; } = "ReadWrite";
        public bool Send { get; set; }
        /// <summary>Sent in the last SMS, after all other settings.</summary>
        public bool LastSend { get; set; }
        public List<IGsmValue> GsmValues { get; set; } = [];

        /// <summary>Raised when the module's reply for this parameter could not be read.</summary>
        public event EventHandler<string> Error;

        public string GetTitle(string locale) => Title != null && Title.TryGetValue(locale, out var title) ? title : string.Empty;

        public string GetSmsText() => Header.ToString("X2") + string.Concat(GsmValues.Select(v => v.GetSmsText())) + END_PARAMETER;

        /// <summary>Reads the values from the bytes that follow the header, then drops the end byte.</summary>
        public void SetValue(ref List<byte> data)
        {
            foreach (var value in GsmValues)
            {
                value.SetValue(ref data);
                value.ValueUpdated?.Invoke(value.Value);
            }
            CutSms(ref data);
        }

        /// <summary>Drops everything up to and including the parameter's end byte.</summary>
        public void CutSms(ref List<byte> data)
        {
            int end = data.IndexOf(EOP);
            data.RemoveRange(0, end < 0 ? data.Count : end + 1);
        }

        /// <summary>Sets the value at index (as read from the module) and tells its editor.</summary>
        public void SetValue(object value, int index = 0)
        {
            if (index < 0 || index >= GsmValues.Count)
                return;
            GsmValues[index].Value = value;
            GsmValues[index].ValueUpdated?.Invoke(value);
        }

        public void PingError(string message) => Error?.Invoke(this, message);

        /// <summary>Write line of a ceGSMctrl SMS: "CtrlHeader=v1,v2\n" ("AT+" before it with hasSymbol).</summary>
        public string GetSmsCeCtrlText(bool hasSymbol) =>
            (hasSymbol ? "AT+" : "") + CtrlHeader + "=" + string.Join(",", GsmValues.Select(v => v.GetCtrlText())) + "\n";

        /// <summary>Read line of a ceGSMctrl request: "CtrlHeader#\n" ("AT+" before it with hasSymbol).</summary>
        public string GetTcpCeCtrlText(bool hasSymbol) => (hasSymbol ? "AT+" : "") + CtrlHeader + "#\n";
    }
}
