/*
 * A callback that receives an argument object and the updated parameter value.
 */
namespace Oblatia.AdminTools.DataModel
{
    public delegate void ParameterValueUpdatedDelegate(
        ParameterValueUpdatedArg rview,
        ParameterValue value);

}
