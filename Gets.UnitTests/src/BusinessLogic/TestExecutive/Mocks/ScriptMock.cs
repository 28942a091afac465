using Gets.BusinessLogic.TestExecutive.InternalApi;
using Gets.BusinessLogic.TestExecutive;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.Mocks
{
   /// <summary>
   /// Represents an script that can be used by TestExecutive mock implementation
   /// </summary>
   public delegate ExecutionResult ScriptMock();
}
