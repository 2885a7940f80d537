/*
 * Pairs a symbol with a concrete type and builds a new T from that type on each GetInstance call,
 * filling its single constructor from the service provider and device configuration.
 */
using System;
using System.Collections.Generic;
 

namespace Oblatia.AdminTools.Libs.CEDevice.Internal;

public class Definition<T> 
{
    public required string Symbol { get; set; }
  

    public required Type EntityType { get; set; }

    public T GetInstance(IServiceProvider serviceProvider, CEDeviceConfiguration configuration)
    {
        var factory = new EntityFactory(EntityType, serviceProvider, configuration);
        var instance = factory.Create();

        return (T)(instance ?? throw new Exception("Fail to create instance"));
    }

 

    public override string ToString()
    {
        return Symbol + "(" + EntityType.Name + ")";
    }

    public Dictionary<string, object> Meta { get; init; } = [];
}
