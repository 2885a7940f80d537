using System.Globalization;
using Newtonsoft.Json;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    /// <summary>
    /// Common part of the value classes.
    /// </summary>
    public abstract class GsmValue : IGsmValue
    {
        public int ShowIndex { get; set; }
        public Dictionary<string, string> ValueName { get; set; } = [];
        public string GsmValueSymbol { get; set; }
        public GsmEditorType EditorType { get; set; }
        public ValidateService ValidateService { get; set; }
        public long MinValue { get; set; }
        /// <summary>
        /// If the JSON omits the limits, MinValue stays 0 and MaxValue stays 255.
        /// </summary>
        public long MaxValue { get; set; } = 255;
        public object Value { get; set; }

        /// <summary>
        /// Delegates stay out of the JSON.
        /// </summary>
        [JsonIgnore]
        public IGsmValue.ValueUpdatedDelegete ValueUpdated { get; set; }

        public abstract string GetSmsText();
        public abstract void SetValue(ref List<byte> data);

        /// <summary>
        /// Uses the invariant culture so the text does not follow the user's locale. A null Value
        /// gives an empty string.
        /// </summary>
        public virtual string GetCtrlText() => Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "";

        /// <summary>
        /// Numbers arrive as int, long, bool or text (from editors); all become an unsigned number.
        /// </summary>
        protected static ulong ToNumber(object value) => value switch
        {
            null => 0,
            bool b => b ? 1UL : 0UL,
            string s => ulong.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var u) ? u : unchecked((ulong)long.Parse(s.Trim(), CultureInfo.InvariantCulture)),
            _ => unchecked((ulong)Convert.ToInt64(value, CultureInfo.InvariantCulture))
        };
    }
}
