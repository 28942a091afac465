/*
 * Stands in for the script engine: a test registers a script delegate and, optionally, compiler
 * errors under the same integer handle in Scripts and Errors, and Check and Interpret look both up
 * by that handle. Check returns the configured errors and also runs the script. Interpret runs the
 * script and returns its result. Clear only records that it was called.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Gets.BusinessLogic.TestExecutive;
using Gets.BusinessLogic.TestExecutive.InternalApi;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.Mocks
{
    public class ScriptEngineMock : IScriptEngine
    {
        private readonly Dictionary<int, ScriptMock> scripts = new Dictionary<int, ScriptMock>();

        private readonly Dictionary<int, CompilerErrorCollection> errors =
            new Dictionary<int, CompilerErrorCollection>();

        public Dictionary<int, ScriptMock> Scripts
        {
            get { return this.scripts; }
        }

        public Dictionary<int, CompilerErrorCollection> Errors
        {
            get { return this.errors; }
        }

        public void Clear()
        {
            // Scripts and Errors keep their entries, so a test can still inspect them after the
            // code under test has cleared the engine.
            this.ClearCalled = true;
        }

        public bool ClearCalled { get; set; }

        public CompilerErrorCollection Check(int handle, string scriptBody)
        {
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentNullException>(scriptBody != null, "scriptBody");
            System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<CompilerErrorCollection>() != null);

            // A new collection is built on every call, so a caller that changes the result leaves
            // Errors as configured. With no entry for the handle it stays empty, not null, which
            // keeps the Ensures above.
            var result = new CompilerErrorCollection();

            // add the configured errors for this script
            if (this.errors.ContainsKey(handle))
            {
                result.AddRange(this.errors[handle]);
            }

            // Running the script here means its side effects happen on every Check as well as on
            // every Interpret; its result is discarded.
            if (this.scripts.ContainsKey(handle))
            {
                // invoke the script
                this.scripts[handle]();
            }

            return result;
        }

        public ExecutionResult Interpret(int handle)
        {
            // Unlike Check, this needs the handle to be in Scripts, or the dictionary lookup
            // throws KeyNotFoundException.
            return this.scripts[handle]();
        }
    }
}
