/*
 * Part of the stand-in transmitter (stands in for the flow transmitters on their serial line): a
 * pseudo-terminal opened through libc (posix_openpt, grantpt, unlockpt, ptsname), both sides in
 * raw mode, with a symbolic link to the slave side at the line's path. The slave side stays open
 * here, so reads on the master side do not fail while the program has its port closed.
 */
namespace TransmitterStandIn
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The master side of a pseudo-terminal whose slave side is reached at a path.
    /// </summary>
    internal sealed class PseudoTerminal : IDisposable
    {
        private const int O_RDWR = 2, O_NOCTTY = 0x100, POLLIN = 1;

        private readonly string linkPath;

        private readonly int master, slave;

        public PseudoTerminal(string linkPath)
        {
            this.master = check(posix_openpt(O_RDWR | O_NOCTTY));
            check(grantpt(this.master));
            check(unlockpt(this.master));
            string slaveName = Marshal.PtrToStringAnsi(ptsname(this.master));
            this.slave = check(open(slaveName, O_RDWR | O_NOCTTY));

            // raw mode: bytes pass unchanged, no echo, no line editing
            byte[] termios = new byte[256];
            check(tcgetattr(this.slave, termios));
            cfmakeraw(termios);
            check(tcsetattr(this.slave, 0, termios));

            // a link left by an earlier run is replaced; any other file there stays and fails the start
            FileInfo link = new FileInfo(linkPath);
            if (link.LinkTarget != null)
            {
                link.Delete();
            }

            File.CreateSymbolicLink(linkPath, slaveName);
            this.linkPath = linkPath;
        }

        /// <summary>
        /// Reads what came from the program into the buffer, waiting at most <paramref name="timeout"/>
        /// ms; 0 when nothing came.
        /// </summary>
        public int Read(byte[] buffer, int timeout)
        {
            PollFd[] fds = { new PollFd { Fd = this.master, Events = POLLIN } };

            if (check(poll(fds, 1, timeout)) == 0)
            {
                return 0;
            }

            return (int)check((int)read(this.master, buffer, (UIntPtr)buffer.Length));
        }

        /// <summary>
        /// Sends bytes to the program.
        /// </summary>
        public void Write(byte[] data)
        {
            check((int)write(this.master, data, (UIntPtr)data.Length));
        }

        public void Dispose()
        {
            File.Delete(this.linkPath);
            close(this.slave);
            close(this.master);
        }

        private static int check(int result)
        {
            if (result < 0)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            return result;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int Fd;
            public short Events;
            public short Revents;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int posix_openpt(int flags);

        [DllImport("libc", SetLastError = true)]
        private static extern int grantpt(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern int unlockpt(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr ptsname(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags);

        [DllImport("libc", SetLastError = true)]
        private static extern int tcgetattr(int fd, byte[] termios);

        [DllImport("libc")]
        private static extern void cfmakeraw(byte[] termios);

        [DllImport("libc", SetLastError = true)]
        private static extern int tcsetattr(int fd, int actions, byte[] termios);

        [DllImport("libc", SetLastError = true)]
        private static extern int poll([In, Out] PollFd[] fds, ulong count, int timeout);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr read(int fd, byte[] buffer, UIntPtr count);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr write(int fd, byte[] buffer, UIntPtr count);

        [DllImport("libc")]
        private static extern int close(int fd);
    }
}
