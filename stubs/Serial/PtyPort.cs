// Part of the serial device stand-ins (stubs/Serial): the serial port a stand-in device sits behind.
// It creates a pseudo-terminal, links /dev/ttyUSB<N> to its slave end (so SerialPort.GetPortNames
// lists it) and keeps one slave descriptor open, so the host may close and reopen the port. The
// stand-in reads and writes the master end. The host must run with build/libptyshim.so in LD_PRELOAD
// (ptyshim.c) for Mono's SerialPort to open it.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Stubs
{
    public sealed class PtyPort : IDisposable
    {
        /// <summary>The name the host opens: /dev/ttyUSB&lt;N&gt;.</summary>
        public readonly string PortName;
        private int master = -1;
        private int slave = -1;

        public PtyPort(int usbNumber)
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new IOException("posix_openpt failed");
            byte[] name = new byte[128];
            if (ptsname_r(master, name, (IntPtr)name.Length) != 0)
                throw new IOException("ptsname failed");
            string slavePath = Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));
            slave = open(slavePath, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            tcgetattr(slave, termios);
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);
            PortName = "/dev/ttyUSB" + usbNumber;
            if (File.Exists(PortName) && (long)readlink(PortName, name, (IntPtr)name.Length) < 0)
                throw new IOException(PortName + " exists and is not a stand-in's link");
            unlink(PortName);
            if (symlink(slavePath, PortName) != 0)
                throw new IOException("cannot link " + PortName + " (needs write access to /dev)");
        }

        /// <summary>Waits up to timeoutMs for input; returns the bytes read (at most count), 0 on timeout.</summary>
        public int Read(byte[] buffer, int offset, int count, int timeoutMs)
        {
            PollFd[] fds = { new PollFd { fd = master, events = POLLIN } };
            if (poll(fds, (IntPtr)1, timeoutMs) <= 0)
                return 0;
            byte[] tmp = new byte[count];
            int n = (int)read(master, tmp, (IntPtr)count);
            if (n <= 0)
                return 0;
            Buffer.BlockCopy(tmp, 0, buffer, offset, n);
            return n;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            for (int done = 0; done < count;)
            {
                byte[] rest = new byte[count - done];
                Buffer.BlockCopy(buffer, offset + done, rest, 0, rest.Length);
                int n = (int)write(master, rest, (IntPtr)rest.Length);
                if (n <= 0)
                    throw new IOException("pty write failed");
                done += n;
            }
        }

        public void Dispose()
        {
            if (master < 0)
                return;
            unlink(PortName);
            close(slave);
            close(master);
            master = -1;
        }

        private const int O_RDWR = 2, O_NOCTTY = 0x100;
        private const short POLLIN = 1;
        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd { public int fd; public short events; public short revents; }
        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern int ptsname_r(int fd, byte[] buf, IntPtr len);
        [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] private static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] private static extern int poll([In, Out] PollFd[] fds, IntPtr nfds, int timeout);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] private static extern int symlink(string target, string link);
        [DllImport("libc")] private static extern int unlink(string path);
        [DllImport("libc")] private static extern IntPtr readlink(string path, byte[] buf, IntPtr len);
    }
}
