/*
 * A busy-indicator double in which every member ends by throwing NotImplementedException, so any
 * test that shows it, closes it or touches its state fails. Only the argument checks run before
 * that throw, which makes a null message or an out-of-range percentage surface as an argument
 * exception instead.
 */
using System;
using Gets.Api.UIDevelopment.ViewModels;

namespace Gets.UnitTests.Presentation.ViewModels.Mocks
{
    class BusyIndicatorMock : IBusyIndicator, IBusyIndicatorState
    {
        public void Show()
        {
            throw new NotImplementedException();
        }

        public void Show(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            throw new NotImplementedException();
        }

        public void Close()
        {
            throw new NotImplementedException();
        }

        public string Message
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public double ProgressPercent
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                // Accepts 0 through 100 inclusive, and the negated form also rejects NaN because
                // every comparison with NaN is false. For example, 50 reaches the
                // NotImplementedException, while 100.5 or NaN throws ArgumentOutOfRangeException.
                if (!(value >= 0 && value <= 100))
                {
                    throw new ArgumentOutOfRangeException("message");
                }

                throw new NotImplementedException();
            }
        }

        public bool IsIndeterminate
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
    }
}
