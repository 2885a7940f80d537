/*
 * Lets an object be used through a public interface that it does not declare. It does this by
 * emitting, at run time, a wrapper class that implements the interface and forwards each call to
 * the object's public method with the same name and parameter types. As first checks the request,
 * then searches every type of every loaded assembly for a matching wrapper. If the shared base
 * types are absent it builds them and calls itself again, and if no wrapper fits it builds one and
 * calls itself again. Each wrapper derives from a two-parameter marker closed over the interface
 * and the object's runtime type, so the emitted types themselves act as the cache for each pair.
 */
using System;
using System.Linq;
using System.Reflection.Emit;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Oblatia.Cloud.DuckTyping;
public static class DuckExtension
{
    /// <summary>
    /// These exact names are the lookup keys: As finds the emitted base and marker types by name
    /// across all loaded assemblies.
    /// </summary>
    private const string baseDuckTypeName = "DynamicDuckWrapper__";
    private const string baseDuckTypeNameGeneric = "DynamicDuckWrapperMarker__";
    private const string baseDuckAssemblyName = "DuckAssembly__";
    private const string baseDuckModuleName = "DuckModule__";

    public static TInterface? As<TInterface>(this object duckable) where TInterface : class
    {
        if (duckable == null)
            throw new ArgumentException("Instance of duckable should be not null");

        if (typeof(TInterface).IsInterface == false)
            throw new ArgumentException("TInterface must be an interface");

        if (typeof(TInterface).IsNotPublic)
            throw new ArgumentException("TInterface must be a public");

        // An object that already implements the interface is returned as is, with no wrapper.
        if (typeof(TInterface).IsAssignableFrom(duckable.GetType()))
            return (duckable as TInterface);

        var domain = AppDomain.CurrentDomain;

        // This is a lazy sequence, so each FirstOrDefault below enumerates the assemblies and
        // their types again, and the recursive calls see the types emitted further down.
        var allTypesFromAssemblies = domain.GetAssemblies().SelectMany(x => x.GetTypes());

        var baseDuckType = allTypesFromAssemblies.FirstOrDefault(x => x.Name == baseDuckTypeName);

        if (baseDuckType == null)
        {
            // After the base types are emitted the call repeats, and the repeated lookup now finds
            // them, so a first request for a new pair recurses up to twice.
            CreateAnBaseDuckHeirarchy(domain);
            return As<TInterface>(duckable);
        }

        var baseDuckTypeGenericMarker = allTypesFromAssemblies.FirstOrDefault(x => x.Name == baseDuckTypeNameGeneric);

        // Closing the marker over the interface and the runtime type, not the static type, gives
        // one key per exact pair, so a subclass of a wrapped class gets its own wrapper.
        var genericWrapperMarker = baseDuckTypeGenericMarker!.MakeGenericType(new []{ typeof(TInterface) , duckable.GetType()});

        var wrapperType = allTypesFromAssemblies.FirstOrDefault(x =>
        {
            // A type matches only if it derives from the closed marker and also implements the
            // requested interface.
            var isMarked = x.IsAssignableTo(genericWrapperMarker);
            var thisInterface = x.GetInterfaces().FirstOrDefault(u => u.Equals(typeof(TInterface)));

            return isMarked && thisInterface != null;
        });

        if (wrapperType == null)
        {
            CreateAnWrapper(domain,typeof(TInterface), duckable.GetType());
            return As<TInterface>(duckable);
        }

        // The wrapper's only constructor takes the wrapped type, which is duckable's runtime type,
        // so Activator selects it and the instance is stored for forwarding.
        return Activator.CreateInstance(wrapperType, duckable) as TInterface;
    }

    /// <summary>
    /// Emits an empty public base type and a generic marker with parameters TInterface and TClass
    /// that derives from it; both keep their plain names with no arity suffix, which is why the
    /// plain-name lookups in As and CreateAnWrapper find them.
    /// </summary>
    private static void CreateAnBaseDuckHeirarchy(AppDomain domain) 
    {
        var asmName = new AssemblyName();
        asmName.Name = baseDuckAssemblyName;

        var asmBuilder = AssemblyBuilder.DefineDynamicAssembly(
            asmName,
            AssemblyBuilderAccess.Run);

        var modBuilder = asmBuilder.DefineDynamicModule(baseDuckModuleName);

        var baseDuckTypeBuilder = modBuilder.DefineType(baseDuckTypeName,TypeAttributes.Public);
        var baseDuckWrapperType = baseDuckTypeBuilder.CreateType();

        var baseDuckTypeGenericBuilder = modBuilder.DefineType(baseDuckTypeNameGeneric, TypeAttributes.Public, baseDuckWrapperType);
        baseDuckTypeGenericBuilder.DefineGenericParameters(new string[] { "TInterface", "TClass" });
        var baseDuckWrapperTypeMarkerGeneric = baseDuckTypeGenericBuilder.CreateType();
    }

