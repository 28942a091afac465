/*
 * Stands in for a busy indicator so view-model code can run without a user interface. It
 * implements both IBusyIndicator and IBusyIndicatorState, so one object can serve as either. Show
 * and Close do nothing, and only the three properties keep values, each in a plain field.
 */
namespace Gets.UnitTests.Api.UIDevelopment.ViewModels.Mocks
{
	using System;
	using Gets.Api.UIDevelopment.ViewModels;

	/// <summary>
	/// Provides a Api.UIDevelopment.ViewModels.IBusyIndicator implementation for unit test purpose.
	/// </summary>
	public class BusyIndicatorMock : IBusyIndicator, IBusyIndicatorState
	{
		#region Fields.

		private string message;

		private double progressPercent;

		private bool isIndeterminate;

		#endregion

		#region Methods.

		/// <summary>
		/// Mock method for Api.UIDevelopment.ViewModels.IBusyIndicator.Show() method.
		/// </summary>
		public void Show()
		{
		}

		/// <summary>
		/// Mock method for Api.UIDevelopment.ViewModels.IBusyIndicator.Show(string) method. 
		/// </summary>
		/// <param name="message">Is the message that should be visible to 
		/// the user while showing the busy indicator.</param>
		/// <exception cref="ArgumentNullException">Is thrown if message is null.</exception>		
		public void Show(string message)
		{
			// Under the Code Contracts rewriter a null message raises ArgumentNullException. Any
			// other message is discarded and is not stored in Message.
			System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(message != null, "message");
		}

		/// <summary>
		/// Mock method for Api.UIDevelopment.ViewModels.IBusyIndicator.Close() method.
		/// </summary>
		public void Close()
		{
		}

		#endregion

		#region Properties.

		/// <summary>
		/// Gets or sets the message that is delivered along with the Show()
		/// or Show(string) methods.
		/// </summary>
		public string Message
		{
			get { return this.message; }
			set { this.message = value; }
		}

		/// <summary>
		/// Gets or sets the progress percentage which should be visible to 
		/// the user while showing the busy indicator.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Is thrown if the 
		/// value to be set is below 0 or above 100.</exception>		
		public double ProgressPercent
		{
			get
			{
				// This postcondition holds because the field starts at 0 and the setter only
				// accepts values from 0 to 100.
				System.Diagnostics.Contracts.Contract.Ensures(
				System.Diagnostics.Contracts.Contract.Result<double>() >= 0 && System.Diagnostics.Contracts.Contract.Result<double>() <= 100);

				double value = this.progressPercent;

				return value;
			}

			set
			{
				// Both ends are inclusive: 0 and 100 pass, while -0.5 or 100.1 fail with
				// ArgumentOutOfRangeException. NaN also fails, since every comparison with NaN is
				// false.
				System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(
					value >= 0 && value <= 100, "message");

				this.progressPercent = value;
			}
		}

		/// <summary>
		/// Gets or sets if the busy indicator should be shown with
		/// determinate or indeterminate state.
		/// </summary>
		public bool IsIndeterminate
		{
			get { return this.isIndeterminate; }
			set { this.isIndeterminate = value; }
		}

		#endregion
	}
}
