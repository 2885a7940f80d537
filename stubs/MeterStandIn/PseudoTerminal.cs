// Meter stand-in: a pseudo-terminal pair through libc (posix_openpt). The stand-in talks through
// Stream (the master side); a serial channel opens DevicePath (the slave side) as its port. The
// stand-in keeps a slave descriptor of its own open in raw mode, so the line stays usable while the
// channel closes and reopens the port.
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace MeterStandIn;

public sealed class PseudoTerminal : IDisposable
{
    private const int O_RDWR = 2, O_NOCTTY = 0x100, TCSANOW = 0;
    private readonly int _slaveFd;

    private PseudoTerminal(int fd, string devicePath, int slaveFd)
    {
        DevicePath = devicePath;
        _slaveFd = slaveFd;
        Stream = new FileStream(new SafeFileHandle(fd, ownsHandle: true), FileAccess.ReadWrite, 1);
    }

    public string DevicePath { get; }

    public Stream Stream { get; }

    public static PseudoTerminal Open()
    {
        var master = Check(posix_openpt(O_RDWR | O_NOCTTY), "posix_openpt");
        Check(grantpt(master), "grantpt");
        Check(unlockpt(master), "unlockpt");
        var name = new byte[128];
        Check(ptsname_r(master, name, (nuint)name.Length), "ptsname_r");
        var path = Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));
        var slave = Check(open(path, O_RDWR | O_NOCTTY), "open " + path);
        MakeRaw(slave);
        return new PseudoTerminal(master, path, slave);
    }

    /// <summary>Uses a tty that exists already, in raw mode.</summary>
    public static PseudoTerminal OpenDevice(string path)
    {
        var fd = Check(open(path, O_RDWR | O_NOCTTY), "open " + path);
        MakeRaw(fd);
        return new PseudoTerminal(fd, path, -1);
    }

    public void Dispose()
    {
        Stream.Dispose();
        if (_slaveFd >= 0)
            close(_slaveFd);
    }

    private static void MakeRaw(int fd)
    {
        var termios = new byte[256];
        Check(tcgetattr(fd, termios), "tcgetattr");
        cfmakeraw(termios);
        Check(tcsetattr(fd, TCSANOW, termios), "tcsetattr");
    }

    private static int Check(int result, string call)
        => result >= 0 ? result : throw new IOException($"{call} failed: errno {Marshal.GetLastPInvokeError()}");

    [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
    [DllImport("libc", SetLastError = true)] private static extern int grantpt(int fd);
    [DllImport("libc", SetLastError = true)] private static extern int unlockpt(int fd);
    [DllImport("libc", SetLastError = true)] private static extern int ptsname_r(int fd, byte[] buffer, nuint length);
    [DllImport("libc", SetLastError = true)] private static extern int open([MarshalAs(UnmanagedType.LPStr)] string path, int flags);
    [DllImport("libc", SetLastError = true)] private static extern int close(int fd);
    [DllImport("libc", SetLastError = true)] private static extern int tcgetattr(int fd, byte[] termios);
    [DllImport("libc", SetLastError = true)] private static extern int tcsetattr(int fd, int actions, byte[] termios);
    [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
}
