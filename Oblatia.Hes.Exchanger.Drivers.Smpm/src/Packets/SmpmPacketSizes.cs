namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;

/// <summary>
/// Each value is 8 * N / 8, which reduces to N. Serialise compares it with the number of bits
/// written, so SetTime is 58 and SetLCR is 20.
/// </summary>
public enum SmpmPacketSizes
{
    /// <summary>
    /// 8 header bits + 32 + 17 + 1 = 58.
    /// </summary>
    SmpmDl8bSetTimeSize = 8 * 58 / 8, //(8b сек 7 бит у всех, 32b uint, 17b uint, 1b bool) +padding  = 58 бит/ 7.25 байт, округл до 8 байт (64 бит ) Итог: 8 байт

    SmpmDl8bSetLCRSize =
        8 * 20 / 8, //(8b сек 7 бит у всех, 1b bool, 8b  byte) +padding  = 20 бит/ 2.5 байт, округл до 4 байт (32 бит ) Итог: 4 байт

    /// <summary>
    /// 11 header bits + 7 + 4 + 5 + 1 + 5 × (11 + 9) = 128.
    /// </summary>
    SmpmDl16bGetDataSize =
        8 * 128 / 8, //(8b сек 7 бит у всех, 1b bool, 8b init, 3х11b cmdUl, 3х9b addField, 5b time, 7b year)  = 128 бит/ 16 байт, Итог: 16 байт

    SmpmUl8bUNBAnswerSize =
        8 * 60 /
        8, //(8b сек 7 бит у всех, 1b bool, 6x9b остальные 8 байт, 9b у последней посылки  для учета количества посылок, других impulse 5b и kp 4b + 6b padding до 8 байт) = 60 байт

    SmpmUl8bNotUNBAnswerSize = 8 * 32 / 8, //(8b сек 7 бит у всех, 1b bool, 10b cmd, 10b error + padding) = 32 байт

    SmpmUl16bPowerSupplyParamSize =
        8 * 114 / 8, //(8b сек 7 бит у всех, 1b bool, остальные 8b 13, timestamp 32b, atVoltMin 4b, atVoltMax 4b, btVoltMin 4b, btVoltMax 4b)  = 114 байт

    SmpmUl16bMeterConditionSize =
        8 * 109 / 8, //(8b сек 7 бит у всех, 1b bool, остальные 8b 13x6, timestamp 32b, 3x3b batMin, 3x3b batMax, 1b VPls/Vmin.lowMin, 1b VPls/Vmin.lowMax, 3b QKarl, 1b padding) = 109 байт

    SmpmUl16bMeterInfoSize =
        8 * 125 /
        8, //(8b сек 7 бит у всех, 1b bool, остальные 8b, 13, class 5b, state 3b, mamaNumber 15b, dateOfProduction 16b, timestamp 32b, programId 26b, buildVersion 6b, 2 padding) = 125 байт

    SmpmUl16bEnergySize = 8 * 126 / 8, //(8b сек 7 бит у всех, 1b bool, остальные 8b, 14 , timestamp 32b, 8x27b) = 126 байт

    SmpmUl16bHourProfilesSize = 8 * 126 /
                                8, //(8b сек 7 бит у всех, 1b bool, остальные 8b для 6 типов, количество записей 7b, 192b-16b для типов * 6, в каждом из типов timestamp 32b + 23 * кол-запис  27b, 32b -26 = 6b*6=36b) = 126 байт -баг пришлось  add +1 байт

    /// <summary>
    /// This value must stay 128 while the energy packets check for exactly 128 bits.
    /// </summary>
    SmpmUl16bIntegralEnergySize = 8 * 128 / 8, //(8b сек 7 бит у всех, 1b bool, остальные 8b 14,
        //enum eneType{APlus, AMinus, RPlus, RMinus} – 2b, profileTimestamp 32b, profileCount 16b, profileEnergySumm 27 b , Ap 27*3b,Am 27*3b, Rp 27*3b, Rm 27*3b ) = 25 байт –  but +1 байт =26 байт -баг пришлось

    SmpmUl16bShortJournalSize = 8 * 127 / 8, //(8b сек 7 бит у всех, 1b bool, остальные 8b 14
    //, Time_stamp 32b, staticData 32b,  8x11 cmd, 7x9b для остальных полей, 32b padding)  = 120 байт

    SmpmUl16bHyperJournalSize = 8 * 128 / 8, //(8b сек 7 бит у всех, 1b bool, остальные 8b 14

    //Cmds - 64b, U - 12x8b, I - 9x8b, K - 6x8b, P - 9x8b, Freq - 8x8b, A+ - 12x8b, A -  12x8b, R+ - 12x8b, R - 12x8b, index - 8b, Time_stamp 32b)  = 128 байт

    SmpmUl16bRf1Size = 8 * 116 /
                       8, //RF1, RF2 (8b сек 7 бит у всех, остальные 8b 15, deviceDateTime 32b, connectionTimeLimit 16b, RFChannelActivationDuration 8b, totalConnectionTimeLimit 16b, messageDuration 8b,chargingDuration 10b...) = 116 байт

    SmpmUl16bRf2Size = 8 * 124 / 8, //RF3 (8b сек 7 бит у всех, остальные 8b 15, nodeTimeCorrectionAlgorithm 4b,
    //messageInterval 8b, RFPayloadActivationDuration 10b, amountOfCheckedParams 6b, amountOfOutEvents 6b,
    //powerSupplyParameterArray &energyCurrentArray 8x11*2b,
    //deviceEventConfigurationArray 64 + 128 x2
    //deviceEventJournalConfigurationArray 64+...,  8x11b, dataMapPresence 8x2b = 180b or 16 byte, 28 padding)) = 124 байт

    SmpmUl16bRf3Size = 8 * 116 / 8,

    // RF1, RF2, RF3 (8b сек 7 бит у всех, остальные 8b 15, deviceDateTime 32b, connectionTimeLimit 16b, RFChannelActivationDuration 8b, totalConnectionTimeLimit 16b, messageDuration 8b,chargingDuration 10b...) = 116 байт

    SmpmUl16bRfStatSize = 8 * 120 / 8, //Rf state Размер не более 120 байт

    /// <summary>
    /// 14 + 18 + 6 × 27 = 194 is not what this value holds; it is a size entry used for comparison
    /// only.
    /// </summary>
    SmpmUl16bProfileIntervalTimeSize =
        8 * 32 / 8 //(8b сек 7 бит у всех, остальные 8b 14, 18b padding (+1 padding), 6x27b) = 32 байта
}
