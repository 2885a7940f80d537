/*
 * Collects the device information parameters into one read-only group with check boxes shown and
 * all checked, taking every parameter instance ready-made from the constructor. Parameters keeps
 * them in the order they are added, and Load, Save and Handle all walk that list, so a parameter
 * left out of it is neither persisted nor read. Load and Save move each parameter's first value to
 * and from a key-value store under the key in its AtLibraryKey attribute. On a Read action, Handle
 * asks the session for the state named by each visible, changed parameter's HES_STATE_KEY meta and
 * writes the answer back.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using System.Threading;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation;

public class InformationGroup : GroupEx
{
    private Runtime _runtime;
    private readonly ICEStringLocalizer _localizer;

    private readonly Im1Parameter _AT_HIGH_VOLTAGE_IM1_SERIAL_NUMBER;
    private readonly Im2Parameter _AT_HIGH_VOLTAGE_IM2_SERIAL_NUMBER;
    private readonly SerialNumberParameter _AT_SERIAL_NUMBER_PARAMETER;
    private readonly DeviceModelParameter _AT_DEVICE_MODEL_PARAMETER;
    private readonly DeviceTypeParameter _AT_DEVICE_TYPE_PARAMETER;
    private readonly SpodesSpecificationVersionParameter _AT_SPODES_SPECIFICATION_VERSION_PARAMETER;
    private readonly SmpmSpecificationVersionParameter _AT_SMPM_SPECIFICATION_VERSION_PARAMETER;
    private readonly ManufacturerNameParameter _AT_MANUFACTURER_NAME_PARAMETER;
    private readonly MetrologySignificantPartVersionParameter _AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER;
    private readonly DeviceFirmwareParameter _AT_FIRMWARE_PARAMETER;
    private readonly ManufactureDateParameter _AT_DEVICE_MANUFACTURE_DATE_PARAMETER;
    private readonly NonMetrologySignificantPartChecksumParameter _AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER;
    private readonly CurrentTransformationRatioParameter _AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER;
    private readonly VoltageTransformationRatioParameter _AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER;
    private readonly MaximumCurrentParameter _AT_MAXIMUM_CURRENT_PARAMETER;
    private readonly NominalCurrentParameter _AT_NOMINAL_CURRENT_PARAMETER;
    private readonly NominalVoltageParameter _AT_NOMINAL_VOLTAGE_PARAMETER;
    private readonly MeterConstantForActiveEnergyParameter _AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER;
    private readonly MeterConstantForReactiveEnergyParameter _AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER;
    private readonly NominalFrequencyParameter _AT_NOMINAL_FREQUENCY;
    private readonly DevicePointParameter _AT_DEVICE_POINT;
    private readonly DeviceLogicalNameParameter _AT_DEVICE_LOGICAL_NAME;
    private readonly AgreedVoltageParameter _AT_AGREED_VOLTAGE_POWER_SUPPLY;

    /// <summary>
    /// Every parameter arrives already built; the constructor only chooses which of them join
    /// Parameters and in what order, then keeps each one in its field. The version decides only
    /// whether the two Im parameters are included.
    /// </summary>
    public InformationGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version,
        Im1Parameter AT_HIGH_VOLTAGE_IM1_SERIAL_NUMBER,
        Im2Parameter AT_HIGH_VOLTAGE_IM2_SERIAL_NUMBER,
        DeviceLogicalNameParameter AT_DEVICE_LOGICAL_NAME,
        SerialNumberParameter AT_SERIAL_NUMBER_PARAMETER, DeviceModelParameter AT_DEVICE_MODEL_PARAMETER,
        DeviceTypeParameter AT_DEVICE_TYPE_PARAMETER,
        SpodesSpecificationVersionParameter AT_SPODES_SPECIFICATION_VERSION_PARAMETER,
        SmpmSpecificationVersionParameter AT_SMPM_SPECIFICATION_VERSION_PARAMETER,
        ManufacturerNameParameter AT_MANUFACTURER_NAME_PARAMETER,
        MetrologySignificantPartVersionParameter AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER,
        ManufactureDateParameter AT_DEVICE_MANUFACTURE_DATE_PARAMETER,
        NonMetrologySignificantPartChecksumParameter AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER,
        CurrentTransformationRatioParameter AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER,
        VoltageTransformationRatioParameter AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER,
        MaximumCurrentParameter AT_MAXIMUM_CURRENT_PARAMETER,
        NominalCurrentParameter AT_NOMINAL_CURRENT_PARAMETER,
        NominalVoltageParameter AT_NOMINAL_VOLTAGE_PARAMETER,
        MeterConstantForActiveEnergyParameter AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER,
        MeterConstantForReactiveEnergyParameter AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER,
        DeviceFirmwareParameter AT_FIRMWARE_PARAMETER, NominalFrequencyParameter AT_NOMINAL_FREQUENCY
, DevicePointParameter AT_DEVICE_POINT
, AgreedVoltageParameter AT_AGREED_VOLTAGE_POWER_SUPPLY
    )
    {
        _runtime = runtime;
        _localizer = localizer;

        Caption = _localizer["AT_LIB_NODE_INFORMATION_PAGE"];

        Editable = false;
        CheckBoxShow = true;
        CheckAll = true;

        ObservableCollection<Parameter> parameters = new();
        // string.Contains here is ordinal and case-sensitive: a symbol containing "CE401" puts Im1
        // and Im2 first in the list, while for any other symbol they are kept in their fields but
        // never enter Parameters, so Load, Save and Handle pass them by.
        if (version.Symbol.Contains("CE401"))
        {
            parameters.Add(AT_HIGH_VOLTAGE_IM1_SERIAL_NUMBER);
            parameters.Add(AT_HIGH_VOLTAGE_IM2_SERIAL_NUMBER);
        }



        parameters.Add(AT_DEVICE_LOGICAL_NAME);

        parameters.Add(AT_MANUFACTURER_NAME_PARAMETER);
        parameters.Add(AT_SERIAL_NUMBER_PARAMETER);
        parameters.Add(AT_DEVICE_TYPE_PARAMETER);
        parameters.Add(AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER);
        parameters.Add(AT_FIRMWARE_PARAMETER);
        parameters.Add(AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER);

        parameters.Add(AT_SPODES_SPECIFICATION_VERSION_PARAMETER);
        parameters.Add(AT_SMPM_SPECIFICATION_VERSION_PARAMETER);
        parameters.Add(AT_DEVICE_MODEL_PARAMETER);

        parameters.Add(AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER);
        parameters.Add(AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER);
        parameters.Add(AT_NOMINAL_VOLTAGE_PARAMETER);
        parameters.Add(AT_NOMINAL_FREQUENCY);
        parameters.Add(AT_NOMINAL_CURRENT_PARAMETER);
        parameters.Add(AT_MAXIMUM_CURRENT_PARAMETER);
        parameters.Add(AT_AGREED_VOLTAGE_POWER_SUPPLY);

        parameters.Add(AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER);
        parameters.Add(AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER);

        parameters.Add(AT_DEVICE_MANUFACTURE_DATE_PARAMETER);


        parameters.Add(AT_DEVICE_POINT);
        Parameters = parameters;


        _AT_SERIAL_NUMBER_PARAMETER = AT_SERIAL_NUMBER_PARAMETER;
        _AT_DEVICE_MODEL_PARAMETER = AT_DEVICE_MODEL_PARAMETER;
        _AT_DEVICE_TYPE_PARAMETER = AT_DEVICE_TYPE_PARAMETER;
        _AT_SPODES_SPECIFICATION_VERSION_PARAMETER = AT_SPODES_SPECIFICATION_VERSION_PARAMETER;
        _AT_SMPM_SPECIFICATION_VERSION_PARAMETER = AT_SMPM_SPECIFICATION_VERSION_PARAMETER;
        _AT_MANUFACTURER_NAME_PARAMETER = AT_MANUFACTURER_NAME_PARAMETER;
        _AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER = AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER;
        _AT_FIRMWARE_PARAMETER = AT_FIRMWARE_PARAMETER;
        _AT_DEVICE_MANUFACTURE_DATE_PARAMETER = AT_DEVICE_MANUFACTURE_DATE_PARAMETER;
        _AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER =
            AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER;
        _AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER = AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER;
        _AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER = AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER;
        _AT_MAXIMUM_CURRENT_PARAMETER = AT_MAXIMUM_CURRENT_PARAMETER;
        _AT_NOMINAL_CURRENT_PARAMETER = AT_NOMINAL_CURRENT_PARAMETER;
        _AT_NOMINAL_VOLTAGE_PARAMETER = AT_NOMINAL_VOLTAGE_PARAMETER;
        _AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER = AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER;
        _AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER = AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER;
        _AT_NOMINAL_FREQUENCY = AT_NOMINAL_FREQUENCY;
        _AT_DEVICE_POINT = AT_DEVICE_POINT;
        _AT_DEVICE_LOGICAL_NAME = AT_DEVICE_LOGICAL_NAME;
        _AT_AGREED_VOLTAGE_POWER_SUPPLY = AT_AGREED_VOLTAGE_POWER_SUPPLY;
        _AT_HIGH_VOLTAGE_IM1_SERIAL_NUMBER = AT_HIGH_VOLTAGE_IM1_SERIAL_NUMBER;
        _AT_HIGH_VOLTAGE_IM2_SERIAL_NUMBER = AT_HIGH_VOLTAGE_IM2_SERIAL_NUMBER;

        // Gives each listed parameter a back-reference to this group; Im1 and Im2 get none when
        // the CE401 branch was not taken, since they are not in Parameters.
        foreach (var parameter in Parameters)
        {
            parameter.GroupObj = this;
        }
    }

    /// <summary>
    /// Restores values written by Save: a parameter without an AtLibraryKey is skipped, and a key
    /// for which the store returns null leaves the current value in place. Each listed parameter
    /// needs at least one entry in Values, since index 0 is written without a check.
    /// </summary>
    public override void Load(IKeyValueStore store)
    {
        foreach (var (parameter, key) in LoadableParameters)
        {
            var value = store.Load(key);
            if (value != null)
            {
                parameter.Values[0].Value = value;
            }
        }
    }

    public override void Save(IKeyValueStore store)
    {
        foreach (var (parameter, key) in LoadableParameters)
        {
            // A null value is written as an empty string, so after a Save and Load round trip that
            // parameter holds "" instead of null, because Load only skips null.
            store.Save(key, parameter.Values[0].Value?.ToString() ?? "");
        }
    }

    /// <summary>
    /// Pairs each parameter with the AtLibraryKey value read from its runtime type and drops those
    /// without one; as a deferred query it is rebuilt on every enumeration, so it follows the
    /// current contents of Parameters.
    /// </summary>
    private IEnumerable<(Parameter, string?)> LoadableParameters => Parameters
        .Select(x => (x, x.GetType().GetCustomAttribute<AtLibraryKeyAttribute>()?.Value))
        .Where(x => x.Item2 != null);


    /// <summary>
    /// Reads device state for this group; for Write, Execute or any action other than Read it
    /// returns without touching any parameter.
    /// </summary>
    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        if (context.DeviceActionType != DeviceActionType.Read)
        {
            return;
        }
        // Only parameters that are visible and whose State is Changed are read; anything hidden,
        // for example by InformationPage's version rules, keeps its current value and ExecState.
        var para2Read = Parameters.Where(x => x.Visible && x.State == ParameterState.Changed);

        foreach (var para in para2Read)
        {
            // The state name comes from the first AtMeta<string> attribute with key HES_STATE_KEY;
            // a parameter without one, or with a null value, is passed over with no change to its
            // ExecState.
            var adt = para.GetType().GetCustomAttributes<AtMetaAttribute<string>>()
                .FirstOrDefault(x => x.Key == "HES_STATE_KEY");
            if (adt == null || adt.Value == null)
            {
                continue;
            }

            try
            {
                var response = await context.Session.ReadState(adt.Value, cancellationToken);
                if (para.Values != null)
                {
                    // The response is stored in its string form; a null response stores null but
                    // still counts as success.
                    para.Values[0].Value = response?.ToString();
                    para.ExecState = ParameterExecutionState.EXECUTION_SUCCESSFUL;
                }
                else
                {
                    // With no Values list there is nowhere to put the answer, so the read is
                    // marked failed even though the session call itself returned.
                    para.ExecState = ParameterExecutionState.EXECUTION_UNSUCCESSFUL;
                }
            }
            catch (OperationCanceledException e)
            {
                // Cancellation propagates without marking the current parameter, and the rest of
                // the list is not read.
                throw;
            }
            catch (UnsupportedDataException e)
            {
                // Unsupported data fails only this parameter; the loop goes on to the next one.
                para.ExecState = ParameterExecutionState.EXECUTION_UNSUCCESSFUL;
            }
            catch (Exception e)
            {
                para.ExecState = ParameterExecutionState.EXECUTION_UNSUCCESSFUL;
                // Any other error marks this parameter failed and then stops the whole read,
                // leaving the later parameters with their previous ExecState.
                throw;
            }
        }
    }
}
