namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums
{
    public enum CommunicationMode : byte
    {
        /// <summary>
        /// The value is the numeric code for each medium.
        /// </summary>
        NPLC_G3 = 1,    // 同频本地、G3低频
        HPLC = 2,       // 异频宽带
        RF = 3,         // 微功率无线
        HPLC_HRF = 4    // 异频宽带+HRF
    }

    public enum MediaMode : byte
    {
        Hybrid = 0,    // Hybrid PLC + RF
        PlcOnly = 1,   // PLC-Only
        RfOnly = 2     // RF-Only
    }

    /// <summary>
    /// The value 3 is not defined, so a role field of 3 decodes as Invalid.
    /// </summary>
    public enum NodeRole : byte
    {
        Invalid = 0,   // Invalid mode
        Sta = 1,       // STA
        Pco = 2,       // PCO
        Cco = 4        // CCO
    }
    public enum RunningStatus : byte
    {
        NetworkAccessing = 0x00,
        EndOfNetworkAccess = 0x01
    }

    public enum DeviceManufacturer : byte
    {
        Unknown = 0,
        EastSoft = 1,
        Vango = 2
    }

    public enum PlcBand : byte
    {
        CEN_A = 0,//中国 频段
        FCC = 5,// 美国SGIP频段
        /// <summary>
        /// The value 255 marks a band that is not recognized.
        /// </summary>
        Unknown = 255
    }
}
