/*
 * Keeps settings in two public dictionaries that tests can also fill directly: single named values
 * go through GetValue and SetValue, while custom settings are returned whole or replaced by a
 * copy.
 */
using System;
using System.Collections.Generic;
using Gets.BusinessLogic.Pam.InternalApi;

using System.Diagnostics.Contracts;

namespace Gets.UnitTests.BusinessLogic.Pam.InternalApi.Mocks
{
    public class PropertiesProviderMock : IPropertiesProvider
    {
        public Dictionary<String, object> Properties = new Dictionary<string, object>();
        public Dictionary<String, object> CustomProperties = new Dictionary<string, object>();
 
        public PropertiesProviderMock()
        {
        }

        public PropertiesProviderMock(String name)
        {
            // Goes through SetValue, so the name must pass its non-null check.
            SetValue("Name", name);
        }

        #region IPropertiesProvider Members

        public object GetValue(String propertyName)
        {
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(propertyName), "propertyName");
            Contract.Ensures(Contract.Result<object>() != null);

            // The indexer throws KeyNotFoundException for an unknown key instead of returning
            // null.
            return Properties[propertyName];
        }

        public void SetValue(String propertyName, object value)
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(propertyName), "propertyName");

            Properties[propertyName] = value;
        }

        public IDictionary<String, object> GetCustomProperties()
        {
            Contract.Ensures(Contract.Result<IDictionary<String, object>>() != null);

            // Returns the live dictionary, so a caller's edits change this mock's state.
            return CustomProperties;
        }

        public void SetCustomProperties(IDictionary<String, object> properties)
        {
            Contract.Requires<ArgumentNullException>(properties != null, "properties");

            // Copying means later changes to the caller's dictionary do not reach this mock.
            CustomProperties = new Dictionary<String, object>(properties);
        }

        #endregion
    }
}
