namespace System.Runtime.CompilerServices;

/// <summary>
/// Lets the assembly that carries it reach the non-public types and members of the named assembly.
/// The runtime knows it by this name; the base library does not declare it.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal sealed class IgnoresAccessChecksToAttribute(string assemblyName) : Attribute
{
    public string AssemblyName { get; } = assemblyName;
}
