/*
 * Implements IAssertionStatisticCollector so that only the three failed counts per severity can be
 * set through public properties. Every other statistic returns zero. Calling Clear leaves the
 * values as they were, so a test sets the properties once before handing the object to the code
 * under test, through the interface.
 */
using Gets.BusinessLogic.TestExecutive.InternalApi;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks {
    public sealed class AssertionStatisticCollectorMock : IAssertionStatisticCollector {
        /// <summary>
        /// Values are returned unchanged by the matching interface getters, with no range check, so
        /// negative numbers pass through as well.
        /// </summary>
        public int FailuresFailedNumberToRet { get; set; }
        public int ErrorsFailedNumberToRet { get; set; }
        public int WarningsFailedNumberToRet { get; set; }

        #region IAssertionStatisticCollector Members

        /// <summary>
        /// Totals are not derived from the configured counts: setting FailuresFailedNumberToRet to
        /// 2 still leaves TotalFailedNumber and FailuresNumber at 0.
        /// </summary>
        int IAssertionStatisticCollector.TotalNumber {
            get { return default(int); }
        }

        int IAssertionStatisticCollector.FailuresNumber {
            get { return default(int); }
        }

        int IAssertionStatisticCollector.ErrorsNumber {
            get { return default(int); }
        }

        int IAssertionStatisticCollector.WarningsNumber {
            get { return default(int); }
        }

        int IAssertionStatisticCollector.TotalPassedNumber {
            get { return default(int); }
        }

        int IAssertionStatisticCollector.TotalFailedNumber {
            get { return default(int); }
        }

        int IAssertionStatisticCollector.FailuresPassedNumber {
            get { return default(int); }
        }

        int IAssertionStatisticCollector.FailuresFailedNumber {
            get { return FailuresFailedNumberToRet; }
        }

        int IAssertionStatisticCollector.ErrorsPassedNumber {
            get { return default(int); }
        }

        int IAssertionStatisticCollector.ErrorsFailedNumber {
            get { return ErrorsFailedNumberToRet; }
        }

        int IAssertionStatisticCollector.WarningsPassedNumber {
            get { return default(int); }
        }

        int IAssertionStatisticCollector.WarningsFailedNumber {
            get { return WarningsFailedNumberToRet; }
        }

        /// <summary>
        /// Does nothing, so the configured failed counts survive a call to Clear.
        /// </summary>
        void IAssertionStatisticCollector.Clear() {
        }

        #endregion
    }
}
