/*
 * Stands in for the script executive. TestProperties and Engine come from delegates that the test
 * assigns. RuntimeStorage and the lifecycle methods need no setup. Because Engine returns an
 * IScriptEngine, EngineGetterMock can return a ScriptEngineMock, so a test can drive scripts
 * through this executive.
 */
using Gets.BusinessLogic.TestExecutive.InternalApi;
using System;
using System.Collections.Generic;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.Mocks
{
    public class ScriptExecutiveMock : IScriptExecutive
    {
        public Func<IDictionary<string, object>> TestPropertiesGetterMock;

        public Func<IScriptEngine> EngineGetterMock;

        public IDictionary<string, object> TestProperties
        {
            get
            {
                System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<IDictionary<string, object>>() != null, "The result must not be null");
                return this.TestPropertiesGetterMock();
            }
        }

        public IDictionary<string, object> RuntimeStorage
        {
            get
            {
                System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<IDictionary<string, object>>() != null, "The data must not be null");

                // an empty dictionary is returned on every call
                return new Dictionary<string, object>();
            }
        }

        public IScriptEngine Engine
        {
            get
            {
                System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<IScriptEngine>() != null, "The result must not be null");
                return this.EngineGetterMock();
            }
        }

        public void SetLogFileName(string name)
        {
            // do nothing
        }

        public void Initialize()
        {
            // do nothing
        }

        public void Teardown()
        {
            // do nothing
        }
    }
}
