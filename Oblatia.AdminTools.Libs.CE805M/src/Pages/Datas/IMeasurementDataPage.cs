/*
 * Factory contract for measurement page data: each method builds a MeasurementPageData from an
 * observable value and a runtime for one kind of reading, namely current, end of day, end of
 * month, profile, or network parameters.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Ports.Services;
using Oblatia.Hes.Exchanger.Core.Abstractions;


namespace Oblatia.AdminTools.Libs.CE805M.Pages.Datas;

public interface IMeasurementDataPage
{
    MeasurementPageData CreateCurrent(ObservableValue observableValue, Runtime runtime);
    MeasurementPageData CreateEndOfDay(ObservableValue observableValue, Runtime runtime);
    MeasurementPageData CreateEndOfMonth(ObservableValue observableValue, Runtime runtime);
    MeasurementPageData CreateProfile(ObservableValue observableValue, Runtime runtime);
    MeasurementPageData CreateNetworkParameters(ObservableValue observableValue, Runtime runtime);
}
