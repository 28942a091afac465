/*
 * Checks how LongRelayCommand's Execute reports errors thrown by its work delegate. Each test
 * builds a fresh BusyIndicatorMock, an Action<IBusyIndicatorState> that always throws, and a
 * command, then calls Execute. A GetsException is expected to come out as itself. Any other
 * exception is expected as an AggregateException. A GetsException is expected to be swallowed when
 * a handler returning true is given.
 */
namespace Gets.UnitTests.Api.UIDevelopment.ViewModels
{
	using System;
	using Gets.Api.UIDevelopment.ViewModels;
	using Gets.CrosscuttingConcerns;
	using Gets.UnitTests.Api.UIDevelopment.ViewModels.Mocks;
	using Microsoft.VisualStudio.TestTools.UnitTesting;

	/// <summary>
	/// Provides tests regarding class Gets.Api.UIDevelopment.ViewModels.LongRelayCommand.
	/// </summary>
	[TestClass]
	public class LongRelayCommandTest
	{
		/// <summary>
		/// Tests if a GetsException is properly thrown within the execute method
		/// of a LongRelayComand object when the specified delegate to execute
		/// throws a GetsException.
		/// </summary>
		[TestMethod]
		[ExpectedException(typeof(GetsException), "Expected GetsException")]
		public void ExecuteThrowsGetsExceptionTest()
		{
			IBusyIndicator busyIndicator = new BusyIndicatorMock();

			Action<IBusyIndicatorState> execute = state => 
				{ throw new GetsException("Some error"); };

			// With no handler, the test expects the GetsException itself to leave Execute, not a
			// wrapper around it.
			LongRelayCommand command = new LongRelayCommand(execute, busyIndicator);
			
			// The exception must leave this call, or the ExpectedException attribute fails the
			// test.
			command.Execute(null);
		}

		/// <summary>
		/// Tests if an AggregateException is properly thrown within the execute method
		/// of a LongRelayComand object when the specified delegate to execute
		/// throws an unkonwn exception.
		/// </summary>
		[TestMethod]
		[ExpectedException(typeof(AggregateException), "Expected AggregateException")]
		public void ExecuteThrowsUnknownExceptionTest()
		{
			IBusyIndicator busyIndicator = new BusyIndicatorMock();
			
			Action<IBusyIndicatorState> execute = state => 
				{ throw new InvalidOperationException("Some error"); };
				
			// The expected type is AggregateException rather than InvalidOperationException, so
			// exceptions other than GetsException are expected to arrive wrapped.
			LongRelayCommand command = new LongRelayCommand(execute, busyIndicator);
			
			command.Execute(null);
		}

		/// <summary>
		/// Tests if a GetsException is properly handled within the execute method
		/// of a LongRelayComand object if an exception handler is specified.
		/// </summary>
		[TestMethod]
		public void ExecuteHandlesGetsExceptionTest()
		{
			IBusyIndicator busyIndicator = new BusyIndicatorMock();

			Action<IBusyIndicatorState> execute = state => 
				{ throw new GetsException("Some error"); };

			// This test has no ExpectedException, so it fails if Execute throws; returning true is
			// expected to mark the GetsException as handled.
			Func<GetsException, bool> excpetionHandler = exception => true;

			LongRelayCommand command = new LongRelayCommand(
				execute, excpetionHandler, busyIndicator);

			command.Execute(null);
		}

		/// <summary>
		/// Test if an unknown exception which is thrown from within the execute
		/// method of a LongRelayCommand object is not handled by the 
		/// LongRelayCommand's execption handler.
		/// </summary>
		[TestMethod]
		[ExpectedException(typeof(AggregateException), "Expected AggregateException")]
		public void ExecuteNotHandlesUnknownExceptionTest()
		{
			IBusyIndicator busyIndicator = new BusyIndicatorMock();

			Action<IBusyIndicatorState> execute = state => 
				{ throw new InvalidOperationException("Some error"); };

			// The handler's parameter type is GetsException, so it cannot receive the
			// InvalidOperationException, and the wrapped exception is still expected.
			Func<GetsException, bool> excpetionHandler = exception => true;

			LongRelayCommand command = new LongRelayCommand(
				execute, excpetionHandler, busyIndicator);

			command.Execute(null);
		}
	}
}
