/*
 * Exercises FactoryInfo.Extract, which turns either one Type or a whole Assembly into factory
 * descriptions holding the factory type, its target types, their classification names and a
 * constructor reference. The single-type overload is given good factories and deliberately broken
 * ones declared below, and it must throw HardwareManagementException for each broken shape. The
 * assembly overload is given an AssemblyMock whose GetTypes result or thrown exception each test
 * sets before the call. A null type, assembly or logger must surface as ArgumentNullException, and
 * each test builds a fresh LoggerMock, so no state is carried from one test to the next.
 */
namespace Gets.UnitTests.BusinessLogic.HardwareManagement
{
  using System;
  using System.Diagnostics.Contracts;
  using System.Linq;
  using System.Reflection;
  using Gets.Api.HardwareDevelopment;
  using Gets.BusinessLogic.HardwareManagement;
  using Gets.CrosscuttingConcerns;
  using Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks;
  using Gets.UnitTests.CrosscuttingConcerns.Mocks;
  using Microsoft.VisualStudio.TestTools.UnitTesting;

  /// <summary>
  /// Tests for the FactoryInfo class
  /// </summary>
  [TestClass]
  public partial class FactoryInfoTests
  {
    #region Extract method tests

    /// <summary>
    /// Test Extract method with valid arguments
    /// </summary>
    [TestMethod]
    public void FactoryInfoExtractSuccessfullyTest()
    {
      // DeviceFactoryGoodMock carries DeviceFactoryAttribute(typeof(IDummyDevice)), implements
      // IDeviceFactory and has an implicit public parameterless constructor, so it meets every
      // condition the failure tests below probe one at a time.
      FactoryInfo target = FactoryInfo.Extract(typeof(DeviceFactoryGoodMock), new LoggerMock());
      Assert.IsNotNull(target, "Unexpected result of the Exctract method");

      Assert.AreSame(typeof(DeviceFactoryGoodMock), target.FactoryType, "Unexpected result of the Exctract method");
      Assert.AreEqual(1, target.TargetTypes.Length, "Unexpected result of the Exctract method");
      // The single target type is the one named in the factory's attribute, and Extract must
      // return that exact Type object, which is why AreSame is used rather than AreEqual.
      Assert.AreSame(typeof(Gets.Utils.DummyDeviceInterfaces.IDummyDevice), target.TargetTypes[0], "Unexpected result of the Exctract method");
      Assert.AreEqual(1, target.TargetClassifications.Length, "Unexpected result of the Exctract method");
      // The classification name comes from the target type rather than from the factory: the
      // object-target test further down expects zero classifications, so "DummyDevice" can only be
      // contributed by IDummyDevice.
      Assert.AreEqual("DummyDevice", target.TargetClassifications[0], "Unexpected result of the Exctract method");
      // CtorInfo is non-null here because the mock's only constructor is the compiler-supplied
      // parameterless one; compare the test where that constructor is missing and CtorInfo is
      // expected to be null.
      Assert.IsNotNull(target.CtorInfo, "Unexpected result of the Extract method");
    }

