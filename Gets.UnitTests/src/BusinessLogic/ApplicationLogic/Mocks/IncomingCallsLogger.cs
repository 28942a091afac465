/*
 * Base class for mocks that record incoming calls by name and can make chosen calls fail.
 * Subclasses pass each call name to registerCall, and AddException sets which names throw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    internal class IncomingCallsLogger
    {
        private List<String> calls;
        private Dictionary<String, Exception> exceptions;

        protected void registerCall(String call)
        {
            if (call == null)
            {
                throw new ArgumentNullException("call");
            }

            if (this.exceptions.ContainsKey(call))
            {
                // Thrown before the Add, so a failing call never appears in Calls; the same
                // instance is thrown every time.
                throw this.exceptions[call];
            }

            this.calls.Add(call);
        }

        protected IncomingCallsLogger()
        {
            this.calls = new List<String>();
            this.exceptions = new Dictionary<String, Exception>();
        }

        public ReadOnlyCollection<String> Calls
        {
            get { return this.calls.AsReadOnly(); }            
        }

        public void ClearCalls()
        {
            this.calls.Clear();
        }

        public void AddException(String call, Exception exception)
        {
            // A name that is already registered makes Dictionary.Add throw ArgumentException.
            this.exceptions.Add(call, exception);
        }

    }
}
