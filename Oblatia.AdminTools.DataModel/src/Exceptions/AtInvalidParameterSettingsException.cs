/*
 * Exception for invalid parameter settings, with a message and an optional inner cause.
 */
namespace Oblatia.AdminTools.DataModel.Exceptions;

public class AtInvalidParameterSettingsException(string message, Exception? inner = null) : Exception(message, inner);
