/*
 * Registers classes of an assembly with the Microsoft dependency injection container by scanning
 * them with reflection. RegisterPublicNoGenericClassesAsServiceFromAssembly looks at public,
 * concrete, non-generic classes, reads every RegisterServiceAttribute-derived attribute on them
 * and adds one ServiceDescriptor per attribute, built from the service type, implementation type
 * and lifetime that the attribute carries. RegisterHostedServices instead picks classes that
 * implement IHostedService and carry HostedServiceAttribute, and registers each one as a singleton
 * that the host also resolves as its hosted service. The Singleton, Scoped and Transient
 * attributes, plain and generic, only fix the lifetime and pass the two types to the base
 * attribute, which checks that they fit.
 */
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Oblatia.AdminTools.Shared.DIExtension
{
    public static class Extension
    {
        /// <summary>
        /// The registered types come from the attribute arguments, not from the class the attribute
        /// sits on; that class is only where the scan finds them. Because the attributes allow
        /// multiple uses, one class can yield several descriptors: for example,
        /// [SingletonService&lt;Foo&gt;] plus [SingletonService&lt;Foo, IFoo&gt;] adds Foo→Foo and
        /// IFoo→Foo as two separate descriptors.
        /// </summary>
        public static IServiceCollection RegisterPublicNoGenericClassesAsServiceFromAssembly(this IServiceCollection self, Assembly assembly, Func<Type, bool>? typePredicate = null)
        {
            // A missing predicate accepts every type, so only the built-in filters below apply.
            typePredicate ??= _ => true;

            // Reflection builds each attribute while GetCustomAttributes runs, so an attribute
            // whose implementation type does not fit its service type fails here, during
            // registration, not later at resolution.
            var services = assembly.GetTypes()
                .Where(x => x != null
                            && x.IsPublic
                            && x.IsAbstract == false
                            && x.IsGenericType == false
                            && x.IsClass
                )
                .Where(typePredicate)
                .SelectMany(x => x.GetCustomAttributes())
                .OfType<RegisterServiceAttribute>()
                .Select(x => x.ToServiceDescriptor());

            // Descriptors are appended with Add, not TryAdd, so a service type that is already
            // registered gets another registration, and a single resolve returns the one added
            // last.
            foreach (var item in services)
                self.Add(item);

            return self;
        }

        public static IServiceCollection RegisterHostedServices(this IServiceCollection self, Assembly assembly, Func<Type, bool>? typePredicate = null)
        {
            typePredicate ??= _ => true;

            // A type is picked only when it both implements IHostedService and carries
            // HostedServiceAttribute; the predicate can then narrow the set further.
            var services = assembly.GetTypes()
                .Where(x => x != null
                            && x.IsPublic
                            && x.IsAbstract == false
                            && x.IsGenericType == false
                            && x.IsClass
                            && x.IsAssignableTo(typeof(IHostedService))
                            && x.GetCustomAttribute<HostedServiceAttribute>() is not null)
                .Where(typePredicate);

            foreach (var item in services)
            {
                // The class is registered as a singleton of its own type, and the IHostedService
                // entry resolves that same registration through a factory. Code that injects the
                // class and the host that starts it therefore share one instance, whereas a
                // separate AddSingleton<IHostedService, T> would build a second one.
                self.AddSingleton(item);
                self.AddSingleton<IHostedService>(sp => (IHostedService)sp.GetRequiredService(item));
            }

            return self;
        }
    }

    /// <summary>
    /// Carries one registration: the type that is requested, the type that is built and how long
    /// the built instance lives.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class RegisterServiceAttribute : Attribute
    {
        /// <param name="serviceType">Type for use injection</param>
        /// <exception cref="ArgumentException"></exception>
        public RegisterServiceAttribute(Type serviceType, ServiceLifetime lifetime)
            : this(serviceType, serviceType, lifetime)
        {
        }

        /// <param name="serviceType">Type for use injection</param>
        /// <exception cref="ArgumentException"></exception>
        public RegisterServiceAttribute(Type serviceType, Type implementationType, ServiceLifetime lifetime)
        {
            // For example, implementation List<int> with service IEnumerable<int> passes this
            // check, while the reverse pair throws.
            if (implementationType.IsAssignableTo(serviceType) == false)
                throw new ArgumentException($"{implementationType} is not assignable to {serviceType}");

            ImplementationType = implementationType;
            ServiceType = serviceType;
            Lifetime = lifetime;
        }

        public Type ImplementationType { get; }
        public Type ServiceType { get; }
        public ServiceLifetime Lifetime { get; }


        /// <summary>
        /// The descriptor uses the type-based form, so the container builds ImplementationType
        /// through its own constructor injection.
        /// </summary>
        public ServiceDescriptor ToServiceDescriptor()
        {
            return new ServiceDescriptor(ServiceType, ImplementationType, Lifetime);
        }
    }

    /// <summary>
    /// Only for simple class
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class SingletonServiceAttribute : RegisterServiceAttribute
    {
        /// <summary>
        /// Takes the implementation type first and the service type second, which is the reverse of
        /// the base constructor, and swaps them when passing them on.
        /// </summary>
        public SingletonServiceAttribute(Type implementationType, Type serviceType)
            : base(serviceType, implementationType, ServiceLifetime.Singleton)
        {
        }
    }

    /// <summary>
    /// Only for simple class
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class ScopedServiceAttribute : RegisterServiceAttribute
    {
        /// <summary>
        /// Uses the same argument order as SingletonServiceAttribute, with the scoped lifetime.
        /// </summary>
        public ScopedServiceAttribute(Type implementationType, Type serviceType)
            : base(serviceType, implementationType, ServiceLifetime.Scoped)
        {
        }
    }

    /// <summary>
    /// Only for simple class
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class TransientServiceAttribute : RegisterServiceAttribute
    {
        /// <summary>
        /// Uses the same argument order as SingletonServiceAttribute, with the transient lifetime.
        /// </summary>
        public TransientServiceAttribute(Type implementationType, Type serviceType)
            : base(serviceType, implementationType, ServiceLifetime.Transient)
        {
        }
    }

    /// <summary>
    /// TSelf is the type that is built and TService the type it is injected as; if TSelf is not
    /// assignable to TService, reading the attribute throws.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class SingletonServiceAttribute<TSelf, TService> : SingletonServiceAttribute
    {
        public SingletonServiceAttribute()
            : base(typeof(TSelf), typeof(TService))
        {

        }
    }

    /// <summary>
    /// Registers TSelf as itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class SingletonServiceAttribute<TSelf> : SingletonServiceAttribute<TSelf, TSelf>
    {

    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class ScopedServiceAttribute<TSelf, TService> : ScopedServiceAttribute
    {
        public ScopedServiceAttribute()
            : base(typeof(TSelf), typeof(TService))
        {

        }
    }

    /// <summary>
    /// Registers TSelf as itself, scoped.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class ScopedServiceAttribute<TSelf> : ScopedServiceAttribute<TSelf, TSelf>
    {

    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class TransientServiceAttribute<TSelf, TService> : TransientServiceAttribute
    {
        public TransientServiceAttribute()
            : base(typeof(TSelf), typeof(TService))
        {

        }
    }

    /// <summary>
    /// Registers TSelf as itself, transient.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class TransientServiceAttribute<TSelf> : TransientServiceAttribute<TSelf, TSelf>
    {

    }

    /// <summary>
    /// A marker with no data: RegisterHostedServices only checks that it is present.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class HostedServiceAttribute : Attribute
    {

    }
}
