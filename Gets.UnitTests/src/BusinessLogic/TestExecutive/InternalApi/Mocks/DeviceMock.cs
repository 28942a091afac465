/*
 * A stub hardware device tagged with the DeviceMock classification. Its Open, TestConnection and
 * Close do nothing, and its only property is a Model entry.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using System.Collections.Generic;
    using Gets.Api.HardwareDevelopment;
    using System.Diagnostics.Contracts;

    [DeviceClassification("DeviceMock")]
    public class DeviceMock : IDevice
    {
        public IDictionary<string, string> Properties
        {
            get
            {
                // Each get builds a new one-entry dictionary, so a change a caller makes to the
                // returned map is not seen by the next read.
                var dictionary = new Dictionary<string, string>
                {
                    { "Model", "Volvo" }
                };
                return dictionary;
            }
        }

        public void Open()
        {
        }

        public void TestConnection()
        {
        }

        public void Close()
        {
        }
    }
}