    private static void CreateAnWrapper(AppDomain domain,Type interfaceType, Type wrappableType) 
    {
        // Generic interfaces and generic methods are rejected before anything is emitted.
        if (interfaceType.IsGenericType || interfaceType.GetMethods().Any(x => x.IsGenericMethod))
            throw new InvalidOperationException("Generic method or interfaces not allowed");

        var baseAssembly = domain.GetAssemblies().First(x => x.FullName == $"{baseDuckAssemblyName}, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null");
        // Each wrapper goes into a new dynamic assembly that reuses the base assembly's name.
        var asmBuilder = AssemblyBuilder.DefineDynamicAssembly(baseAssembly.GetName(), AssemblyBuilderAccess.Run);
        // The wrapper may reach the wrapped type and its methods even when that type is not public.
        var ignoresAccessChecksTo = typeof(IgnoresAccessChecksToAttribute).GetConstructor(new[] { typeof(string) });
        asmBuilder.SetCustomAttribute(new CustomAttributeBuilder(ignoresAccessChecksTo!, new object[] { wrappableType.Assembly.GetName().Name! }));
        var modBuilder = asmBuilder.DefineDynamicModule(baseDuckModuleName);

        var baseDuckMarkerType = baseAssembly.GetType(baseDuckTypeNameGeneric);
        // The type found is already the generic definition; closing it over the interface and
        // wrapped type yields the same key that As searches for.
        Type genericBase = baseDuckMarkerType!.GetGenericTypeDefinition();
        var extensionMarkerWithDefinition = genericBase.MakeGenericType(new[] { interfaceType, wrappableType});

        var wrapperTypeBuilder = modBuilder.DefineType(
            $"DuckWrapper_{interfaceType.Name}_{wrappableType.Name}",
            TypeAttributes.Public,
            extensionMarkerWithDefinition);

        wrapperTypeBuilder.AddInterfaceImplementation(interfaceType);

        // Holds the wrapped instance; InitOnly means only the constructor stores to it.
        var fieldBuilder = wrapperTypeBuilder.DefineField("_wrappableInstance",wrappableType,FieldAttributes.Private | FieldAttributes.InitOnly);
        
        var ctorBuilder = wrapperTypeBuilder.DefineConstructor(
            MethodAttributes.Public,
            CallingConventions.Standard,
            new Type[] { wrappableType});

        var generatorIL = ctorBuilder.GetILGenerator();

        // Constructor body: call object's parameterless constructor on this, then store argument 1
        // into the field.
        generatorIL.Emit(OpCodes.Ldarg_0);

        var objectConstructor = typeof(object).GetConstructor(new Type[0]);
        generatorIL.Emit(OpCodes.Call,objectConstructor!);
        generatorIL.Emit(OpCodes.Ldarg_0);
        generatorIL.Emit(OpCodes.Ldarg_1);
        generatorIL.Emit(OpCodes.Stfld,fieldBuilder);

        generatorIL.Emit(OpCodes.Ret);

        var methodsForWrap = interfaceType.GetMethods();

        foreach (var method in methodsForWrap)
        {
            if(method.IsPublic == false)
                continue;

            // Matching is by name and parameter types, so an overloaded name on the wrapped type
            // resolves to the overload whose parameters match.
            var extensionMethod = wrappableType.GetMethod(method.Name, method.GetParameters().Select(x => x.ParameterType).ToArray());

            if(extensionMethod == null)
                throw new InvalidOperationException($"Method '{method.Name}' not declared in type '{wrappableType.Name}' and cant be wrapped to use it");

            if (method.IsGenericMethod && extensionMethod.IsGenericMethod == false)
                throw new InvalidOperationException($"Method '{method.Name}' is not asignable to wrappable entity");
            
            var extensionParameters = extensionMethod.GetParameters();
            var methodParameters = method.GetParameters();

            if(methodParameters?.Length != extensionParameters?.Length)
                throw new InvalidOperationException($"Method '{method.Name}' has different length of parameters for method '{method.Name}' and cant be wrapped to use it");

            var parameterForNewMethod = new List<Type>();

            if (methodParameters != null)
            {
                if(extensionParameters == null)
                    throw new InvalidOperationException($"Duck implementation of method '{extensionMethod.Name}' is parameterless");
                
                // Parameter types must match position by position, and the types gathered here
                // become the emitted method's signature.
                for (int i = 0; i < methodParameters.Length; i++)
                {
                    if (extensionParameters?[i].ParameterType != methodParameters[i].ParameterType)
                        throw new InvalidOperationException($"Parameter of interface method: '{method.Name}' type in position of {i} is different from wrappable entity parameter");

                    parameterForNewMethod.Add(methodParameters[i].ParameterType);
                }
            }

            // Family (0x4) combined with FamANDAssem (0x2) gives 0x6, the value of
            // MethodAttributes.Public; Virtual is needed so the method can fill the interface
            // slot.
            var methodBuilder = wrapperTypeBuilder.DefineMethod(
                extensionMethod.Name,
                MethodAttributes.Virtual | MethodAttributes.Family |MethodAttributes.FamANDAssem,
                null,
                methodParameters == null ? null : parameterForNewMethod.ToArray());

            // The return type comes from the interface method, and the value the forwarded call
            // leaves on the stack is returned unchanged.
            methodBuilder.SetReturnType(method.ReturnType);

            var methodGeneratorIL = methodBuilder.GetILGenerator();
            // Forwarding body: push the stored instance as the call target, then the arguments,
            // then call the wrapped method.
            methodGeneratorIL.Emit(OpCodes.Ldarg_0);
            methodGeneratorIL.Emit(OpCodes.Ldfld, fieldBuilder);

            if (methodParameters != null)
                for (byte i = 0; i < methodParameters.Length; i++)
                    methodGeneratorIL.Emit(OpCodes.Ldarg, (short)(i + 1));

            methodGeneratorIL.Emit(OpCodes.Callvirt, extensionMethod);
            methodGeneratorIL.Emit(OpCodes.Ret);

            // Explicitly binds the emitted method to the interface method's slot.
            wrapperTypeBuilder.DefineMethodOverride(methodBuilder,method);
        }

        // Completes the type, and the recursive lookup in As then finds it through the closed
        // marker.
        var wrapperType = wrapperTypeBuilder.CreateType();
    }
}
