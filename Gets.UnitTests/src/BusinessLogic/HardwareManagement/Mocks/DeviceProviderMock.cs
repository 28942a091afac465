/*
 * Stands in for the device provider that factories use to obtain collaborating devices. A test
 * either stores the object to return in DeviceForReturn, which is cast to the requested type, or
 * sets GenerateException to make the next call throw HardwareException. That flag is one-shot:
 * whichever Get method sees it clears it before throwing, so a single failure can be injected and
 * the following call succeeds. Both methods reject a null settings section through a Code
 * Contracts precondition before anything else runs.
 */
namespace Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Diagnostics.Contracts;
  using Gets.Api.HardwareDevelopment;
  using Gets.CrosscuttingConcerns;

  /// <summary>
  /// Device Provider mock implementation
  /// </summary>
  public sealed class DeviceProviderMock : IDeviceProvider
  {
    #region Fields

    /// <summary>
    /// Field backing GenerateException property
    /// </summary>
    private bool generateException;

    /// <summary>
    /// Field backing DeviceForReturn property
    /// </summary>
    private object deviceForReturn;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceProviderMock"/> class.
    /// </summary>
    public DeviceProviderMock()
    {
      // Starting with the flag off means a freshly built mock returns DeviceForReturn until a test
      // opts into a failure.
      this.GenerateException = false;
    }

    #endregion

    #region Property

    /// <summary>
    /// Gets or sets a value indicating whether GenerateException.
    /// </summary>
    public bool GenerateException
    {
      get { return this.generateException; }
      set { this.generateException = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating what object should be returned by GetDevice method
    /// </summary>
    public object DeviceForReturn
    {
      get { return this.deviceForReturn; }
      set { this.deviceForReturn = value; }
    }

    #endregion

    #region IDeviceProvider interface implementation

    /// <summary>
    /// Returns collaborative device
    /// </summary>
    /// <param name="settings">Settings of device to return</param>
    /// <typeparam name="T">Type of device to return</typeparam>
    /// <returns>IDevice object where device implementation is stored</returns>
    /// <exception cref="HardwareException">Device with THIS search id not found or device type does not match the requested</exception>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "It's a mock")]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "It's a mock")]
    T IDeviceProvider.GetDevice<T>(IDeviceSettingsSection settings)
    {
      // The null-settings check runs before the failure flag is examined, so a null argument
      // raises ArgumentNullException without using up a pending injected failure.
      Contract.Requires<ArgumentNullException>(settings != null, "settings != null");

      if (this.GenerateException)
      {
        // The flag is cleared before throwing, so only one call fails: for example, set it to
        // true, and the first GetDevice throws while the second returns DeviceForReturn.
        this.GenerateException = false;
        throw new HardwareException();
      }

      // A plain cast with no type check: if the stored object is not a T, the call ends in
      // InvalidCastException rather than HardwareException.
      T result = (T)this.DeviceForReturn;

      // Callers may rely on a non-null result that is an IDevice, so tests must store such an
      // object in DeviceForReturn.
      Contract.Ensures(Contract.Result<T>() != null);
      Contract.Ensures(
             typeof(IDevice).IsInstanceOfType(Contract.Result<T>()));

      return result;
    }

    /// <summary>
    /// Method returns devices defined in config
    /// </summary>
    /// <param name="settings">Settings of devices to return</param>
    /// <typeparam name="T">Type of devices to return</typeparam>
    /// <returns>Array of IDevice objects where device implementations are stored</returns>
    /// <exception cref="HardwareException">Device with THIS type does not found</exception>
    public T[] GetDevices<T>(IDeviceSettingsSection settings) where T : class
    {
      Contract.Requires<ArgumentNullException>(settings != null, "settings != null");

      // Shares the one-shot flag with GetDevice, so an injected failure is used up by whichever of
      // the two methods is called first.
      if (this.GenerateException)
      {
        this.GenerateException = false;
        throw new HardwareException();
      }

      // Always a one-element array: if DeviceForReturn is null, the class constraint on T lets the
      // cast succeed and the array holds a single null entry rather than being empty.
      T[] result = new T[] { (T)this.DeviceForReturn };

      Contract.Ensures(Contract.Result<T[]>() != null);
      return result;
    }

    #endregion
  }
}
