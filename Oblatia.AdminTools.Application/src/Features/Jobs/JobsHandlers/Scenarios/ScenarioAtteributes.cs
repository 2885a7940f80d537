/*
 * Attributes that describe scenario script classes. ScriptAttribute names a class once, while
 * ParamAttribute and ActionSlotAttribute may be repeated to declare each input value and each
 * named slot for a child action.
 */
namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class ActionSlotAttribute : Attribute
	{
		public ActionSlotAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
		public string? Description { get; init; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class ParamAttribute : Attribute
	{
		/// <summary>
		/// Only this attribute rejects a null name or type; the other two store whatever they are
		/// given.
		/// </summary>
		public ParamAttribute(string name, Type parameterType)
		{
			Name = name ?? throw new ArgumentNullException(nameof(name));
			ParameterType = parameterType ?? throw new ArgumentNullException(nameof(parameterType));
		}

		public string Name { get; }
		public Type ParameterType { get; }
		public bool IsRequired { get; init; }
		public object? DefaultValue { get; init; }
		public string? Caption { get; init; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ScriptAttribute : Attribute
	{
		public ScriptAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}