    /// <summary>
    /// Test Extract method throws when the specified type is not a class
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(HardwareManagementException), "Not a class was specified as a factory type")]
    public void FactoryInfoExtractThrowOnNotClassTypeTest()
    {
      // Only the "not a class" rule is broken here; the second argument of ExpectedException is
      // just the text MSTest reports if no exception is thrown, not a check on the exception's
      // message.
      FactoryInfo.Extract(typeof(InvalidFactoryThatIsNotClass), new LoggerMock());
    }

    /// <summary>
    /// Test Extract method thows when is not IDeviceFactoty
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(HardwareManagementException), "Specified type is not derived from IDeviceFactory")]
    public void FactoryInfoExtractThrowOnNotIDeviceFactoryTest()
    {
      // A plain empty class fails the IDeviceFactory check even though nothing else about it is
      // inspected.
      FactoryInfo.Extract(typeof(InvalidFactoryThatIsNotIDeviceFactory), new LoggerMock());
    }

    /// <summary>
    /// Test Extract method thows when is not marked by DeviceFactoryAttibute
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(HardwareManagementException), "Specified type is not marked by DeviceFactoryAttibute")]
    public void FactoryInfoExtractThrowOnNotMarkedByDeviceFactoryAttributeTest()
    {
      // This type implements IDeviceFactory correctly, so the failure can only come from the
      // missing DeviceFactoryAttribute.
      FactoryInfo.Extract(typeof(InvalidFactoryThatIsNotMarkedByDeviceFactoryAttribute), new LoggerMock());
    }

    /// <summary>
    /// Test Extract method thows when doesn't containt valid target type
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(HardwareManagementException), "Specified type is marked by DeviceClassificationAttribute with null parameter")]
    public void FactoryInfoExtractThrowOnDoesNotContainValidTargetTypeTest()
    {
      // The attribute is present but was built with a null target type, so Extract must reject it
      // instead of producing a FactoryInfo with an empty or null TargetTypes entry.
      FactoryInfo target = FactoryInfo.Extract(typeof(InvalidFactoryThatDoesNotContainValidTargetType), new LoggerMock());
    }

    /// <summary>
    /// Test Extract method thows when doesn't containt valid target type
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(HardwareManagementException), "Specified type is marked by DeviceClassificationAttribute with null parameter")]
    public void FactoryInfoExtractThrowOnDoesNotContainValidTargetTypeTest2()
    {
      // The same null-target case, but with a factory type declared outside this test class, so
      // the check does not depend on the factory being a nested private type.
      FactoryInfo target = FactoryInfo.Extract(typeof(Gets.Mock.DeviceFactoryWhereTargetTypeNull.DeviceFactoryWhereTargetTypeNull), new LoggerMock());
    }

    /// <summary>
    /// Test Extract method succeeds when the target type is not marked by DeviceClassificationAttribute
    /// </summary>
    [TestMethod]
    public void FactoryInfoExtractSuccessullyOnNotMarkedByDeviceClassificationTest()
    {
      // A target type with no classification is accepted: Extract still succeeds and reports the
      // target type alone.
      FactoryInfo target = FactoryInfo.Extract(typeof(InvalidFactoryThatHaveTargetTypeNotMarkedByDeviceClassification), new LoggerMock());
      Assert.IsNotNull(target, "Unexpected result of the Exctract method");

      Assert.AreSame(typeof(InvalidFactoryThatHaveTargetTypeNotMarkedByDeviceClassification), target.FactoryType, "Unexpected result of the Exctract method");
      Assert.AreEqual(1, target.TargetTypes.Length, "Unexpected result of the Exctract method");
      // The attribute named typeof(object), and Extract passes it through unchanged even though
      // object is not a device interface.
      Assert.AreSame(typeof(object), target.TargetTypes[0], "Unexpected result of the Exctract method");
      // The missing classification yields an empty array, not null, so callers can index or count
      // TargetClassifications without a null check.
      Assert.AreEqual(0, target.TargetClassifications.Length, "Unexpected result of the Exctract method");
    }

    /// <summary>
    /// Test Extract method thows when the factory doesn't contain default constructor
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(HardwareManagementException), "The factory does not contain default constructor")]
    public void FactoryInfoExtractSuccessullyOnFactoryThatDoesNotHaveDefaultCtorTest()
    {
      // The factory's only constructor takes a parameter, so there is no default constructor;
      // ExpectedException makes the test pass only when HardwareManagementException escapes from
      // Extract.
      FactoryInfo target = FactoryInfo.Extract(typeof(InvalidFactoryThatDoesNotHaveDefaultCtor), new LoggerMock());
      Assert.IsNotNull(target, "Unexpected result of the Exctract method");

      Assert.AreSame(typeof(InvalidFactoryThatDoesNotHaveDefaultCtor), target.FactoryType, "Unexpected result of the Exctract method");
      Assert.AreEqual(1, target.TargetTypes.Length, "Unexpected result of the Exctract method");
      Assert.AreSame(typeof(Gets.Utils.DummyDeviceInterfaces.IDummyDevice), target.TargetTypes[0], "Unexpected result of the Exctract method");
      Assert.AreEqual(1, target.TargetClassifications.Length, "Unexpected result of the Exctract method");
      Assert.AreEqual("DummyDevice", target.TargetClassifications[0], "Unexpected result of the Exctract method");
      Assert.IsNull(target.CtorInfo, "Unexpected result of the Extract method");
    }

    /// <summary>
    /// Test Extract with assembly method with valid arguments
    /// </summary>
    [TestMethod]
    public void FactoryInfoExtractAssemblyFactorySuccessfullyTest()
    {
      // Four candidate types go in, and the three invalid ones each make the single-type overload
      // throw in the tests above.
      AssemblyMock assemblyMock = new AssemblyMock() { TypesToRet = new Type[] { typeof(DeviceFactoryGoodMock), typeof(InvalidFactoryThatIsNotClass), typeof(InvalidFactoryThatIsNotIDeviceFactory), typeof(InvalidFactoryThatIsNotMarkedByDeviceFactoryAttribute) } };

      FactoryInfo[] target = FactoryInfo.Extract(assemblyMock, new LoggerMock());
      Assert.IsNotNull(target, "Unexpected result of the Exctract method");
      // Four types in, one FactoryInfo out: the assembly overload skips types that are not valid
      // factories rather than failing the whole scan.
      Assert.AreEqual(1, target.Length, "Unexpected result of the Exctract method");
      Assert.AreSame(typeof(DeviceFactoryGoodMock), target[0].FactoryType, "Unexpected result of the Exctract method");
    }

    /// <summary>
    /// Test Extract method thows ReflectionTypeLoadException
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(HardwareManagementException), "Specified type is marked by DeviceClassificationAttribute with null parameter")]
    public void FactoryInfoExtractAssemblyThrowOnReflectionTypeLoadExceptionTest()
    {
      // GetTypes throws ReflectionTypeLoadException carrying one loaded type and one loader error;
      // Extract must convert this into a HardwareManagementException instead of letting the
      // reflection exception escape.
      AssemblyMock assemblyMock = new AssemblyMock() { ExceptionToThrow = new ReflectionTypeLoadException(new Type[] { typeof(Gets.Utils.DummyDeviceInterfaces.IDummyDevice) }, new Exception[] { new SystemException("an exception") }) };
      FactoryInfo.Extract(assemblyMock, new LoggerMock());
    }

    /// <summary>
    /// Test Extract method with null assemly
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException), "The assembly parameter is null")]
    public void FactoryInfoExtractAssemblyThrowOnNullAssemblyTest()
    {
      // The variable is typed as Assembly so the call binds to the assembly overload; a bare null
      // literal would match both Extract overloads.
      Assembly assemblyMock = null;
      FactoryInfo.Extract(assemblyMock, new LoggerMock());
    }

    /// <summary>
    /// Test Extract method with null logger
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException), "The logger parameter is null")]
    public void FactoryInfoExtractAssemblyThrowOnNullLoggerTest()
    {
      // TypesToRet is left null on purpose, so the test only passes if the null logger is rejected
      // as an ArgumentNullException.
      AssemblyMock assemblyMock = new AssemblyMock();
      FactoryInfo.Extract(assemblyMock, null);
    }

    /// <summary>
    /// Test Extract with type method with null type
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException), "The type parameter is null")]
    public void FactoryInfoExtractTypeThrowOnNullTypeTest()
    {
      // Typed as Type so the call binds to the single-type overload, mirroring the null-assembly
      // test.
      Type typeMock = null;
      FactoryInfo.Extract(typeMock, new LoggerMock());
    }

    /// <summary>
    /// Test Extract method with null logger
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException), "The logger parameter is null")]
    public void FactoryInfoExtractTypeThrowOnNullLoggerTest()
    {
      // typeof(object) is a valid, non-null type, which leaves the null logger as the only thing
      // that can raise ArgumentNullException.
      FactoryInfo.Extract(typeof(object), null);
    }

    #endregion

    #region Mock classes

    /// <summary>
    /// Not a IDeviceFactory type. Will not be treated as a factory
    /// </summary>
    private class InvalidFactoryThatIsNotIDeviceFactory
    {
    }

    /// <summary>
    /// Factory without DeviceFactoryAttribute attribute . Will not be treated as a factory
    /// </summary>
    private class InvalidFactoryThatIsNotMarkedByDeviceFactoryAttribute : IDeviceFactory
    {
      #region IDeviceFactory Members

      /// <summary>
      /// Creates the device for specified targetType
      /// </summary>
      /// <param name="settings">Device settings</param>
      /// <param name="logger">Logger to log events</param>
      /// <param name="deviceProvider">Provider for collaborative devices</param>
      /// <returns>
      /// IDevice object where device implementation is encapsulated
      /// </returns>
      /// <exception cref="HardwareException">Device can't be created</exception>
      public IDevice Create(IDeviceSettingsSection settings, ILogger logger, IDeviceProvider deviceProvider)
      {
        // None of the tests call Create; it returns null only so the class satisfies
        // IDeviceFactory and stays a factory candidate.
        IDevice result = null;
        return result;
      }

      #endregion
    }

    /// <summary>
    /// Factory that doesn't have valid target type
    /// </summary>
    [Gets.Api.HardwareDevelopment.DeviceFactoryAttribute(null)]
    private class InvalidFactoryThatDoesNotContainValidTargetType : IDeviceFactory
    {
      #region IDeviceFactory Members

      /// <summary>
      /// Creates the device for specified targetType
      /// </summary>
      /// <param name="settings">Device settings</param>
      /// <param name="logger">Logger to log events</param>
      /// <param name="deviceProvider">Provider for collaborative devices</param>
      /// <returns>
      /// IDevice object where device implementation is encapsulated
      /// </returns>
      /// <exception cref="HardwareException">Device can't be created</exception>
      public IDevice Create(IDeviceSettingsSection settings, ILogger logger, IDeviceProvider deviceProvider)
      {
        // Unused by the tests; only the attribute's null target type matters for this class.
        IDevice result = null;
        return result;
      }

      #endregion
    }

    /// <summary>
    /// Factory that doesn't have valid target type with valid target type but without DeviceClassificatoinAttribute
    /// </summary>
    [Gets.Api.HardwareDevelopment.DeviceFactoryAttribute(typeof(object))]
    private class InvalidFactoryThatHaveTargetTypeNotMarkedByDeviceClassification : IDeviceFactory
    {
      #region IDeviceFactory Members

      /// <summary>
      /// Creates the device for specified targetType
      /// </summary>
      /// <param name="settings">Device settings</param>
      /// <param name="logger">Logger to log events</param>
      /// <param name="deviceProvider">Provider for collaborative devices</param>
      /// <returns>
      /// IDevice object where device implementation is encapsulated
      /// </returns>
      /// <exception cref="HardwareException">Device can't be created</exception>
      public IDevice Create(IDeviceSettingsSection settings, ILogger logger, IDeviceProvider deviceProvider)
      {
        // Unused by the tests; this class exists so that Extract sees a target type with no
        // classification.
        IDevice result = null;
        return result;
      }

      #endregion
    }

    /// <summary>
    /// A factory without a default constructor
    /// </summary>
    [Gets.Api.HardwareDevelopment.DeviceFactoryAttribute(typeof(Gets.Utils.DummyDeviceInterfaces.IDummyDevice))]
    private class InvalidFactoryThatDoesNotHaveDefaultCtor : IDeviceFactory
    {
      /// <summary>
      /// Declaring this parameterised constructor stops the compiler from generating a
      /// parameterless one, which is the missing default constructor that Extract checks for.
      /// </summary>
      public InvalidFactoryThatDoesNotHaveDefaultCtor(object someParmeter)
        : base()
      {
      }

      #region IDeviceFactory Members

      /// <summary>
      /// Creates the device for specified targetType
      /// </summary>
      /// <param name="settings">Device settings</param>
      /// <param name="logger">Logger to log events</param>
      /// <param name="deviceProvider">Provider for collaborative devices</param>
      /// <returns>
      /// IDevice object where device implementation is encapsulated
      /// </returns>
      /// <exception cref="HardwareException">Device can't be created</exception>
      public IDevice Create(IDeviceSettingsSection settings, ILogger logger, IDeviceProvider deviceProvider)
      {
        // Unused by the tests; only the missing default constructor matters for this class.
        IDevice result = null;
        return result;
      }

      #endregion
    }

    /// <summary>
    /// Mock class
    /// </summary>
    private class AssemblyMock : Assembly
    {
      #region Properties

      /// <summary>
      /// Gets or sets a types array to return
      /// </summary>
      public Type[] TypesToRet { get; set; }

      /// <summary>
      /// Gets or sets a exception to throw
      /// </summary>
      public Exception ExceptionToThrow { get; set; }

      #endregion

      #region Methods

      /// <summary>
      /// Gets types defined in this assembly.
      /// </summary>
      /// <returns>
      /// An array that contains all the types that are defined in this assembly.
      /// </returns>
      /// <exception cref="T:System.Reflection.ReflectionTypeLoadException">
      /// The assembly contains one or more types that cannot be loaded. The array returned by the <see cref="P:System.Reflection.ReflectionTypeLoadException.Types"/> property of the exception contains a <see cref="T:System.Type"/> object for each type that was loaded and null for each type that could not be loaded, while the <see cref="P:System.Reflection.ReflectionTypeLoadException.LoaderExceptions"/> property contains an exception for each type that could not be loaded.
      /// </exception>
      public override Type[] GetTypes()
      {
        // An exception that has been set takes priority over TypesToRet, so a test can stage a
        // load failure without also clearing the type list.
        if (this.ExceptionToThrow != null)
        {
          throw this.ExceptionToThrow;
        }

        // The configured array is returned as the same reference, so Extract sees exactly the
        // types, and the order, that the test listed.
        Type[] result = this.TypesToRet;

        // The postconditions promise callers a non-null array with no null entries, which the type
        // lists built in these tests meet.
        Contract.Ensures(Contract.Result<Type[]>() != null);
        Contract.Ensures(Contract.ForAll(Contract.Result<Type[]>(), el => el != null));

        return result;
      }

      /// <summary>
      /// Gets the full name.
      /// </summary>
      /// <value>The full name.</value>
      public override string FullName
      {
        get
        {
          // A fixed, non-null name lets any code that reads the mock's FullName, for example while
          // reporting on the scan, work without real assembly metadata.
          string result = "AssemblyMock";
          Contract.Ensures(Contract.Result<string>() != null);

          return result;
        }
      }
      #endregion
    }
    #endregion
  }
}
