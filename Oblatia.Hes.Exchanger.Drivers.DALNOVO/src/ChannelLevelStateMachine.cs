/*
 * Reassembles framed packets from a byte stream one byte at a time: a frame opens with DLE STX and
 * closes with DLE ETX, and a doubled DLE inside stands for one data byte. Check hands each byte to
 * the handler for the current state, which updates the state and the shared buffer. Only the DLE
 * ETX path returns true, and then Check copies out the buffer and clears it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Oblatia.Hes.Exchanger.Drivers.DALNOVO;

public class ChannelLevelStateMachine
{
  private enum CSM_State
  {
    Initial,
    PacketStart,
    PacketProc,
    SpecSymbol
  }

  private const byte DLE = 0xF0;
  private const byte STX = 0x02;
  private const byte ETX = 0x03;

  private readonly List<byte> _buffer = new();

  CSM_State _currentState;

  /// <summary>
  /// Feed bytes in stream order: F0 02 41 F0 F0 F0 03 returns true on the last byte with message 41
  /// F0, and false with an empty message on every earlier byte.
  /// </summary>
  public bool Check(byte b, out ReadOnlyMemory<byte> message)
  {
    message = new ReadOnlyMemory<byte>();

    var res = _currentState switch
    {
      CSM_State.Initial => InitialStateProcess(b),
      CSM_State.PacketStart => PacketStartStateProcess(b),
      CSM_State.PacketProc => PacketProcess(b),
      CSM_State.SpecSymbol => SpecialSymbolProcess(b),
      _ => throw new SwitchExpressionException(_currentState)
    };

    if (res)
    {
      message = _buffer.ToArray();
      _buffer.Clear();
    }

    return res;
  }

  private bool InitialStateProcess(byte symbol)
  {
    if (symbol == DLE)
    {
      _currentState = CSM_State.PacketStart;
      AddToBuffer(symbol);
    }

    return false;
  }

  private bool PacketStartStateProcess(byte symbol)
  {
    if (symbol == STX)
    {
      _currentState = CSM_State.PacketProc;
      // Drops the DLE stored in the initial state, so the message holds only payload.
      _buffer.Clear();
    }
    else
      _currentState = CSM_State.Initial;

    return false;
  }

  private bool PacketProcess(byte symbol)
  {
    if (symbol == DLE)
    {
      _currentState = CSM_State.SpecSymbol;
    }
    else
    {
      AddToBuffer(symbol);
    }

    return false;
  }

  private bool SpecialSymbolProcess(byte symbol)
  {
    switch (symbol)
    {
      case DLE:
        _currentState = CSM_State.PacketProc;
        AddToBuffer(symbol);
        break;

      case STX:
        _currentState = CSM_State.PacketProc;
        // DLE STX in mid-frame discards the partial payload and starts a new frame.
        _buffer.Clear();
        break;

      case ETX:
        _currentState = CSM_State.Initial;
        return true;

      default:
        _currentState = CSM_State.Initial;
        _buffer.Clear();
        break;
    }

    return false;
  }

  internal void Reset()
  {
    _currentState = CSM_State.Initial;
    _buffer.Clear();
  }

  private void AddToBuffer(byte b)
  {
    // Caps the buffer at 4095 bytes; the next byte added after that throws.
    if (_buffer.Count < 4095)
      _buffer.Add(b);
    else
      throw new Exception("Packet to large");
  }
}
