/*
 * Stands in for the logger by collecting every message from every level in one list, in call
 * order. No level marker is stored, so tests can check the text and order of messages but not
 * whether a message came from Debug or Error. The format overloads expand their arguments with
 * String.Format, and the plain overloads store the message as given.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using Gets.CrosscuttingConcerns;

namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    public class LoggerMock : ILogger
    {
        /// <summary>
        /// Created once and never replaced; LoggedMessages returns this live list, so tests can
        /// read it or clear it between steps.
        /// </summary>
        private readonly List<String> loggedMessages = new List<String>();
        public List<String> LoggedMessages
        {
            get
            {
                return this.loggedMessages;
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object[])")]
        public void Debug(String format, params Object[] args)
        {
            // The format string must not be null.
            Contract.Requires<ArgumentNullException>(format != null);
            // Every format argument must be non-null as well; under Code Contracts runtime
            // checking, a null argument raises ArgumentException and nothing is logged.
            Contract.Requires<ArgumentException>(args.All((obj) => obj != null));
            // Formatted with the current culture. Example: Debug("{0} of {1}", 3, 5) stores "3 of
            // 5".
            this.loggedMessages.Add(String.Format(format, args));
        }

        public void Debug(String message)
        {
            // The message is stored unchanged, so it must not be null.
            Contract.Requires<ArgumentNullException>(message != null);
            this.loggedMessages.Add(message);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object[])")]
        public void Info(String format, params Object[] args)
        {
            Contract.Requires<ArgumentNullException>(format != null);
            Contract.Requires<ArgumentException>(args.All((obj) => obj != null));
            // Same formatting rule as Debug; only the method name differs.
            this.loggedMessages.Add(String.Format(format, args));
        }

        public void Info(String message)
        {
            Contract.Requires<ArgumentNullException>(message != null);
            this.loggedMessages.Add(message);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object[])")]
        public void Error(String format, params Object[] args)
        {
            Contract.Requires<ArgumentNullException>(format != null);
            Contract.Requires<ArgumentException>(args.All((obj) => obj != null));
            // Stored in the same list as every other level.
            this.loggedMessages.Add(String.Format(format, args));
        }

        public void Error(String message)
        {
            Contract.Requires<ArgumentNullException>(message != null);
            this.loggedMessages.Add(message);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object[])")]
        public void Fatal(String format, params Object[] args)
        {
            Contract.Requires<ArgumentNullException>(format != null);
            Contract.Requires<ArgumentException>(args.All((obj) => obj != null));
            // No level marker is added to the text.
            this.loggedMessages.Add(String.Format(format, args));
        }

        public void Fatal(String message)
        {
            Contract.Requires<ArgumentNullException>(message != null);
            this.loggedMessages.Add(message);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object[])")]
        public void Warning(String format, params Object[] args)
        {
            Contract.Requires<ArgumentNullException>(format != null);
            Contract.Requires<ArgumentException>(args.All((obj) => obj != null));
            // Formatted with the current culture, like the other levels.
            this.loggedMessages.Add(String.Format(format, args));
        }

        public void Warning(String message)
        {
            Contract.Requires<ArgumentNullException>(message != null);
            // Last plain overload; like the others, it appends the text as given.
            this.loggedMessages.Add(message);
        }
    }
}
