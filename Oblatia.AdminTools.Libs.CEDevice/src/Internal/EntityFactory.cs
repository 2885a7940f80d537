/*
 * Builds an object of a given type by reflection, requiring exactly one public constructor. Each
 * constructor argument is filled in order by its declared type: device parameters are looked up in
 * the configuration by their library key, group types are built recursively the same way, the
 * configuration passes itself, and anything else comes from the service provider. Any argument
 * that cannot be found throws, so a created object never receives a null argument.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System;
using System.Linq;
using System.Reflection;


namespace Oblatia.AdminTools.Libs.CEDevice.Internal;

internal class EntityFactory(
    Type type,
    IServiceProvider serviceProvider,
    CEDeviceConfiguration deviceConfiguration
)
{
    private readonly Type _entityType = type;
    private IServiceProvider _serviceProvider = serviceProvider;
    private readonly CEDeviceConfiguration _deviceConfiguration = deviceConfiguration;

    public object? Create()
    {
        // Single throws when the type has zero or several public constructors, so entity types
        // must declare exactly one.
        var constructor = _entityType.GetConstructors().Single();
        return CreateInstance(constructor);
    }

    private object? CreateInstance(ConstructorInfo ctor)
    {
        object? instance;
        ParameterInfo[] ctorParameters = ctor.GetParameters();

        if (ctorParameters.Length == 0)
        {
            instance = ctor.Invoke( null );
        }
        else
        {
            List<object?> ctorValues = ResolveConstructorParameters(ctor, ctorParameters);

            instance = ctor.Invoke([.. ctorValues]);
        }

        return instance;
    }

    private Group? ResolveGroup(ParameterInfo ctorParameterInfo)
    {
        // IsSubclassOf is false for Group itself, so a parameter typed exactly as Group passes the
        // check in ResolveConstructorParameters but throws here; only derived group types can be
        // built.
        if (!ctorParameterInfo.ParameterType.IsSubclassOf(typeof(Group)))
        {
            throw new InvalidOperationException($"Only subclasses of {typeof(Group)} are allowed");
        }

        var ctor = ctorParameterInfo.ParameterType.GetConstructors().Single();

        return CreateInstance(ctor) as Group;
    }

    private object ResolveParameter(ParameterInfo ctorParameterInfo)
    {
        // The key on the constructor parameter wins and the key on the parameter's type is the
        // fallback, so a type-level key lets every parameter of that type share one configuration
        // entry.
        var atLibKey = ctorParameterInfo.GetCustomAttribute<AtLibraryKeyAttribute>() ??
            ctorParameterInfo.ParameterType.GetCustomAttribute<AtLibraryKeyAttribute>();

        if(atLibKey == null)
        {
            throw new Exception($"{typeof(AtLibraryKeyAttribute)} required for parameter");
        }

        var parameter = _deviceConfiguration.Parameters[atLibKey.Value];
        var parameterType = parameter.GetType();

        // The stored value must fit the declared type, so an entry holding a different Parameter
        // subtype is rejected rather than passed on.
        if (!parameterType.IsAssignableTo(ctorParameterInfo.ParameterType))
        {
            throw new Exception($"Can't assign parameter {parameterType} to {ctorParameterInfo.ParameterType}");
        }

 
            return parameter;

    }


    private object ResolveService(ConstructorInfo ctor, ParameterInfo ctorParameterInfo)
    {
        var service = _serviceProvider.GetService(ctorParameterInfo.ParameterType);

        if (service == null)
        {
            throw new Exception(
                $"Fail to resolve parameter {ctorParameterInfo.Name} " +
                $"of type {ctorParameterInfo.ParameterType} " +
                $"for {ctor.DeclaringType}");
        }

        return service;
    }

    private List<object?> ResolveConstructorParameters(ConstructorInfo ctor, ParameterInfo[] ctorParameters)
    {
        List<object?> ctorValues = [];

        foreach (var ctorParameterInfo in ctorParameters)
        {
            object? value = null;

            // Order matters: a type assignable to both Parameter and Group is handled as a
            // parameter, and the configuration check runs before the service provider fallback.
            if (ctorParameterInfo.ParameterType.IsAssignableTo(typeof(Parameter)))
            {
                 value = ResolveParameter(ctorParameterInfo);
            }
            else if (ctorParameterInfo.ParameterType.IsAssignableTo(typeof(Group)))
            {
                value = ResolveGroup(ctorParameterInfo);
            }
            else if (ctorParameterInfo.ParameterType.IsAssignableTo(typeof(CEDeviceConfiguration)))
            {
                value = _deviceConfiguration;
            }
            else
            {
                value = ResolveService(ctor, ctorParameterInfo);
            }
            

            if (value == null)
            {
                throw new Exception($"Fail to resolve parameter {ctorParameterInfo.Name} of {ctor.DeclaringType} constructor");
            }

            ctorValues.Add(value);

        }

        return ctorValues;
    }
}
