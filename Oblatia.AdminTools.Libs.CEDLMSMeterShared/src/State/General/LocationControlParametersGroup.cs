/*
 * Reads a meter's location-control record as one JSON block and spreads it over five display
 * parameters: source, reliability indicator, latitude and longitude, altitude and UTC time. The
 * constructor gives every parameter the same relation key and attaches one OBIS tag for
 * ST_LOCATION_CONTROL. It also keeps typed references to the parameters so that Handle can write
 * decoded fields into them directly. Any failure to get or decode the block marks all parameters
 * of the group as failed at once.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;
using System.Text.Json;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using System.Globalization;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    public class LocationControlParametersGroup : StateGroupCommon
    {
        ICEStringLocalizer _localizer;

        LocationControlSourceParameter _locationControlSourceParameter;
        LocationControlIndicatorParameter _locationControlIndicatorParameter;
        LocationControlLatitudeLongitudeParameter _locationControlLatitudeLongitudeParameter;
        LocationControlAltitudeParameter _locationControlAltitudeParameter;
        LocationControlTimeUtcParameter _locationControlTimeUtcParameter;

        public LocationControlParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, 
            LocationControlSourceParameter locationControlSourceParameter, 
            LocationControlIndicatorParameter locationControlIndicatorParameter, 
            LocationControlLatitudeLongitudeParameter locationControlLatitudeLongitudeParameter, 
            LocationControlAltitudeParameter locationControlAltitudeParameter, 
            LocationControlTimeUtcParameter locationControlTimeUtcParameter)
         : base(runtime, version, localizer, localizer["LocationControl"], locationControlSourceParameter, locationControlIndicatorParameter, locationControlLatitudeLongitudeParameter, locationControlAltitudeParameter, locationControlTimeUtcParameter)
        {
            _localizer = localizer;
            foreach (Parameter p in this.Parameters)
            {
                p.RelationKey = "LOCATION_CONTROL";
            }
            // The tag collection is replaced, not appended to, leaving only the location-control
            // OBIS tag.
            this.Tags = new ObservableCollection<Tag> { CommonMethods.GetTagObis("ST_LOCATION_CONTROL") };

            _locationControlSourceParameter = locationControlSourceParameter;
            _locationControlIndicatorParameter = locationControlIndicatorParameter;
            _locationControlLatitudeLongitudeParameter = locationControlLatitudeLongitudeParameter;
            _locationControlAltitudeParameter = locationControlAltitudeParameter;
            _locationControlTimeUtcParameter = locationControlTimeUtcParameter;
        }

        public async override Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            if (context.DeviceActionType == DeviceActionType.Read)
            {
                // With no parameter in the Editable state, nothing is read from the device.
                if (!Parameters.Any(x => x.State == ParameterState.Editable))
                {
                    return;
                }

                // The same key names both the device state read here and the OBIS tag set in the
                // constructor.
                string relationKey = "ST_LOCATION_CONTROL";
                try
                {
                    // One ReadState call serves all five parameters; a null result means no data
                    // and fails the whole group.
                    var result = await ((IDeviceDataReader)context.Session).ReadState(relationKey, cancellationToken);
                    if (result != null)
                    {
                        LocationControlDTO locationControlDTO = JsonSerializer.Deserialize<LocationControlDTO>(result);
                        if(locationControlDTO != null)
                        {
                            // Source and reliability status are shown in their ToString form.
                            _locationControlSourceParameter.SetValue(locationControlDTO.Source.ToString(), setState: true);
                            _locationControlIndicatorParameter.SetValue(locationControlDTO.DataReliablityStatus.ToString(),setState: true);
                            // Missing coordinates become "-", so latitude "55.1" with no longitude
                            // shows as "55.1 , - "; the trailing space is part of the value.
                            _locationControlLatitudeLongitudeParameter.SetValue(ConvertString(locationControlDTO.Latitude) + " , "
                                                                                     + ConvertString(locationControlDTO.Longitude) + " ",setState: true);
                            _locationControlAltitudeParameter.SetValue(ConvertString(locationControlDTO.Altitude) + " ",setState: true);
                            // TimeUtc is optional: a value of 13:05:07.250 renders as "---
                            // 13:05:07.250", while null renders as "--- -"; the invariant culture
                            // keeps the separators fixed.
                            _locationControlTimeUtcParameter.SetValue("--- " + ConvertString(locationControlDTO.TimeUtc?.ToString(@"hh\:mm\:ss\.fff", CultureInfo.InvariantCulture)),setState: true);
                        }
                        else
                        {
                            Oblatia.AdminTools.Libs.CEDevice.Helpers.ParametersEx.SetExecutionResultState(this.Parameters, isSuccess: false);
                        }
                    }
                    else
                    {
                        Oblatia.AdminTools.Libs.CEDevice.Helpers.ParametersEx.SetExecutionResultState(this.Parameters, isSuccess: false);
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is rethrown without touching parameter states.
                    throw;
                }
                catch (Exception)
                {
                    // Other exceptions, including a JSON decode error, fail every parameter before
                    // propagating.
                    Oblatia.AdminTools.Libs.CEDevice.Helpers.ParametersEx.SetExecutionResultState(this.Parameters, isSuccess: false);
                    throw;
                }
            }
        }

        /// <summary>
        /// Maps null or empty text to "-" so absent fields still show a placeholder; any other text
        /// passes through unchanged.
        /// </summary>
        private string ConvertString(string val)
        {
            return !string.IsNullOrEmpty(val) ? val : "-";
        }
    }
}
