using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Devices.Net;

// Changes of the net, sent through IAdminToolsCore.Send; each is stored at once.

/// <summary>Adds an object at the end of the net.</summary>
public record AddNetObjectRequest(string Caption) : IRequest<AtNetObject>;

/// <summary>Stores the object's caption.</summary>
public record UpdateNetObjectRequest(AtNetObject NetObject) : IRequest;

/// <summary>Deletes the object with its devices.</summary>
public record DeleteNetObjectRequest(AtNetObject NetObject) : IRequest;

/// <summary>Adds a channel of the channel library; settings missing from the JSON take the library's defaults.</summary>
public record AddNetChannelRequest(string LibrarySymbol, string? SettingsJson = null) : IRequest<AtNetCommChannel>;

/// <summary>Adds a protocol of the protocol library; settings missing from the JSON take the library's defaults.</summary>
public record AddNetProtocolRequest(string LibrarySymbol, string? SettingsJson = null) : IRequest<AtNetExchangeProtocol>;

/// <summary>Deletes a channel that no device holds (one the device form made and did not keep).</summary>
public record DeleteNetChannelRequest(AtNetCommChannel Channel) : IRequest;

/// <summary>Deletes a protocol that no device holds (one the device form made and did not keep).</summary>
public record DeleteNetProtocolRequest(AtNetExchangeProtocol Protocol) : IRequest;

/// <summary>
/// Adds a device of the device UI library's version to the object. Without a channel or protocol
/// the library's defaults for the version are made, where it has them.
/// </summary>
public record AddNetDeviceRequest(
    AtNetObject NetObject,
    string Caption,
    string UILibrarySymbol,
    string DeviceVersionSymbol,
    AtNetCommChannel? Channel = null,
    AtNetExchangeProtocol? Protocol = null,
    string? SerialNumber = null) : IRequest<AtNetDevice>;

/// <summary>
/// Stores the device's caption, serial number and session data (address, password, timeout), binds
/// the channel and protocol and stores the values of their settings editors.
/// </summary>
public record UpdateNetDeviceRequest(AtNetDevice Device, AtNetCommChannel? Channel, AtNetExchangeProtocol? Protocol) : IRequest;

/// <summary>Drops unsaved edits of the device's channel and protocol settings: their editors take the stored values again.</summary>
public record CancelNetDeviceEditRequest(AtNetDevice Device) : IRequest;

/// <summary>Deletes the device (its session is closed first).</summary>
public record DeleteNetDeviceRequest(AtNetDevice Device) : IRequest;
