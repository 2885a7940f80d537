/*
 * Adapts a channel library to the admin tools comm-channel entity. The constructor builds a
 * settings wrapper from the library and optional JSON, creates the underlying Channel from the
 * wrapper's flat settings, then subscribes so that each settings change closes, disposes and
 * recreates that Channel. Connect first pushes editor values into the settings, which through that
 * event rebuilds the Channel, and only then opens it. ConnectionState is recomputed from
 * Channel.IsOpen after each attempt or rebuild. Reads and writes pass straight to the Channel and
 * return -1 when none exists.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Oblatia.AdminTools.DataModel;

using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Extensions;
using Oblatia.AdminTools.Core.Shared;

using Oblatia.Hes.Exchanger.Core.Abstractions;

using CommChannel = Oblatia.AdminTools.DataModel.AtNetCommChannel;

namespace Oblatia.AdminTools.Application.Shared.Entities;
/// <summary>
/// Wraps hes AtNetCommChannel
/// </summary>
internal sealed class ApplicationLevelAtNetCommChanel :
    CommChannel,
    IApplicationLevelEntity<CommChannel>
{
    private readonly IChannelLibrary _library;
    /// <summary>
    /// Set while UpdateUnderlyingChannel runs, so a settings change raised during a rebuild does
    /// not start a second, nested rebuild.
    /// </summary>
    private bool _preventUpdate;

    public ApplicationLevelAtNetCommChanel(Guid id, IChannelLibrary underlyingLibrary, string? settingsJson = null)
    {
        Meta = new();
        Id = id;
        _library = underlyingLibrary;
        SettingsWrapper = new(underlyingLibrary, settingsJson);
        Data = new DirectoryLibData(underlyingLibrary.ToAtDirectoryLibraryFs())
        {
            SettingsPages = SettingsWrapper.AdminToolsSettingsPages
        };
        // The wrapper's constructor already raised SettingsChanged before the handler below was
        // attached, so the first Channel has to be created explicitly here.
        UpdateUnderlyingChannel();
        SettingsWrapper.SettingsChanged += OnSettingsChanged;
        ConnectionState = IsOpen ? ConnectionStates.Onl : ConnectionStates.Offl;
    }

    public AtLibrarySettingsWrapper SettingsWrapper { get; }
    public Channel? Channel { get; private set; }

    private bool IsOpen => Channel?.IsOpen ?? false;

    public CommChannel AsBaseEntity() => this;

    public Guid Id { get; }
    public MetaStore Meta { get; }

    public LibraryType LibraryInfoGet() => LibraryType.Li_CommChan;

    public override void LanguageSet(System.Globalization.CultureInfo culture)
    {
        _library.SetCulture(culture);
        SettingsWrapper.RefreshCaption();
        // Creates a Channel only when none exists, for example after an earlier creation threw; an
        // existing Channel is kept as is.
        Channel ??= _library.GetChannelFactory().CreateChannel(SettingsWrapper.HesSettings);
    }

    public override void SpecialSettingsSet(CommChanSpecialSettings specSettings)
    {
    }

    public override ActionResult Connect(CancellationToken cancellation = default)
    {
        try
        {
            // This raises SettingsChanged, so the current Channel is closed and replaced from the
            // fresh settings before Open runs; an already open Channel is therefore reopened, not
            // reused.
            SettingsWrapper.UpdateSettingsFromEditors();
            if (Channel is null)
                return ActionResult.Create(ResultCode.AE_NODEVICE, "Can't connect cause underlying channel is null");
            Channel.Open(cancellation);
            return ActionResult.OK;
        }
        catch (Exception ex)
        {
            return ActionResult.Create(ResultCode.AE_NODEVICE, ex.Message);
        }
        finally
        {
            // Runs on success, on the null-channel return and after an exception, so the reported
            // state always matches the Channel.
            ConnectionState = IsOpen ? ConnectionStates.Onl : ConnectionStates.Offl;
        }
    }

    public override ActionResult Disconnect()
    {
        // An entity already marked offline returns OK without touching the Channel.
        switch (ConnectionState)
        {
            // IsClosed:
            case ConnectionStates.Offl:
                return ActionResult.OK;
        }
        Channel?.Close();
        ConnectionState = ConnectionStates.Offl;
        return ActionResult.OK;
    }

    public override async ValueTask<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default)
    {
        // -1 tells the caller that no Channel exists, which happens when creation from the current
        // settings threw.
        if (Channel is null) return -1;
        return await Channel.ReadAsync(buffer, offset, count, cancellation);
    }

    public override async ValueTask<int> WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default)
    {
        if (Channel is null) return -1;
        return await Channel.WriteAsync(buffer, offset, count, cancellation);
    }

    private void OnSettingsChanged(object? sender, EventArgs e)
    {
        if (_preventUpdate) return;
        _preventUpdate = true;
        UpdateUnderlyingChannel();
        _preventUpdate = false;
    }

    private void UpdateUnderlyingChannel()
    {
        try
        {
            // Errors from closing or disposing the old Channel are swallowed so that a replacement
            // can still be built.
            Channel?.Close();
            Channel?.Dispose();
            Channel = null;
        }
        catch (Exception)
        { }
        try
        {
            // If the factory throws, Channel stays null; Connect then reports AE_NODEVICE and
            // reads and writes return -1.
            Channel = _library.GetChannelFactory().CreateChannel(SettingsWrapper.HesSettings);
        }
        catch (Exception)
        { }
        UpdateState();
    }

    internal void UpdateState()
    {
        ConnectionState = Channel?.IsOpen == true
            ? ConnectionStates.Onl
            : ConnectionStates.Offl;
    }
}
