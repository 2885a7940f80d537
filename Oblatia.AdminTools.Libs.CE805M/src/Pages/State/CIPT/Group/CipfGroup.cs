/*
 * Fills a read-only panel of device state values from a single device query. The constructor
 * builds a non-editable group of read parameters and keeps a field reference to each one. Exchange
 * calls ExecuteAsync, which invokes the "ReadCipsState" command through the session and sets every
 * parameter's execution state from the outcome. Exchange then copies each property of the returned
 * state into its parameter, turning flags and coded values into localized text. If the query
 * throws, no values are written, so the panel keeps whatever it showed before.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using System.Collections.ObjectModel;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GeneralCommands.CEAC_R_CIPS_STATE;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.State.CIPT.Group;

/// <summary>
/// Page group whose parameters are only read from the device, never written back, which is why
/// every entry is a ReadParameter.
/// </summary>
public class CipfGroup : Abstractions.GroupWrapperBase
{
    #region Fields
    /// <summary>
    /// Each field refers to the same object placed in group.Parameters, so a value assigned through
    /// a field is what the group's collection holds.
    /// </summary>
    private readonly Parameter _ModuleIdentifiers;
    private readonly Parameter _SerialNumber;
    private readonly Parameter _HardwareVersion;
    private readonly Parameter _SoftwareVersion;
    private readonly Parameter _SoftwareBuildTime;
    private readonly Parameter _RemainingMasterIdAttempts;
    private readonly Parameter _IsDebugSoftware;
    private readonly Parameter _UptimeSeconds;
    private readonly Parameter _SupportsRecoveryMode;
    private readonly Parameter _HighPerformanceMode;
    private readonly Parameter _BatteryVoltage;
    private readonly Parameter _ProtectionLineState;
    private readonly Parameter _UsbPacketMode;
    private readonly Parameter _ValidateCommandChecksum;
    private readonly Parameter _CalculateResponseChecksum;
    private readonly Parameter _TotalStorageSize;
    private readonly Parameter _UsedStorageSize;
    private readonly Parameter _KeyServerAddress;
    private readonly Parameter _LastKeyUpdateTime;
    private readonly Parameter _ExplicitSymmetricKeyAssignment;
    private readonly Parameter _KeyValidityPeriod;
    private readonly Parameter _DaysUntilKeyExpiration;
    private readonly Parameter _ExpirationWarningDays;
    private readonly Parameter _MaxKeyLifetimeDays;
    private readonly Parameter _AvailableKeyUpdates;
    private readonly Parameter _KeyPolicyName;
    private readonly Parameter _HashAlgorithmName;
    private readonly Parameter _HashAlgorithmId;
    private readonly Parameter _HashOutputSize;
    private readonly Parameter _SignatureAlgorithmName;
    private readonly Parameter _SignatureAlgorithmId;
    private readonly Parameter _SignatureSize;
    private readonly Parameter _SymmetricEncryptionAlgorithmName;
    private readonly Parameter _SymmetricEncryptionAlgorithmId;
    private readonly Parameter _SymmetricEncryptionSize;

    #endregion

    #region Ctor
    /// <summary>
    /// Stores the runtime in the base class field, then builds the group. The caption is looked up
    /// as a localized string keyed by the class name, and editing, check boxes and the title are
    /// all turned off.
    /// </summary>
    public CipfGroup(Runtime runtime)
    {
        _runtime = runtime;

        // Each assignment inside the collection initializer both stores the parameter in its field
        // and adds it to the collection. The initializer's order is therefore the order of the
        // entries in Parameters.
        group = new Oblatia.AdminTools.DataModel.Group
        {
            Caption = Main.GetString(nameof(CipfGroup)),
            Editable = false,
            CheckBoxShow = false,
            ShowTitle = false,
            Parameters = new ObservableCollection<Parameter>
            {
                (_ModuleIdentifiers = new ReadParameter("ModuleIdentifiers")),
                (_SerialNumber = new ReadParameter("SerialNumberCipf")),
                (_HardwareVersion = new ReadParameter("HardwareVersion")),
                (_SoftwareVersion = new ReadParameter("SoftwareVersion")),
                (_SoftwareBuildTime = new ReadParameter("SoftwareBuildTime")),
                (_RemainingMasterIdAttempts = new ReadParameter("RemainingMasterIdAttempts")),
                (_IsDebugSoftware = new ReadParameter("IsDebugSoftware")),
                (_UptimeSeconds = new ReadParameter("UptimeSeconds")),
                (_SupportsRecoveryMode = new ReadParameter("SupportsRecoveryMode")),
                (_HighPerformanceMode = new ReadParameter("HighPerformanceMode")),
                (_BatteryVoltage = new ReadParameter("BatteryVoltage")),
                (_ProtectionLineState = new ReadParameter("ProtectionLineState")),
                (_UsbPacketMode = new ReadParameter("UsbPacketMode")),
                (_ValidateCommandChecksum = new ReadParameter("ValidateCommandChecksum")),
                (_CalculateResponseChecksum = new ReadParameter("CalculateResponseChecksum")),
                (_TotalStorageSize = new ReadParameter("TotalStorageSize")),
                (_UsedStorageSize = new ReadParameter("UsedStorageSize")),
                (_KeyServerAddress = new ReadParameter("KeyServerAddress")),
                (_LastKeyUpdateTime = new ReadParameter("LastKeyUpdateTime")),
                (_ExplicitSymmetricKeyAssignment = new ReadParameter("ExplicitSymmetricKeyAssignment")),
                (_KeyValidityPeriod = new ReadParameter("KeyValidityPeriod")),
                (_DaysUntilKeyExpiration = new ReadParameter("DaysUntilKeyExpiration")),
                (_ExpirationWarningDays = new ReadParameter("ExpirationWarningDays")),
                (_MaxKeyLifetimeDays = new ReadParameter("MaxKeyLifetimeDays")),
                (_AvailableKeyUpdates = new ReadParameter("AvailableKeyUpdates")),
                (_KeyPolicyName = new ReadParameter("KeyPolicyName")),
                (_HashAlgorithmName = new ReadParameter("HashAlgorithmName")),
                (_HashAlgorithmId = new ReadParameter("HashAlgorithmId")),
                (_HashOutputSize = new ReadParameter("HashOutputSize")),
                (_SignatureAlgorithmName = new ReadParameter("SignatureAlgorithmName")),
                (_SignatureAlgorithmId = new ReadParameter("SignatureAlgorithmId")),
                (_SignatureSize = new ReadParameter("SignatureSize")),
                (_SymmetricEncryptionAlgorithmName = new ReadParameter("SymmetricEncryptionAlgorithmName")),
                (_SymmetricEncryptionAlgorithmId = new ReadParameter("SymmetricEncryptionAlgorithmId")),
                (_SymmetricEncryptionSize = new ReadParameter("SymmetricEncryptionSize"))
            }
        };
    }
    #endregion

    #region Exchange
    /// <summary>
    /// Runs one query and maps its result onto the group. ExecuteAsync has already marked every
    /// parameter Done by the time the values below are written.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        var result = await ExecuteAsync<CipsState>(context, ct, "ReadCipsState");

        // Each write goes to the first entry of the parameter's Values, so this relies on every
        // ReadParameter having at least one value entry.
        _ModuleIdentifiers.Values[0].Value = result.ModuleIdentifiers;
        _SerialNumber.Values[0].Value = result.SerialNumber;
        _HardwareVersion.Values[0].Value = result.HardwareVersion;
        _SoftwareVersion.Values[0].Value = result.SoftwareVersion;
        _SoftwareBuildTime.Values[0].Value = result.SoftwareBuildTime;
        _RemainingMasterIdAttempts.Values[0].Value = result.RemainingMasterIdAttempts;
        // A boolean flag is shown as localized text: true looks up "Yes" and false looks up "No".
        // The same pattern is used for the other flags below.
        _IsDebugSoftware.Values[0].Value = result.IsDebugSoftware ? Main.GetString("Yes") : Main.GetString("No");
        _UptimeSeconds.Values[0].Value = result.UptimeSeconds;
        _SupportsRecoveryMode.Values[0].Value = result.SupportsRecoveryMode ? Main.GetString("Yes") : Main.GetString("No");
        // The resource key is the fixed prefix joined to the value's string form. For example, a
        // value that prints as 2 is looked up under "HighPerfomanceMode_2".
        _HighPerformanceMode.Values[0].Value = Main.GetString($"HighPerfomanceMode_{result.HighPerformanceMode}");
        _BatteryVoltage.Values[0].Value = result.BatteryVoltage;
        // Here the value's string form itself is the resource key, with no prefix. The same holds
        // for UsbPacketMode and KeyValidityPeriod.
        _ProtectionLineState.Values[0].Value = Main.GetString($"{result.ProtectionLineState}");
        _UsbPacketMode.Values[0].Value = Main.GetString($"{result.UsbPacketMode}");
        _ValidateCommandChecksum.Values[0].Value = result.ValidateCommandChecksum ? Main.GetString("Yes") : Main.GetString("No");
        _CalculateResponseChecksum.Values[0].Value = result.CalculateResponseChecksum ? Main.GetString("Yes") : Main.GetString("No");
        _TotalStorageSize.Values[0].Value = result.TotalStorageSize;
        _UsedStorageSize.Values[0].Value = result.UsedStorageSize;
        _KeyServerAddress.Values[0].Value = result.KeyServerAddress;
        _LastKeyUpdateTime.Values[0].Value = result.LastKeyUpdateTime;
        _ExplicitSymmetricKeyAssignment.Values[0].Value = result.ExplicitSymmetricKeyAssignment ? Main.GetString("Yes") : Main.GetString("No");
        _KeyValidityPeriod.Values[0].Value = Main.GetString($"{result.KeyValidityPeriod}");
        _DaysUntilKeyExpiration.Values[0].Value = result.DaysUntilKeyExpiration;
        _ExpirationWarningDays.Values[0].Value = result.ExpirationWarningDays;
        _MaxKeyLifetimeDays.Values[0].Value = result.MaxKeyLifetimeDays;
        _AvailableKeyUpdates.Values[0].Value = result.AvailableKeyUpdates;
        _KeyPolicyName.Values[0].Value = result.KeyPolicyName;
        _HashAlgorithmName.Values[0].Value = result.HashAlgorithmName;
        _HashAlgorithmId.Values[0].Value = result.HashAlgorithmId;
        _HashOutputSize.Values[0].Value = result.HashOutputSize;
        _SignatureAlgorithmName.Values[0].Value = result.SignatureAlgorithmName;
        _SignatureAlgorithmId.Values[0].Value = result.SignatureAlgorithmId;
        _SignatureSize.Values[0].Value = result.SignatureSize;
        _SymmetricEncryptionAlgorithmName.Values[0].Value = result.SymmetricEncryptionAlgorithmName;
        _SymmetricEncryptionAlgorithmId.Values[0].Value = result.SymmetricEncryptionAlgorithmId;
        _SymmetricEncryptionSize.Values[0].Value = result.SymmetricEncryptionSize;
    }


    /// <summary>
    /// Invokes a named device command and returns its typed result. The session is cast to
    /// IDeviceCommandInvoker, so a session without that interface makes the cast throw, and the
    /// general catch below handles it. Invoke is asked for a Task&lt;T&gt;, which is then awaited
    /// to get the value.
    /// </summary>
    private async Task<T> ExecuteAsync<T>(PageExchangeContext context, CancellationToken ct, string method)
    {
        try
        {
            var result = await ((IDeviceCommandInvoker)context.Session).Invoke<Task<T>>(method, ct);
            // Status is updated for the whole group at once, because all the parameters come from
            // this single command.
            foreach (var parameter in group.Parameters)
            {
                parameter.ExecState = ParameterExecutionState.Done;
            }
            return result;
        }
        catch (TimeoutException)
        {
            // A timeout is rethrown with a message that depends on the channel. If the channel
            // reports Connected, the device is said not to respond; if the channel is null or in
            // any other state, the connection is said not to be established. On this path the
            // parameters' execution state is not changed.
            throw new TimeoutException(context.Session.Channel?.ConnectionState == ConnectionStates.Connected
                ? Main.GetString("Error_DeviceNotResponding")
                : Main.GetString("Error_ConnectionNotEstablished"));
        }
        catch (Exception ex)
        {
            // Any other failure marks every parameter Error before the exception propagates.
            foreach (var parameter in group.Parameters)
            {
                parameter.ExecState = ParameterExecutionState.Error;
            }
            // If the caught exception wraps another one, the inner exception is thrown instead,
            // which unwraps exactly one level; otherwise the caught exception itself is rethrown.
            throw ex.InnerException ?? ex;
        }
    }



    #endregion

}
