/*
 * Turns raw identifiers from push messages into display text. A journal's OBIS code becomes a
 * localized journal name, and a journal OBIS code plus a hex event code becomes a localized event
 * description. Both paths take two steps: a static table gives a resource key, then
 * ResourceManager.GetString gives the text for the current UI culture. Journal names come from the
 * plugin's own resources, and event descriptions come from the shared meter library's resources.
 * When a table or resource has no entry, the result falls back to the input or to the numeric code
 * instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Plugins.PushListener.Properties;

namespace Oblatia.AdminTools.Plugins.PushListener.Converters;

public static class EventJournalConverter
{
    /// <summary>
    /// Maps a journal OBIS code to a resource key in the plugin's Resources. With ordinal
    /// comparison a key must match character for character, so '1.0.98.01.0.255' or text with
    /// spaces finds nothing. Several of these 29 journals have no event table in
    /// EventCodeKeysByJournal, such as 0.0.99.98.1.255. Journals 0.0.99.98.3.255 and
    /// 0.0.99.98.7.255 have event tables but no entry here, so their name comes back as the raw
    /// OBIS code.
    /// </summary>
    private static readonly Dictionary<string, string> LogNames = new(StringComparer.Ordinal)
    {
        ["1.0.98.1.0.255"] = "JournalMonthly",
        ["1.0.98.2.0.255"] = "JournalDaily",
        ["0.0.99.98.0.255"] = "JournalVoltage",
        ["0.0.99.98.1.255"] = "JournalCurrent",
        ["0.0.99.98.2.255"] = "JournalOnOff",
        ["0.0.99.98.4.255"] = "JournalExternalImpact",
        ["0.0.99.98.5.255"] = "JournalCommunication",
        ["0.0.99.98.6.255"] = "JournalAccessControl",
        ["0.0.99.98.9.255"] = "JournalNetworkQuality",
        ["0.0.99.98.8.255"] = "JournalTangentExcess",
        ["0.0.99.98.10.255"] = "JournalDiscreteIO",
        ["0.0.99.98.15.255"] = "JournalNetworkQualityPeriod",
        ["0.0.99.98.12.255"] = "JournalTangentExcessThreshold",
        ["0.0.99.98.13.255"] = "JournalTimeCorrection",
        ["0.0.99.98.14.255"] = "JournalYearStart",
        ["0.0.99.98.16.255"] = "JournalPowerControl",
        ["0.0.99.98.17.255"] = "JournalLowBattery",
        ["0.0.99.98.18.255"] = "JournalRelayBlocker",
        ["0.0.99.98.19.255"] = "JournalTemperature",
        ["0.0.99.98.20.255"] = "JournalVoltageDeviationA",
        ["0.0.99.98.21.255"] = "JournalVoltageDeviationB",
        ["0.0.99.98.22.255"] = "JournalVoltageDeviationC",
        ["0.0.99.98.23.255"] = "JournalLineVoltageDeviationAB",
        ["0.0.99.98.24.255"] = "JournalLineVoltageDeviationBC",
        ["0.0.99.98.25.255"] = "JournalLineVoltageDeviationCA",
        ["0.0.99.98.26.255"] = "JournalVoltageExcess",
        ["0.0.99.98.27.255"] = "JournalVoltageInterruption",
        ["1.0.94.7.6.255"] = "JournalTeleSignal",
        ["0.0.99.98.28.255"] = "JournalEmergencySituation"
    };

    /// <summary>
    /// Event codes 1 to 8 for the external impact journal. Each value is a key into the shared
    /// library's resources, built as EPV_SPODES_, the event OBIS code, an underscore and the
    /// decimal code, so 0x0008 maps to the key ending in _8. Any other code falls back in
    /// GetEventDescription.
    /// </summary>
    private static readonly Dictionary<int, string> ExternalImpactEventCodeKeys = new()
    {
        [0x0001] = "EPV_SPODES_0.0.96.11.4.255_1",
        [0x0002] = "EPV_SPODES_0.0.96.11.4.255_2",
        [0x0003] = "EPV_SPODES_0.0.96.11.4.255_3",
        [0x0004] = "EPV_SPODES_0.0.96.11.4.255_4",
        [0x0005] = "EPV_SPODES_0.0.96.11.4.255_5",
        [0x0006] = "EPV_SPODES_0.0.96.11.4.255_6",
        [0x0007] = "EPV_SPODES_0.0.96.11.4.255_7",
        [0x0008] = "EPV_SPODES_0.0.96.11.4.255_8"
    };

    /// <summary>
    /// Voltage journal codes 1 to 28 (0x1C), using the same key pattern. The hex key 0x000A pairs
    /// with the suffix _10 because the suffixes are decimal.
    /// </summary>
    private static readonly Dictionary<int, string> VoltageEventCodeKeys = new()
    {
        [0x0001] = "EPV_SPODES_0.0.96.11.0.255_1",
        [0x0002] = "EPV_SPODES_0.0.96.11.0.255_2",
        [0x0003] = "EPV_SPODES_0.0.96.11.0.255_3",
        [0x0004] = "EPV_SPODES_0.0.96.11.0.255_4",
        [0x0005] = "EPV_SPODES_0.0.96.11.0.255_5",
        [0x0006] = "EPV_SPODES_0.0.96.11.0.255_6",
        [0x0007] = "EPV_SPODES_0.0.96.11.0.255_7",
        [0x0008] = "EPV_SPODES_0.0.96.11.0.255_8",
        [0x0009] = "EPV_SPODES_0.0.96.11.0.255_9",
        [0x000A] = "EPV_SPODES_0.0.96.11.0.255_10",
        [0x000B] = "EPV_SPODES_0.0.96.11.0.255_11",
        [0x000C] = "EPV_SPODES_0.0.96.11.0.255_12",
        [0x000D] = "EPV_SPODES_0.0.96.11.0.255_13",
        [0x000E] = "EPV_SPODES_0.0.96.11.0.255_14",
        [0x000F] = "EPV_SPODES_0.0.96.11.0.255_15",
        [0x0010] = "EPV_SPODES_0.0.96.11.0.255_16",
        [0x0011] = "EPV_SPODES_0.0.96.11.0.255_17",
        [0x0012] = "EPV_SPODES_0.0.96.11.0.255_18",
        [0x0013] = "EPV_SPODES_0.0.96.11.0.255_19",
        [0x0014] = "EPV_SPODES_0.0.96.11.0.255_20",
        [0x0015] = "EPV_SPODES_0.0.96.11.0.255_21",
        [0x0016] = "EPV_SPODES_0.0.96.11.0.255_22",
        [0x0017] = "EPV_SPODES_0.0.96.11.0.255_23",
        [0x0018] = "EPV_SPODES_0.0.96.11.0.255_24",
        [0x0019] = "EPV_SPODES_0.0.96.11.0.255_25",
        [0x001A] = "EPV_SPODES_0.0.96.11.0.255_26",
        [0x001B] = "EPV_SPODES_0.0.96.11.0.255_27",
        [0x001C] = "EPV_SPODES_0.0.96.11.0.255_28"
    };

    /// <summary>
    /// On/off journal codes 1 to 29 (0x1D), using the same key pattern.
    /// </summary>
    private static readonly Dictionary<int, string> OnOffEventCodeKeys = new()
    {
        [0x0001] = "EPV_SPODES_0.0.96.11.2.255_1",
        [0x0002] = "EPV_SPODES_0.0.96.11.2.255_2",
        [0x0003] = "EPV_SPODES_0.0.96.11.2.255_3",
        [0x0004] = "EPV_SPODES_0.0.96.11.2.255_4",
        [0x0005] = "EPV_SPODES_0.0.96.11.2.255_5",
        [0x0006] = "EPV_SPODES_0.0.96.11.2.255_6",
        [0x0007] = "EPV_SPODES_0.0.96.11.2.255_7",
        [0x0008] = "EPV_SPODES_0.0.96.11.2.255_8",
        [0x0009] = "EPV_SPODES_0.0.96.11.2.255_9",
        [0x000A] = "EPV_SPODES_0.0.96.11.2.255_10",
        [0x000B] = "EPV_SPODES_0.0.96.11.2.255_11",
        [0x000C] = "EPV_SPODES_0.0.96.11.2.255_12",
        [0x000D] = "EPV_SPODES_0.0.96.11.2.255_13",
        [0x000E] = "EPV_SPODES_0.0.96.11.2.255_14",
        [0x000F] = "EPV_SPODES_0.0.96.11.2.255_15",
        [0x0010] = "EPV_SPODES_0.0.96.11.2.255_16",
        [0x0011] = "EPV_SPODES_0.0.96.11.2.255_17",
        [0x0012] = "EPV_SPODES_0.0.96.11.2.255_18",
        [0x0013] = "EPV_SPODES_0.0.96.11.2.255_19",
        [0x0014] = "EPV_SPODES_0.0.96.11.2.255_20",
        [0x0015] = "EPV_SPODES_0.0.96.11.2.255_21",
        [0x0016] = "EPV_SPODES_0.0.96.11.2.255_22",
        [0x0017] = "EPV_SPODES_0.0.96.11.2.255_23",
        [0x0018] = "EPV_SPODES_0.0.96.11.2.255_24",
        [0x0019] = "EPV_SPODES_0.0.96.11.2.255_25",
        [0x001A] = "EPV_SPODES_0.0.96.11.2.255_26",
        [0x001B] = "EPV_SPODES_0.0.96.11.2.255_27",
        [0x001C] = "EPV_SPODES_0.0.96.11.2.255_28",
        [0x001D] = "EPV_SPODES_0.0.96.11.2.255_29"
    };

    /// <summary>
    /// Programming journal codes 1 to 158 (0x9E), the largest table. For example, event code text
    /// "009E" parses to 158 and picks the key ending in _158.
    /// </summary>
    private static readonly Dictionary<int, string> ProgrammingEventCodeKeys = new()
    {
        [0x0001] = "EPV_SPODES_0.0.96.11.3.255_1",
        [0x0002] = "EPV_SPODES_0.0.96.11.3.255_2",
        [0x0003] = "EPV_SPODES_0.0.96.11.3.255_3",
        [0x0004] = "EPV_SPODES_0.0.96.11.3.255_4",
        [0x0005] = "EPV_SPODES_0.0.96.11.3.255_5",
        [0x0006] = "EPV_SPODES_0.0.96.11.3.255_6",
        [0x0007] = "EPV_SPODES_0.0.96.11.3.255_7",
        [0x0008] = "EPV_SPODES_0.0.96.11.3.255_8",
        [0x0009] = "EPV_SPODES_0.0.96.11.3.255_9",
        [0x000A] = "EPV_SPODES_0.0.96.11.3.255_10",
        [0x000B] = "EPV_SPODES_0.0.96.11.3.255_11",
        [0x000C] = "EPV_SPODES_0.0.96.11.3.255_12",
        [0x000D] = "EPV_SPODES_0.0.96.11.3.255_13",
        [0x000E] = "EPV_SPODES_0.0.96.11.3.255_14",
        [0x000F] = "EPV_SPODES_0.0.96.11.3.255_15",
        [0x0010] = "EPV_SPODES_0.0.96.11.3.255_16",
        [0x0011] = "EPV_SPODES_0.0.96.11.3.255_17",
        [0x0012] = "EPV_SPODES_0.0.96.11.3.255_18",
        [0x0013] = "EPV_SPODES_0.0.96.11.3.255_19",
        [0x0014] = "EPV_SPODES_0.0.96.11.3.255_20",
        [0x0015] = "EPV_SPODES_0.0.96.11.3.255_21",
        [0x0016] = "EPV_SPODES_0.0.96.11.3.255_22",
        [0x0017] = "EPV_SPODES_0.0.96.11.3.255_23",
        [0x0018] = "EPV_SPODES_0.0.96.11.3.255_24",
        [0x0019] = "EPV_SPODES_0.0.96.11.3.255_25",
        [0x001A] = "EPV_SPODES_0.0.96.11.3.255_26",
        [0x001B] = "EPV_SPODES_0.0.96.11.3.255_27",
        [0x001C] = "EPV_SPODES_0.0.96.11.3.255_28",
        [0x001D] = "EPV_SPODES_0.0.96.11.3.255_29",
        [0x001E] = "EPV_SPODES_0.0.96.11.3.255_30",
        [0x001F] = "EPV_SPODES_0.0.96.11.3.255_31",
        [0x0020] = "EPV_SPODES_0.0.96.11.3.255_32",
        [0x0021] = "EPV_SPODES_0.0.96.11.3.255_33",
        [0x0022] = "EPV_SPODES_0.0.96.11.3.255_34",
        [0x0023] = "EPV_SPODES_0.0.96.11.3.255_35",
        [0x0024] = "EPV_SPODES_0.0.96.11.3.255_36",
        [0x0025] = "EPV_SPODES_0.0.96.11.3.255_37",
        [0x0026] = "EPV_SPODES_0.0.96.11.3.255_38",
        [0x0027] = "EPV_SPODES_0.0.96.11.3.255_39",
        [0x0028] = "EPV_SPODES_0.0.96.11.3.255_40",
        [0x0029] = "EPV_SPODES_0.0.96.11.3.255_41",
        [0x002A] = "EPV_SPODES_0.0.96.11.3.255_42",
        [0x002B] = "EPV_SPODES_0.0.96.11.3.255_43",
        [0x002C] = "EPV_SPODES_0.0.96.11.3.255_44",
        [0x002D] = "EPV_SPODES_0.0.96.11.3.255_45",
        [0x002E] = "EPV_SPODES_0.0.96.11.3.255_46",
        [0x002F] = "EPV_SPODES_0.0.96.11.3.255_47",
        [0x0030] = "EPV_SPODES_0.0.96.11.3.255_48",
        [0x0031] = "EPV_SPODES_0.0.96.11.3.255_49",
        [0x0032] = "EPV_SPODES_0.0.96.11.3.255_50",
        [0x0033] = "EPV_SPODES_0.0.96.11.3.255_51",
        [0x0034] = "EPV_SPODES_0.0.96.11.3.255_52",
        [0x0035] = "EPV_SPODES_0.0.96.11.3.255_53",
        [0x0036] = "EPV_SPODES_0.0.96.11.3.255_54",
        [0x0037] = "EPV_SPODES_0.0.96.11.3.255_55",
        [0x0038] = "EPV_SPODES_0.0.96.11.3.255_56",
        [0x0039] = "EPV_SPODES_0.0.96.11.3.255_57",
        [0x003A] = "EPV_SPODES_0.0.96.11.3.255_58",
        [0x003B] = "EPV_SPODES_0.0.96.11.3.255_59",
        [0x003C] = "EPV_SPODES_0.0.96.11.3.255_60",
        [0x003D] = "EPV_SPODES_0.0.96.11.3.255_61",
        [0x003E] = "EPV_SPODES_0.0.96.11.3.255_62",
        [0x003F] = "EPV_SPODES_0.0.96.11.3.255_63",
        [0x0040] = "EPV_SPODES_0.0.96.11.3.255_64",
        [0x0041] = "EPV_SPODES_0.0.96.11.3.255_65",
        [0x0042] = "EPV_SPODES_0.0.96.11.3.255_66",
        [0x0043] = "EPV_SPODES_0.0.96.11.3.255_67",
        [0x0044] = "EPV_SPODES_0.0.96.11.3.255_68",
        [0x0045] = "EPV_SPODES_0.0.96.11.3.255_69",
        [0x0046] = "EPV_SPODES_0.0.96.11.3.255_70",
        [0x0047] = "EPV_SPODES_0.0.96.11.3.255_71",
        [0x0048] = "EPV_SPODES_0.0.96.11.3.255_72",
        [0x0049] = "EPV_SPODES_0.0.96.11.3.255_73",
        [0x004A] = "EPV_SPODES_0.0.96.11.3.255_74",
        [0x004B] = "EPV_SPODES_0.0.96.11.3.255_75",
        [0x004C] = "EPV_SPODES_0.0.96.11.3.255_76",
        [0x004D] = "EPV_SPODES_0.0.96.11.3.255_77",
        [0x004E] = "EPV_SPODES_0.0.96.11.3.255_78",
        [0x004F] = "EPV_SPODES_0.0.96.11.3.255_79",
        [0x0050] = "EPV_SPODES_0.0.96.11.3.255_80",
        [0x0051] = "EPV_SPODES_0.0.96.11.3.255_81",
        [0x0052] = "EPV_SPODES_0.0.96.11.3.255_82",
        [0x0053] = "EPV_SPODES_0.0.96.11.3.255_83",
        [0x0054] = "EPV_SPODES_0.0.96.11.3.255_84",
        [0x0055] = "EPV_SPODES_0.0.96.11.3.255_85",
        [0x0056] = "EPV_SPODES_0.0.96.11.3.255_86",
        [0x0057] = "EPV_SPODES_0.0.96.11.3.255_87",
        [0x0058] = "EPV_SPODES_0.0.96.11.3.255_88",
        [0x0059] = "EPV_SPODES_0.0.96.11.3.255_89",
        [0x005A] = "EPV_SPODES_0.0.96.11.3.255_90",
        [0x005B] = "EPV_SPODES_0.0.96.11.3.255_91",
        [0x005C] = "EPV_SPODES_0.0.96.11.3.255_92",
        [0x005D] = "EPV_SPODES_0.0.96.11.3.255_93",
        [0x005E] = "EPV_SPODES_0.0.96.11.3.255_94",
        [0x005F] = "EPV_SPODES_0.0.96.11.3.255_95",
        [0x0060] = "EPV_SPODES_0.0.96.11.3.255_96",
        [0x0061] = "EPV_SPODES_0.0.96.11.3.255_97",
        [0x0062] = "EPV_SPODES_0.0.96.11.3.255_98",
        [0x0063] = "EPV_SPODES_0.0.96.11.3.255_99",
        [0x0064] = "EPV_SPODES_0.0.96.11.3.255_100",
        [0x0065] = "EPV_SPODES_0.0.96.11.3.255_101",
        [0x0066] = "EPV_SPODES_0.0.96.11.3.255_102",
        [0x0067] = "EPV_SPODES_0.0.96.11.3.255_103",
        [0x0068] = "EPV_SPODES_0.0.96.11.3.255_104",
        [0x0069] = "EPV_SPODES_0.0.96.11.3.255_105",
        [0x006A] = "EPV_SPODES_0.0.96.11.3.255_106",
        [0x006B] = "EPV_SPODES_0.0.96.11.3.255_107",
        [0x006C] = "EPV_SPODES_0.0.96.11.3.255_108",
        [0x006D] = "EPV_SPODES_0.0.96.11.3.255_109",
        [0x006E] = "EPV_SPODES_0.0.96.11.3.255_110",
        [0x006F] = "EPV_SPODES_0.0.96.11.3.255_111",
        [0x0070] = "EPV_SPODES_0.0.96.11.3.255_112",
        [0x0071] = "EPV_SPODES_0.0.96.11.3.255_113",
        [0x0072] = "EPV_SPODES_0.0.96.11.3.255_114",
        [0x0073] = "EPV_SPODES_0.0.96.11.3.255_115",
        [0x0074] = "EPV_SPODES_0.0.96.11.3.255_116",
        [0x0075] = "EPV_SPODES_0.0.96.11.3.255_117",
        [0x0076] = "EPV_SPODES_0.0.96.11.3.255_118",
        [0x0077] = "EPV_SPODES_0.0.96.11.3.255_119",
        [0x0078] = "EPV_SPODES_0.0.96.11.3.255_120",
        [0x0079] = "EPV_SPODES_0.0.96.11.3.255_121",
        [0x007A] = "EPV_SPODES_0.0.96.11.3.255_122",
        [0x007B] = "EPV_SPODES_0.0.96.11.3.255_123",
        [0x007C] = "EPV_SPODES_0.0.96.11.3.255_124",
        [0x007D] = "EPV_SPODES_0.0.96.11.3.255_125",
        [0x007E] = "EPV_SPODES_0.0.96.11.3.255_126",
        [0x007F] = "EPV_SPODES_0.0.96.11.3.255_127",
        [0x0080] = "EPV_SPODES_0.0.96.11.3.255_128",
        [0x0081] = "EPV_SPODES_0.0.96.11.3.255_129",
        [0x0082] = "EPV_SPODES_0.0.96.11.3.255_130",
        [0x0083] = "EPV_SPODES_0.0.96.11.3.255_131",
        [0x0084] = "EPV_SPODES_0.0.96.11.3.255_132",
        [0x0085] = "EPV_SPODES_0.0.96.11.3.255_133",
        [0x0086] = "EPV_SPODES_0.0.96.11.3.255_134",
        [0x0087] = "EPV_SPODES_0.0.96.11.3.255_135",
        [0x0088] = "EPV_SPODES_0.0.96.11.3.255_136",
        [0x0089] = "EPV_SPODES_0.0.96.11.3.255_137",
        [0x008A] = "EPV_SPODES_0.0.96.11.3.255_138",
        [0x008B] = "EPV_SPODES_0.0.96.11.3.255_139",
        [0x008C] = "EPV_SPODES_0.0.96.11.3.255_140",
        [0x008D] = "EPV_SPODES_0.0.96.11.3.255_141",
        [0x008E] = "EPV_SPODES_0.0.96.11.3.255_142",
        [0x008F] = "EPV_SPODES_0.0.96.11.3.255_143",
        [0x0090] = "EPV_SPODES_0.0.96.11.3.255_144",
        [0x0091] = "EPV_SPODES_0.0.96.11.3.255_145",
        [0x0092] = "EPV_SPODES_0.0.96.11.3.255_146",
        [0x0093] = "EPV_SPODES_0.0.96.11.3.255_147",
        [0x0094] = "EPV_SPODES_0.0.96.11.3.255_148",
        [0x0095] = "EPV_SPODES_0.0.96.11.3.255_149",
        [0x0096] = "EPV_SPODES_0.0.96.11.3.255_150",
        [0x0097] = "EPV_SPODES_0.0.96.11.3.255_151",
        [0x0098] = "EPV_SPODES_0.0.96.11.3.255_152",
        [0x0099] = "EPV_SPODES_0.0.96.11.3.255_153",
        [0x009A] = "EPV_SPODES_0.0.96.11.3.255_154",
        [0x009B] = "EPV_SPODES_0.0.96.11.3.255_155",
        [0x009C] = "EPV_SPODES_0.0.96.11.3.255_156",
        [0x009D] = "EPV_SPODES_0.0.96.11.3.255_157",
        [0x009E] = "EPV_SPODES_0.0.96.11.3.255_158"
    };

    /// <summary>
    /// Self-diagnostic codes 1 to 19. The first eight keys are written in decimal and the rest in
    /// hex, but both forms give the same int values.
    /// </summary>
    private static readonly Dictionary<int, string> SelfDiagnosticEventCodeKeys = new()
    {
        [1] = "EPV_SPODES_0.0.96.11.7.255_1",
        [2] = "EPV_SPODES_0.0.96.11.7.255_2",
        [3] = "EPV_SPODES_0.0.96.11.7.255_3",
        [4] = "EPV_SPODES_0.0.96.11.7.255_4",
        [5] = "EPV_SPODES_0.0.96.11.7.255_5",
        [6] = "EPV_SPODES_0.0.96.11.7.255_6",
        [7] = "EPV_SPODES_0.0.96.11.7.255_7",
        [8] = "EPV_SPODES_0.0.96.11.7.255_8",
        [0x0009] = "EPV_SPODES_0.0.96.11.7.255_9",
        [0x000A] = "EPV_SPODES_0.0.96.11.7.255_10",
        [0x000B] = "EPV_SPODES_0.0.96.11.7.255_11",
        [0x000C] = "EPV_SPODES_0.0.96.11.7.255_12",
        [0x000D] = "EPV_SPODES_0.0.96.11.7.255_13",
        [0x000E] = "EPV_SPODES_0.0.96.11.7.255_14",
        [0x000F] = "EPV_SPODES_0.0.96.11.7.255_15",
        [0x0010] = "EPV_SPODES_0.0.96.11.7.255_16",
        [0x0011] = "EPV_SPODES_0.0.96.11.7.255_17",
        [0x0012] = "EPV_SPODES_0.0.96.11.7.255_18",
        [0x0013] = "EPV_SPODES_0.0.96.11.7.255_19"
    };

    /// <summary>
    /// Picks the code table for a journal. Each journal 0.0.99.98.N.255 points to the table whose
    /// keys name event object 0.0.96.11.N.255 with the same N. Only these five journals get
    /// descriptions. For any other journal, even one listed in LogNames, GetEventDescription
    /// returns the decimal code.
    /// </summary>
    private static readonly Dictionary<string, Dictionary<int, string>> EventCodeKeysByJournal = new(StringComparer.Ordinal)
    {
        ["0.0.99.98.4.255"] = ExternalImpactEventCodeKeys,
        ["0.0.99.98.0.255"] = VoltageEventCodeKeys,
        ["0.0.99.98.2.255"] = OnOffEventCodeKeys,
        ["0.0.99.98.3.255"] = ProgrammingEventCodeKeys,
        ["0.0.99.98.7.255"] = SelfDiagnosticEventCodeKeys,
    };

    /// <summary>
    /// Looks up the resource key for the OBIS code, then the localized text. For example,
    /// '1.0.98.2.0.255' gives key JournalDaily and whatever that resource holds for the current UI
    /// culture, while '9.9.9.9.9.9' comes back unchanged. A null obisCode reaches
    /// Dictionary.TryGetValue, which throws ArgumentNullException.
    /// </summary>
    public static string GetJournalName(string obisCode)
    {
        if (!LogNames.TryGetValue(obisCode, out string? resourceKey))
        {
            // An unknown code is shown as the OBIS text itself, so callers can display the result
            // without checking it.
            return obisCode;
        }

        // GetString returns null when the key has no resource. That case and an empty string both
        // fall back to the OBIS code, so a journal listed above but missing from the resource file
        // still shows its code.
        string? name = Resources.ResourceManager.GetString(resourceKey);
        return string.IsNullOrEmpty(name) ? obisCode : name;
    }
    /// <summary>
    /// Parses eventCodeHex as hexadecimal, picks the code table for journalObis, and reads the text
    /// for the code's resource key from the shared library's resources. For example, journal
    /// '0.0.99.98.2.255' with '001A' parses to 26, selects OnOffEventCodeKeys and uses key
    /// EPV_SPODES_0.0.96.11.2.255_26. The same code under journal '0.0.99.98.1.255', which has no
    /// table, returns '26'.
    /// </summary>
    public static string GetEventDescription(string journalObis, string eventCodeHex)
    {
        // HexNumber accepts the digits 0-9 and A-F in either case, leading zeros and surrounding
        // whitespace. Text above FFFF does not fit in a ushort and fails, as does empty text.
        if (!ushort.TryParse(
                eventCodeHex,
                NumberStyles.HexNumber,
                CultureInfo.InvariantCulture,
                out ushort code))
        {
            // Text that fails to parse is returned as given, so 'ZZ' stays 'ZZ'.
            return eventCodeHex;
        }

        // The ushort code widens to int for the inner lookup. An unknown journal and a code
        // outside the journal's table share the same fallback.
        if (!EventCodeKeysByJournal.TryGetValue(journalObis, out Dictionary<int, string>? codes)
            || !codes.TryGetValue(code, out string? resourceKey))
        {
            // The fallback is the decimal form, not the hex input, so '00FF' gives '255'.
            return $"{code}";
        }

        // Fully qualified because the imported PushListener.Properties namespace would otherwise
        // make Resources mean the plugin's own resource class.
        string? description =
            global::Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties.Resources.ResourceManager.GetString(resourceKey);

        // A key whose resource text is missing or empty also gives the decimal code.
        return string.IsNullOrEmpty(description) ? $"{code}" : description;
    }
}
