/*
 * Checks the event-raising extension methods. OnPropertyChanged must reject a null lambda and any
 * body that is not an instance property access, and must report the accessed property's name.
 * OnEvent must invoke plain and generic EventHandler delegates. OnViewModelPropertyChanged must
 * reach the handler both with SynchronizationContextMock and with a null context. The context is
 * assigned through a static method, so it is shared between tests, and
 * OnPropertyChangedWithSyncContextTest, which assigns none, runs under whichever context was
 * assigned last.
 */
namespace Gets.UnitTests.Utils
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Threading;
    using Gets.Api.UIDevelopment.ViewModels;
    using Gets.CrosscuttingConcerns.Extensions;
    using UnitTests.Utils.Mocks;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// Unit test for the RasiePropertyChanged Extension 
    /// </summary>
    [TestClass]
    public class EventHandlerExtensionTest
    {
        /// <summary>
        /// Dummy property used for some of the tests
        /// </summary>
        public int TestProperty { get; set; }

        /// <summary>
        /// Tests whether OnPropertyChanged throws when a null lambda is passed.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null propertyGetterLambda was specified")]
        public void OnPropertyChangedThrowsWhenPropertyGetterLambdaIsNullTest()
        {
            PropertyChangedEventHandler handler = new PropertyChangedEventHandler((sender, e) => { });

            // The handler is real but empty, so only the null lambda can cause
            // ArgumentNullException.
            handler.OnPropertyChanged<int>(null);
        }

        /// <summary>
        /// Tests whether OnPropertyChanged throws when the property getter lambda specified is not a member access.
        /// In this test the member access is a method call.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "A propertyGetterLambda which is not a member access was specified")]
        public void OnPropertyChangedThrowsWhenPropertyGetterLambdaIsNotMemberAccessTest()
        {
            PropertyChangedEventHandler handler;

            handler = (sender, e) => { };

            var helper = new NotifyPropertyChangedHelper<int>();
            // The body is a method-call expression rather than a member access, so it must be
            // rejected with ArgumentException.
            handler.OnPropertyChanged<int>(() => helper.AssignValue(Int32.MaxValue));
        }

        /// <summary>
        /// Tests whether OnPropertyChanged throws when the property getter lambda specified is not a property access.
        /// In this test the member access is a field access.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "A propertyGetterLambda which is not a property access was specified")]
        public void OnPropertyChangedThrowsWhenPropertyGetterLambdaIsNotPropertyAccessTest()
        {
            PropertyChangedEventHandler handler;

            handler = (sender, e) => { };

            var helper = new NotifyPropertyChangedHelper<int>();
            // helper.Field is a member access, but its member is a field rather than a property,
            // so this lambda fails the property check instead of the member-access check.
            handler.OnPropertyChanged<int>(() => helper.Field);
        }

        /// <summary>
        /// Tests whether OnPropertyChanged throws when the property getter lambda specified is not an
        /// instance property access.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "A propertyGetterLambda which is not an instance property access was specified")]
        public void OnPropertyChangedThrowsWhenPropertyGetterLambdaIsNotInstancePropertyAccessTest()
        {
            PropertyChangedEventHandler handler = (sender, e) => { };

            // Default is a property but static, so its member-access expression has no instance
            // expression, which is the case rejected here.
            handler.OnPropertyChanged<int>(() => NotifyPropertyChangedHelper<int>.Default);
        }

        /// <summary>
        /// Tests whether OnPropertyChanged notifies the correct property name when a valid property access is
        /// specified.
        /// </summary>
        [TestMethod]
        public void OnPropertyChangedDeterminesPropertyNameTest()
        {
            var helper = new NotifyPropertyChangedHelper<int>();

            // The open generic type has two public properties, but BindingFlags.Instance drops the
            // static Default, leaving Property as the single entry at index 0, so reflection's
            // ordering does not matter.
            string propertyNameExpected = typeof(NotifyPropertyChangedHelper<>).GetProperties(BindingFlags.Instance | BindingFlags.Public)[0].Name;

            bool eventRisen = false;
            // Starting from an empty string means a missing notification cannot match the expected
            // name by accident.
            string actualPropertyName = String.Empty;
            helper.PropertyChanged += (sender, e) =>
                {
                    eventRisen = true;
                    actualPropertyName = e.PropertyName;
                };

            // The assertions rely on the handler having run before AssignValue returns.
            helper.AssignValue(Int32.MaxValue);

            Assert.IsTrue(eventRisen, "The event has to be risen");
            Assert.AreEqual<string>(propertyNameExpected, actualPropertyName, "The notified property name must match the one that has changed");
        }

        /// <summary>
        /// Tests whether OnPropertyChanged forwards the event correctly depending on the 
        /// SynchronizationContext set on the ViewModelEventHandlerExtension.
        /// </summary>
        [TestMethod]
        public void OnPropertyChangedWithSyncContextTest()
        {
            var helper = new NotifyPropertyChangedHelper<int>();
            helper.PropertyChanged += (sender, e) =>
                {
                };

            // No assertion follows: the test passes if both calls complete without throwing under
            // the currently assigned context.
            helper.AssignValueAsync(1);
            helper.AssignValueSync(2);
        }

        /// <summary>
        /// Tests whether OnEvent risis the event correctly.
        /// </summary>
        [TestMethod]
        public void OnEventWithoutArgumentsTestTest()
        {
            bool eventRisen = false;

            // The flag can only be true if OnEvent invoked the delegate before returning.
            new EventHandler((source, e) => eventRisen = true).OnEvent(this);

            Assert.IsTrue(eventRisen, "The event has to be risen");
        }

        /// <summary>
        /// Tests whether both OnEvent overloads raise the event on another thread when isAsync is set.
        /// </summary>
        [TestMethod]
        public void OnEventAsyncTest()
        {
            int callingThread = Thread.CurrentThread.ManagedThreadId;
            int plainThread = callingThread, genericThread = callingThread;

            using (ManualResetEvent plainRisen = new ManualResetEvent(false), genericRisen = new ManualResetEvent(false))
            {
                new EventHandler((source, e) => { plainThread = Thread.CurrentThread.ManagedThreadId; plainRisen.Set(); }).OnEvent(this, true);
                new EventHandler<PropertyChangedEventArgs>((source, e) => { genericThread = Thread.CurrentThread.ManagedThreadId; genericRisen.Set(); }).OnEvent(this, new PropertyChangedEventArgs(String.Empty), true);

                Assert.IsTrue(plainRisen.WaitOne(5000), "The event has to be risen");
                Assert.IsTrue(genericRisen.WaitOne(5000), "The generic event has to be risen");
            }

            Assert.AreNotEqual(callingThread, plainThread, "The event has to be risen on another thread");
            Assert.AreNotEqual(callingThread, genericThread, "The generic event has to be risen on another thread");
        }

        /// <summary>
        /// Tests whether OnViewModelPropertyChanged works as expected when a non-null sync context is set
        /// </summary>
        [TestMethod]
        public void OnViewModelPropertyChangedWithPostContextTest()
        {
            // arrange
            bool eventRisen = false;

            // arrange
            ViewModelEventHandlerExtension.AssignSynchronizationContext(new SynchronizationContextMock());

            // act
            new PropertyChangedEventHandler((sender, e) =>
            {
                eventRisen = true;
            }
            ).OnViewModelPropertyChanged(() => this.TestProperty);

            // SynchronizationContextMock runs Post and Send inline, so the handler has already run
            // here; a context that queued the callback could leave the flag still false at this
            // point.
            Assert.IsTrue(eventRisen, "The event has to be risen");
        }

        /// <summary>
        /// Tests whether OnViewModelPropertyChanged works as expected when null sync context is set
        /// </summary>
        [TestMethod]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void OnViewModelPropertyChangedWithoutContextTest()
        {
            // arrange
            bool eventRisen = false;

            // arrange
            ViewModelEventHandlerExtension.AssignSynchronizationContext(null);

            // act
            new PropertyChangedEventHandler((sender, e) =>
                {
                    eventRisen = true;
                }
            ).OnViewModelPropertyChanged(() => this.TestProperty);

            // With a null context the handler is expected to run on the calling thread before the
            // call returns.
            Assert.IsTrue(eventRisen, "The event has to be risen");
        }

        /// <summary>
        /// Tests whether OnEvent rises generic events correctly.
        /// </summary>
        [TestMethod]
        public void OnGenericEventTest()
        {
            // arrange
            bool eventRisen = false;

            // act
            new EventHandler<PropertyChangedEventArgs>((source, e) => eventRisen = true).OnEvent(this, new PropertyChangedEventArgs(String.Empty));

            // assert
            Assert.IsTrue(eventRisen, "The event has to be risen");
        }
    }
}
