/*
 * Start of the stand-in transmitter (stands in for the flow transmitters on their serial line):
 *   TransmitterStandIn <line-path> <address>=<register-file> [<address>=<register-file> ...]
 * Prints "ready" once it serves; stops on Ctrl+C or SIGTERM and removes its link.
 */
namespace TransmitterStandIn
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;

    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: TransmitterStandIn <line-path> <address>=<register-file> [...]");
                return 2;
            }

            using (ManualResetEventSlim stop = new ManualResetEventSlim())
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, context => { context.Cancel = true; stop.Set(); }))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, context => { context.Cancel = true; stop.Set(); }))
            using (new StandInTransmitter(args[0], args.Skip(1).ToArray()))
            {
                Console.WriteLine("ready");
                stop.Wait();
            }

            return 0;
        }
    }
}
