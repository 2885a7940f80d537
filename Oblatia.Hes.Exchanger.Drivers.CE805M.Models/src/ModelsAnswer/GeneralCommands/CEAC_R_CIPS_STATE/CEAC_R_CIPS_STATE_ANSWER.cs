/*
 * Decodes a reply of null-byte-separated text fields into a CipsState. The pieces returned by
 * SplitByNullByte are each decoded as UTF-8 into a list, and the fields are then read by position
 * from index 0 to 34. The order of that list alone fixes what each value means, so the mapping
 * must follow the device's field order exactly.
 */
using System;
using System.Linq;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using System.Globalization;


namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GeneralCommands.CEAC_R_CIPS_STATE
{
    public class CEAC_R_CIPS_STATE_ANSWER
    {
        public CipsState Answer { get; }

        public CEAC_R_CIPS_STATE_ANSWER(Memory<byte> bytes)
        {
            // At least 35 pieces are needed. With fewer, reading an index past the end throws
            // ArgumentOutOfRangeException; any pieces after index 34 are ignored.
            var spans = UspdTypeConverter.SplitByNullByte(bytes).Select(parametr => UspdTypeConverter.GetStringUTF8(parametr)).ToList();
            // Numbers use int.Parse, long.Parse and double.Parse, which throw FormatException on
            // non-numeric text. The int, long and DateTime parses follow the current culture,
            // while the battery voltage uses the invariant culture, so a dot separator such as
            // 3.65 parses on any machine. Flags are true for any text other than "0", including an
            // empty field. Enum fields pass through an unchecked sbyte or byte cast, so "255" cast
            // to sbyte becomes -1, and "256" cast to byte becomes 0.
            var cipsstate = new CipsState()
            {
                ModuleIdentifiers = spans[0],
                SerialNumber = spans[1],
                HardwareVersion = int.Parse(spans[2]),
                SoftwareVersion = int.Parse(spans[3]),
                SoftwareBuildTime = DateTime.Parse(spans[4]),
                RemainingMasterIdAttempts = int.Parse(spans[5]),
                IsDebugSoftware = spans[6] != "0",
                UptimeSeconds = int.Parse(spans[7]),
                SupportsRecoveryMode = spans[8] != "0",
                HighPerformanceMode = (HighPerformanceModes)(sbyte)int.Parse(spans[9]),
                BatteryVoltage = double.Parse(spans[10], CultureInfo.InvariantCulture),
                ProtectionLineState = (InterfaceLineState)(sbyte)int.Parse(spans[11]),
                UsbPacketMode = (UsbPacketMode)(byte)int.Parse(spans[12]),
                ValidateCommandChecksum = spans[13] != "0",
                CalculateResponseChecksum = spans[14] != "0",
                TotalStorageSize = long.Parse(spans[15]),
                UsedStorageSize = long.Parse(spans[16]),
                KeyServerAddress = spans[17],
                LastKeyUpdateTime = DateTime.Parse(spans[18]),
                ExplicitSymmetricKeyAssignment = spans[19] != "0",
                KeyValidityPeriod = (KeyValidityPeriod)(sbyte)int.Parse(spans[20]),
                DaysUntilKeyExpiration = int.Parse(spans[21]),
                ExpirationWarningDays = int.Parse(spans[22]),
                MaxKeyLifetimeDays = int.Parse(spans[23]),
                AvailableKeyUpdates = int.Parse(spans[24]),
                KeyPolicyName = spans[25],
                HashAlgorithmName = spans[26],
                HashAlgorithmId = spans[27],
                HashOutputSize = int.Parse(spans[28]),
                SignatureAlgorithmName = spans[29],
                SignatureAlgorithmId = spans[30],
                SignatureSize = int.Parse(spans[31]),
                SymmetricEncryptionAlgorithmName = spans[32],
                SymmetricEncryptionAlgorithmId = spans[33],
                SymmetricEncryptionSize = int.Parse(spans[34])
            };

            Answer = cipsstate;
        }
    }

    /// <summary>
    /// Holds the decoded state as a flat record, with each property filled from one positional text
    /// field.
    /// </summary>
    public class CipsState
    {
        public string ModuleIdentifiers { get; set; }
        public string SerialNumber { get; set; }
        public int HardwareVersion { get; set; }
        public int SoftwareVersion { get; set; }
        public DateTime SoftwareBuildTime { get; set; }
        public int RemainingMasterIdAttempts { get; set; }
        public bool IsDebugSoftware { get; set; }
        public int UptimeSeconds { get; set; }
        public bool SupportsRecoveryMode { get; set; }
        public HighPerformanceModes HighPerformanceMode { get; set; }
        public double BatteryVoltage { get; set; }
        public InterfaceLineState ProtectionLineState { get; set; }
        public UsbPacketMode UsbPacketMode { get; set; }
        public bool ValidateCommandChecksum { get; set; }
        public bool CalculateResponseChecksum { get; set; }
        public long TotalStorageSize { get; set; }
        public long UsedStorageSize { get; set; }
        public string KeyServerAddress { get; set; }
        public DateTime LastKeyUpdateTime { get; set; }
        public bool ExplicitSymmetricKeyAssignment { get; set; }
        public KeyValidityPeriod KeyValidityPeriod { get; set; }
        public int DaysUntilKeyExpiration { get; set; }
        public int ExpirationWarningDays { get; set; }
        public int MaxKeyLifetimeDays { get; set; }
        public int AvailableKeyUpdates { get; set; }
        public string KeyPolicyName { get; set; }
        public string HashAlgorithmName { get; set; }
        public string HashAlgorithmId { get; set; }
        public int HashOutputSize { get; set; }
        public string SignatureAlgorithmName { get; set; }
        public string SignatureAlgorithmId { get; set; }
        public int SignatureSize { get; set; }
        public string SymmetricEncryptionAlgorithmName { get; set; }
        public string SymmetricEncryptionAlgorithmId { get; set; }
        public int SymmetricEncryptionSize { get; set; }
    }
}
