using Gets.CrosscuttingConcerns;
using Gets.UnitTests.Utils.Mocks;

namespace Gets.UnitTests.CrosscuttingConcerns.Mocks
{
    /// <summary>
    /// Class whose sole purpose is to test <see cref="Resource"/>.
    /// </summary>
    internal class ResourceDescendantToTest : Resource
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceDescendantToTest"/> class.
        /// </summary>
        public ResourceDescendantToTest()
            : base(new LoggerMock())
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceDescendantToTest"/> class.
        /// </summary>
        /// <param name="logger">The <see cref="Gets.CrosscuttingConcerns.ILogger"/> instance</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public ResourceDescendantToTest(ILogger logger)
            : base(logger)
        { }
    }
}
