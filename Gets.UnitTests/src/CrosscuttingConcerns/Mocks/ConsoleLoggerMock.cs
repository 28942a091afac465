/*
 * Test double for ILogger that writes every Debug, Info, Warning, Error and Fatal call to the
 * console as one line. Each call prints either the message verbatim or the format string filled
 * from its arguments. All ten methods are explicit interface implementations, so they can be
 * called only through an ILogger reference, and they write whatever the instance's Level is.
 */
namespace Gets.UnitTests.CrosscuttingConcerns.Mocks
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Linq;

    using Gets.CrosscuttingConcerns;

    [ExcludeFromCodeCoverage]
    public sealed class ConsoleLoggerMock : ILogger
    {
        /// <summary>
        /// Keeps the enum's default value until a test or the provider's Configure assigns it.
        /// </summary>
        private VerbosityLevel level;

        public VerbosityLevel Level
        {
            get { return this.level; }
            set { this.level = value; }
        }

        /// <summary>
        /// A null format raises ArgumentNullException, and any null element in args raises
        /// ArgumentException, before anything is written. So Debug("{0} of {1}", 3, null) fails
        /// instead of printing an empty placeholder. The other formatted overloads repeat these
        /// same checks.
        /// </summary>
        void ILogger.Debug(string format, params object [] args)
        {
            Contract.Requires<ArgumentNullException>(format != null, "format");

            Contract.Requires<ArgumentException>(args.All(obj => obj != null));
            
            // Formatting uses CultureInfo.CurrentCulture, so numbers and dates follow the test
            // machine's culture: 1.5 may print as 1,5.
            Console.WriteLine(
                String.Format(
                    CultureInfo.CurrentCulture,
                    format,
                    args));
        }

        /// <summary>
        /// Writes the message as-is without formatting, so a literal "{0}" in it prints unchanged.
        /// </summary>
        void ILogger.Debug(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");
            
            Console.WriteLine(message);
        }

        void ILogger.Info(string format, params object [] args)
        {
            Contract.Requires<ArgumentNullException>(format != null, "format");

            Contract.Requires<ArgumentException>(args.All(obj => obj != null));

            Console.WriteLine(
                String.Format(
                    CultureInfo.CurrentCulture,
                    format,
                    args));
        }

        void ILogger.Info(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            Console.WriteLine(message);
        }

        void ILogger.Error(string format, params object [] args)
        {
            Contract.Requires<ArgumentNullException>(format != null, "format");

            Contract.Requires<ArgumentException>(args.All(obj => obj != null));

            Console.WriteLine(
                String.Format(
                    CultureInfo.CurrentCulture,
                    format,
                    args));
        }

        void ILogger.Error(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            Console.WriteLine(message);
        }

        void ILogger.Fatal(string format, params object [] args)
        {
            Contract.Requires<ArgumentNullException>(format != null, "format");

            Contract.Requires<ArgumentException>(args.All(obj => obj != null));

            Console.WriteLine(
                String.Format(
                    CultureInfo.CurrentCulture,
                    format,
                    args));
        }

        void ILogger.Fatal(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            Console.WriteLine(message);
        }

        void ILogger.Warning(string format, params object [] args)
        {
            Contract.Requires<ArgumentNullException>(format != null, "format");

            Contract.Requires<ArgumentException>(args.All(obj => obj != null));

            Console.WriteLine(
                String.Format(
                    CultureInfo.CurrentCulture,
                    format,
                    args));
        }

        void ILogger.Warning(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            Console.WriteLine(message);
        }
    }
}
