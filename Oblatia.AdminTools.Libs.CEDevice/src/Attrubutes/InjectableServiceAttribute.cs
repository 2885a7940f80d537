using Microsoft.Extensions.DependencyInjection;
using System;

namespace Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

/// <summary>
/// Атрибут, помечающий сервис для автоматической регистрации в контейнере DI.
/// </summary>
/// <param name="lifetime">Время жизни сервиса. По умолчанию - Singleton.</param>
/// <param name="serviceType">Тип, по которому сервис будет регистрироваться. Если не указан - используется сам тип класса.</param>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public class InjectableServiceAttribute(
    ServiceLifetime lifetime = ServiceLifetime.Singleton,
    Type? serviceType = null)
    : Attribute
{
    /// <summary>
    /// When this is null, the class is registered as its own type. The default lifetime is
    /// Singleton, and the attribute is not inherited by subclasses.
    /// </summary>
    public readonly Type? ServiceType = serviceType;
    public readonly ServiceLifetime Lifetime = lifetime;
}
