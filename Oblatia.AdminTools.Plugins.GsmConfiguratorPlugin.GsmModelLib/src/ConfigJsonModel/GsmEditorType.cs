namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    /// <summary>
    /// Which editor a value gets on the module pages; SystemValue is kept in the model but not shown.
    /// </summary>
    public enum GsmEditorType
    {
        Text,
        Password,
        Ipv4,
        PhoneNumber,
        LargeNumber,
        CheckBox,
        FixedList,
        NbWorkMode,
        GsNbWorkMode,
        TrafficAndFreq,
        TrafficAndFreqGs,
        BitFieldWithoutValue8Bit,
        BitFieldWithoutValue8BitGx,
        BaletTemplate,
        NotExists,
        SystemValue
    }
}
