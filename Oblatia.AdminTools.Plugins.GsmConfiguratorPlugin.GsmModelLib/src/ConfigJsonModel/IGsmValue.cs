using Newtonsoft.Json;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    /// <summary>
    /// One value of a module parameter. Legacy modules take it as hex bytes, ceGSMctrl modules as text.
    /// </summary>
    public interface IGsmValue
    {
        /// <summary>
        /// Called with a value read from the module, so an editor can show it.
        /// </summary>
        delegate void ValueUpdatedDelegete(object value);

        int ShowIndex { get; set; }
        Dictionary<string, string> ValueName { get; set; }
        string GsmValueSymbol { get; set; }
        GsmEditorType EditorType { get; set; }
        ValidateService ValidateService { get; set; }
        long MinValue { get; set; }
        long MaxValue { get; set; }
        object Value { get; set; }

        [JsonIgnore]
        ValueUpdatedDelegete ValueUpdated { get; set; }

        /// <summary>Hex text of the value in the legacy SMS format.</summary>
        string GetSmsText();

        /// <summary>Takes the value's bytes from the front of the list.</summary>
        void SetValue(ref List<byte> data);

        /// <summary>Text of the value in a ceGSMctrl command.</summary>
        string GetCtrlText();
    }
}
