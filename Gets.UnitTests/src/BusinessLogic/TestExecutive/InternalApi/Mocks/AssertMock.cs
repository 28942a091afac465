/*
 * Implements the assertion interface as a recorder that checks nothing about the values it
 * receives. Every overload runs its Code Contracts preconditions on the arguments that must be
 * present, then adds one to its own counter property and one to the shared Calls total. Calls
 * equals the sum of all per-overload counters as long as no test writes the properties directly.
 * Which counter moves depends only on which overload the C# compiler picks at the call site, so a
 * test reads the counters after running a procedure. Nothing is reset between runs, so a test
 * needs a fresh instance or must zero the properties itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using Gets.Api.AutomatedProcedureDevelopment;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    /// <summary>
    /// Every interface member is implemented explicitly, so the assertion methods can only be
    /// reached through an IAssert reference, while the counters are public members of the class
    /// itself. A test usually passes the mock to the code under test as IAssert and keeps a typed
    /// AssertMock reference to read the counts. Because the class is sealed and holds only int
    /// auto-properties, a new instance starts with every counter at zero.
    /// </summary>
    public sealed class AssertMock : IAssert
    {
        /// <summary>
        /// The two SuppressMessage attributes only silence code analysis rules CA1065 and CA1062
        /// for this member and have no effect at run time. Each attribute list is repeated on every
        /// member below because suppression applies to one member at a time.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual<T>(T expected, T actual, string message, AssertionSeverity severity)
        {
            // When contract checking is enforced, a null message raises ArgumentNullException with
            // the parameter name "message". Nothing is counted in that case, because the
            // increments come after the check. The expected and actual values are not checked, so
            // a null reference-type T is accepted here, unlike in the string and Enum overloads.
            Contract.Requires<ArgumentNullException>(message != null, "message");

            // The specific counter is incremented before the total. Both are separate
            // read-then-write steps on auto-properties with no locking, so counts are exact only
            // when one thread at a time calls the mock.
            this.AreEqualTCalls++;
            // Calls is shared by every overload in the class. A procedure that makes one
            // AreEqual<T> call and one IsTrue call leaves Calls at 2, AreEqualTCalls at 1 and
            // IsTrueCalls at 1.
            this.Calls++;
        }

        /// <summary>
        /// This is the five-argument overload with a delta. A call such as AreEqual(1.0, 1.05, 0.1,
        /// "m", s) lands here and raises AreEqualDoubleDeltaCalls. The same call without the 0.1
        /// has four arguments, so it goes to the non-delta double overload below instead. The delta
        /// value itself is never examined.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(double expected, double actual, double delta, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualDoubleDeltaCalls++;
            this.Calls++;
        }

        /// <summary>
        /// This is the float counterpart of the delta overload. Float literals such as 1f select it
        /// over the double version because the float-to-float conversion is better than
        /// float-to-double. A mix such as (1f, 2.0, 0.1f) has no float match, so it falls to the
        /// double delta overload.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(float expected, float actual, float delta, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualFloatDeltaCalls++;
            this.Calls++;
        }

        /// <summary>
        /// This overload and the non-delta float overload below are chosen by the static types of
        /// the arguments, not by their values. A double NaN or infinity is counted here like any
        /// other double.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(double expected, double actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualDoubleCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(float expected, float actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualFloatCalls++;
            this.Calls++;
        }

        /// <summary>
        /// Each integral type has its own counter, so a test must expect the counter for the type
        /// the compiler resolves. For example, AreEqual(3, 4, "m", s) with int literals binds to
        /// the int overload rather than AreEqual&lt;T&gt;, because C# prefers the non-generic
        /// candidate when both match equally well. The call therefore raises AreEqualIntCalls, not
        /// AreEqualTCalls. Only an explicit AreEqual&lt;byte&gt;(...) or a type without its own
        /// overload reaches the generic version.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(byte expected, byte actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualByteCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(short expected, short actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualShortCalls++;
            this.Calls++;
        }

        /// <summary>
        /// This overload is the target for plain integer literals. Integer literals with no suffix
        /// are int, so mixed calls such as AreEqual(5, someInt, ...) are counted here.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(int expected, int actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualIntCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(long expected, long actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualLongCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(sbyte expected, sbyte actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualSbyteCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(ushort expected, ushort actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualUshortCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(uint expected, uint actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualUintCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(ulong expected, ulong actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualUlongCalls++;
            this.Calls++;
        }

        /// <summary>
        /// Unlike the generic overload, this string overload rejects null for both compared values
        /// as well as the message.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(string expected, string actual, string message, AssertionSeverity severity)
        {
            // Preconditions run in the order written. A call with null expected and null message
            // therefore reports "expected" first. When any of them fails, neither counter changes.
            Contract.Requires<ArgumentNullException>(expected != null, "expected");
            Contract.Requires<ArgumentNullException>(actual != null, "actual");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualStringCalls++;
            this.Calls++;
        }

        /// <summary>
        /// This overload receives enum values boxed as System.Enum, so they are references and can
        /// be null. Any enum type is counted in the same AreEqualEnumCalls counter regardless of
        /// which enum it is.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreEqual(Enum expected, Enum actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(expected != null, "expected");
            Contract.Requires<ArgumentNullException>(actual != null, "actual");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreEqualEnumCalls++;
            this.Calls++;
        }

        /// <summary>
        /// The AreNotEqual family mirrors AreEqual one for one, with the same preconditions and the
        /// same overload choices. Each overload has its own AreNotEqual counter and also adds to
        /// Calls. A generic call such as AreNotEqual&lt;int&gt; raises AreNotEqualTCalls, while
        /// AreNotEqual(1, 2, ...) with int literals raises AreNotEqualIntCalls.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual<T>(T expected, T actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualTCalls++;
            this.Calls++;
        }

        /// <summary>
        /// This is the delta form for double. As in AreEqual, only the argument count separates it
        /// from the plain double overload below.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(double expected, double actual, double delta, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualDoubleDeltaCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(float expected, float actual, float delta, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualFloatDeltaCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(double expected, double actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualDoubleCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(float expected, float actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualFloatCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(byte expected, byte actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualByteCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(short expected, short actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualShortCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(int expected, int actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualIntCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(long expected, long actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualLongCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(sbyte expected, sbyte actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualSbyteCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(ushort expected, ushort actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualUshortCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(uint expected, uint actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualUintCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(ulong expected, ulong actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualUlongCalls++;
            this.Calls++;
        }

        /// <summary>
        /// This string variant applies the same three null checks as the string AreEqual overload.
        /// It has the same rule that expected is checked before actual, and actual before message.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(string expected, string actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(expected != null, "expected");
            Contract.Requires<ArgumentNullException>(actual != null, "actual");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualStringCalls++;
            this.Calls++;
        }

        /// <summary>
        /// Boxed enum arguments must be non-null here as well. All enum types share the single
        /// AreNotEqualEnumCalls counter.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.AreNotEqual(Enum expected, Enum actual, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(expected != null, "expected");
            Contract.Requires<ArgumentNullException>(actual != null, "actual");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.AreNotEqualEnumCalls++;
            this.Calls++;
        }

        /// <summary>
        /// This is the generic membership overload. It carries the strictest preconditions in the
        /// class because the element type may be a reference type.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists<T>(T value, IEnumerable<T> container, string message, AssertionSeverity severity)
        {
            // The null check on value is skipped when T is a value type. Nullable<T> counts as a
            // value type, so a null int? passes this check, while a null string passed as
            // Exists<string> is rejected.
            Contract.Requires<ArgumentNullException>(typeof(T).IsValueType || value != null, "value");
            // The container null check must come before the element scan two lines down. Otherwise
            // a null container would fail inside All rather than produce ArgumentNullException for
            // "container".
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");
            // All enumerates the whole container whenever contracts are checked, which runs any
            // deferred query behind it. For a value-type T the lambda returns true for every
            // element without inspecting it. An empty container passes, because All over no
            // elements is true. A container of {"a", null} fails with ArgumentException, not
            // ArgumentNullException, naming "container".
            Contract.Requires<ArgumentException>(container.All(s => typeof(T).IsValueType || s != null), "container");

            this.ExistsTCalls++;
            this.Calls++;
        }

        /// <summary>
        /// The numeric Exists overloads check only that the container and message are non-null.
        /// Their elements are value types and cannot be null, so the container is never enumerated
        /// and an empty one is accepted.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(double value, IEnumerable<double> container, double delta, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.ExistsDoubleDeltaCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(float value, IEnumerable<float> container, float delta, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.ExistsFloatDeltaCalls++;
            this.Calls++;
        }

        /// <summary>
        /// Here the double membership check has no delta. It is chosen over the delta overload by
        /// argument count and over the generic one because it is non-generic.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(double value, IEnumerable<double> container, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.ExistsDoubleCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(float value, IEnumerable<float> container, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.ExistsFloatCalls++;
            this.Calls++;
        }

        /// <summary>
        /// The integral Exists overloads are picked by the element type of the container as
        /// declared. A List&lt;int&gt; selects the int overload. An IEnumerable&lt;byte&gt; with a
        /// byte value selects the byte overload and raises ExistsByteCalls.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(byte value, IEnumerable<byte> container, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.ExistsByteCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(short value, IEnumerable<short> container, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.ExistsShortCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(int value, IEnumerable<int> container, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.ExistsIntCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(long value, IEnumerable<long> container, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.ExistsLongCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(sbyte value, IEnumerable<sbyte> container, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.ExistsSbyteCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(ushort value, IEnumerable<ushort> container, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.ExistsUshortCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(uint value, IEnumerable<uint> container, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.ExistsUintCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(ulong value, IEnumerable<ulong> container, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.ExistsUlongCalls++;
            this.Calls++;
        }

        /// <summary>
        /// Strings are references, so this overload checks value and every element for null. That
        /// matches the generic overload when T is a reference type.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(string value, IEnumerable<string> container, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");
            // This element check enumerates the full sequence after the container null check has
            // passed. A single null entry anywhere gives ArgumentException naming "container".
            Contract.Requires<ArgumentException>(container.All(s => s != null), "container");

            this.ExistsStringCalls++;
            this.Calls++;
        }

        /// <summary>
        /// This overload applies the same element rule to enum values boxed as System.Enum. Enums
        /// of different types may share one container here and are all counted under
        /// ExistsEnumCalls.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Exists(Enum value, IEnumerable<Enum> container, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");
            Contract.Requires<ArgumentNullException>(container != null, "container");
            Contract.Requires<ArgumentNullException>(message != null, "message");
            // The lambda parameter is named e here rather than s, but the rule is the same: any
            // null boxed enum in the container fails the precondition.
            Contract.Requires<ArgumentException>(container.All(e => e != null), "container");

            this.ExistsEnumCalls++;
            this.Calls++;
        }

        /// <summary>
        /// Warn, Error and Fail take only a message and no severity. They still follow the same
        /// pattern of one null check, one specific counter and one increment of Calls.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Warn(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.WarnCalls++;
            this.Calls++;
        }

        /// <summary>
        /// Error has its own counter, separate from Fail and Warn, so a test can tell the three
        /// message-only calls apart.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Error(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.ErrorCalls++;
            this.Calls++;
        }

        /// <summary>
        /// Fail only counts the call and returns normally, so the procedure under test keeps
        /// running after it.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.Fail(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.FailCalls++;
            this.Calls++;
        }

        /// <summary>
        /// The condition value is ignored. IsFalse(true, ...) and IsFalse(false, ...) both raise
        /// IsFalseCalls by one.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsFalse(bool condition, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsFalseCalls++;
            this.Calls++;
        }

        /// <summary>
        /// The floating-point checks have one double and one float overload each. The value's
        /// static type decides the counter, so IsInfinity(1f, ...) raises IsInfinityFloatCalls even
        /// though a float would also convert to double.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsInfinity(double value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsInfinityDoubleCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsInfinity(float value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsInfinityFloatCalls++;
            this.Calls++;
        }

        /// <summary>
        /// Passing NaN or any other value makes no difference. Only the call is recorded.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsNaN(double value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsNaNDoubleCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsNaN(float value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsNaNFloatCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsNegativeInfinity(double value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsNegativeInfinityDoubleCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsNegativeInfinity(float value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsNegativeInfinityFloatCalls++;
            this.Calls++;
        }

        /// <summary>
        /// Each IsNot* method counts separately from its positive form. A procedure that calls both
        /// IsInfinity and IsNotInfinity on the same double raises two different counters and adds 2
        /// to Calls.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsNotInfinity(double value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsNotInfinityDoubleCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsNotInfinity(float value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsNotInfinityFloatCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsNotNaN(double value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsNotNaNDoubleCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsNotNaN(float value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsNotNaNFloatCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsNotNegativeInfinity(double value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsNotNegativeInfinityDoubleCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsNotNegativeInfinity(float value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsNotNegativeInfinityFloatCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsNotPositiveInfinity(double value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsNotPositiveInfinityDoubleCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsNotPositiveInfinity(float value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsNotPositiveInfinityFloatCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsPositiveInfinity(double value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsPositiveInfinityDoubleCalls++;
            this.Calls++;
        }

        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsPositiveInfinity(float value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsPositiveInfinityFloatCalls++;
            this.Calls++;
        }

        /// <summary>
        /// IsSignalingNaN exists only for float, so its counter carries no type suffix. A double
        /// argument has no implicit conversion to float and cannot bind to this method.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsSignalingNaN(float value, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsSignalingNaNCalls++;
            this.Calls++;
        }

        /// <summary>
        /// This is the counterpart of IsFalse and likewise ignores the condition. It is the last
        /// assertion method, and every assertion method above ends by adding to Calls.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065"), SuppressMessage("Microsoft.Design", "CA1062")]
        void IAssert.IsTrue(bool condition, string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            this.IsTrueCalls++;
            this.Calls++;
        }

        /// <summary>
        /// Calls is the running total across every assertion method of the instance. It is public
        /// and writable, so a test can set it to 0 between phases. The per-method counters are not
        /// cleared with it, so Calls no longer equals their sum unless they are reset too.
        /// </summary>
        public int Calls
        {
            get;
            set;
        }

        /// <summary>
        /// This counts only calls that bind to the generic AreEqual&lt;T&gt;. Calls resolved to a
        /// typed overload, such as int or string, raise that overload's counter instead.
        /// </summary>
        public int AreEqualTCalls
        {
            get;
            set;
        }

        public int AreEqualByteCalls
        {
            get;
            set;
        }

        /// <summary>
        /// The Delta counters record only the overloads that take a tolerance argument. The counter
        /// without Delta records the same type's call without a tolerance.
        /// </summary>
        public int AreEqualDoubleDeltaCalls
        {
            get;
            set;
        }

        public int AreEqualDoubleCalls
        {
            get;
            set;
        }

        /// <summary>
        /// All enum types feed this one counter, because they share the System.Enum overload.
        /// </summary>
        public int AreEqualEnumCalls
        {
            get;
            set;
        }

        public int AreEqualFloatDeltaCalls
        {
            get;
            set;
        }

        public int AreEqualFloatCalls
        {
            get;
            set;
        }

        public int AreEqualIntCalls
        {
            get;
            set;
        }

        public int AreEqualLongCalls
        {
            get;
            set;
        }

        public int AreEqualSbyteCalls
        {
            get;
            set;
        }

        public int AreEqualShortCalls
        {
            get;
            set;
        }

        /// <summary>
        /// This counts only calls with a string static type on both compared arguments. Strings
        /// passed through AreEqual&lt;object&gt; or another generic T are counted in
        /// AreEqualTCalls.
        /// </summary>
        public int AreEqualStringCalls
        {
            get;
            set;
        }

        public int AreEqualUintCalls
        {
            get;
            set;
        }

        public int AreEqualUlongCalls
        {
            get;
            set;
        }

        public int AreEqualUshortCalls
        {
            get;
            set;
        }

        /// <summary>
        /// The AreNotEqual counters below match the AreEqual ones name for name. A test checking
        /// both families can compare them pair by pair.
        /// </summary>
        public int AreNotEqualTCalls
        {
            get;
            set;
        }

        public int AreNotEqualByteCalls
        {
            get;
            set;
        }

        public int AreNotEqualDoubleDeltaCalls
        {
            get;
            set;
        }

        public int AreNotEqualDoubleCalls
        {
            get;
            set;
        }

        public int AreNotEqualEnumCalls
        {
            get;
            set;
        }

        public int AreNotEqualFloatDeltaCalls
        {
            get;
            set;
        }

        public int AreNotEqualFloatCalls
        {
            get;
            set;
        }

        public int AreNotEqualIntCalls
        {
            get;
            set;
        }

        public int AreNotEqualLongCalls
        {
            get;
            set;
        }

        public int AreNotEqualSbyteCalls
        {
            get;
            set;
        }

        public int AreNotEqualShortCalls
        {
            get;
            set;
        }

        public int AreNotEqualStringCalls
        {
            get;
            set;
        }

        public int AreNotEqualUintCalls
        {
            get;
            set;
        }

        public int AreNotEqualUlongCalls
        {
            get;
            set;
        }

        public int AreNotEqualUshortCalls
        {
            get;
            set;
        }

        /// <summary>
        /// This counts calls to Error only. It is unrelated to the ArgumentNullException and
        /// ArgumentException that the preconditions can raise, which leave every counter unchanged.
        /// </summary>
        public int ErrorCalls
        {
            get;
            set;
        }

        /// <summary>
        /// This counts calls bound to the generic Exists&lt;T&gt;. Calls made through typed
        /// containers such as IEnumerable&lt;int&gt; or IEnumerable&lt;string&gt; are counted by
        /// the typed counters that follow.
        /// </summary>
        public int ExistsTCalls
        {
            get;
            set;
        }

        public int ExistsByteCalls
        {
            get;
            set;
        }

        public int ExistsDoubleDeltaCalls
        {
            get;
            set;
        }

        public int ExistsDoubleCalls
        {
            get;
            set;
        }

        public int ExistsEnumCalls
        {
            get;
            set;
        }

        public int ExistsFloatDeltaCalls
        {
            get;
            set;
        }

        public int ExistsFloatCalls
        {
            get;
            set;
        }

        public int ExistsIntCalls
        {
            get;
            set;
        }

        public int ExistsLongCalls
        {
            get;
            set;
        }

        public int ExistsSbyteCalls
        {
            get;
            set;
        }

        public int ExistsShortCalls
        {
            get;
            set;
        }

        /// <summary>
        /// This counter is raised only after value, the container and every element in it pass the
        /// null checks in the string Exists overload.
        /// </summary>
        public int ExistsStringCalls
        {
            get;
            set;
        }

        public int ExistsUintCalls
        {
            get;
            set;
        }

        public int ExistsUlongCalls
        {
            get;
            set;
        }

        public int ExistsUshortCalls
        {
            get;
            set;
        }

        /// <summary>
        /// Fail raises this counter and Calls, but the method returns normally.
        /// </summary>
        public int FailCalls
        {
            get;
            set;
        }

        /// <summary>
        /// IsFalseCalls and IsTrueCalls are separate, so a test can check which form a procedure
        /// used, whatever the condition values were.
        /// </summary>
        public int IsFalseCalls
        {
            get;
            set;
        }

        /// <summary>
        /// Each floating-point check has a Double and a Float counter, matched to the static type
        /// of the argument at the call site.
        /// </summary>
        public int IsInfinityDoubleCalls
        {
            get;
            set;
        }

        public int IsInfinityFloatCalls
        {
            get;
            set;
        }

        public int IsNaNDoubleCalls
        {
            get;
            set;
        }

        public int IsNaNFloatCalls
        {
            get;
            set;
        }

        public int IsNegativeInfinityDoubleCalls
        {
            get;
            set;
        }

        public int IsNegativeInfinityFloatCalls
        {
            get;
            set;
        }

        public int IsNotInfinityDoubleCalls
        {
            get;
            set;
        }

        public int IsNotInfinityFloatCalls
        {
            get;
            set;
        }

        public int IsNotNaNDoubleCalls
        {
            get;
            set;
        }

        public int IsNotNaNFloatCalls
        {
            get;
            set;
        }

        public int IsNotNegativeInfinityDoubleCalls
        {
            get;
            set;
        }

        public int IsNotNegativeInfinityFloatCalls
        {
            get;
            set;
        }

        public int IsNotPositiveInfinityDoubleCalls
        {
            get;
            set;
        }

        public int IsNotPositiveInfinityFloatCalls
        {
            get;
            set;
        }

        public int IsPositiveInfinityDoubleCalls
        {
            get;
            set;
        }

        public int IsPositiveInfinityFloatCalls
        {
            get;
            set;
        }

        /// <summary>
        /// IsSignalingNaN has only a float overload, so this counter has no Double or Float
        /// variant.
        /// </summary>
        public int IsSignalingNaNCalls
        {
            get;
            set;
        }

        public int IsTrueCalls
        {
            get;
            set;
        }

        /// <summary>
        /// WarnCalls is the last counter. Each counter here starts at 0 and is changed only by its
        /// own method or by a test writing the property.
        /// </summary>
        public int WarnCalls
        {
            get;
            set;
        }
    }
}
