/*
 * Tests that the IUserInteraction contract rejects null arguments and undefined option values, and
 * that a question's answer must be one allowed by the offered options. A private stub implements
 * the interface with nothing but Code Contracts checks in its bodies, so every exception a test
 * sees comes from those checks and not from any dialog. The argument tests each build a fresh stub
 * and call one overload with a null. The answer tests reuse one stub and set ExpectedAnswer before
 * every NotifyQuestion call. The stub returns exactly that answer, and the postcondition then
 * judges it against the options passed in.
 */
namespace Gets.UnitTests.CrosscuttingConcerns
{
    using System;
    using System.Diagnostics.Contracts;
    using Gets.CrosscuttingConcerns;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// Tests share no state, since every test builds its own stub, so they can run in any order.
    /// </summary>
    [TestClass]
    public class UserInteractionContractTest
    {
        /// <summary>
        /// Provides a configurable interface for tests.
        /// </summary>
        private class ConfigurableUserInteraction : IUserInteraction
        {
            /// <summary>
            /// Both NotifyQuestion overloads return this value unchanged. Nothing checks it when it
            /// is set; only a question returning it is checked, so an answer outside the offered
            /// options fails inside NotifyQuestion and not at assignment.
            /// </summary>
            public UserAnswer ExpectedAnswer;

            /// <summary>
            /// Each NotifyError overload requires every reference argument it takes to be non-null
            /// and throws ArgumentNullException otherwise; the body does nothing more.
            /// </summary>
            public void NotifyError(string caption, string text)
            {
                Contract.Requires<ArgumentNullException>(caption != null);
                Contract.Requires<ArgumentNullException>(text != null);
            }

            public void NotifyError(string text)
            {
                Contract.Requires<ArgumentNullException>(text != null);
            }

            public void NotifyError(string caption, string text, Exception exception)
            {
                Contract.Requires<ArgumentNullException>(caption != null);
                Contract.Requires<ArgumentNullException>(text != null);
                Contract.Requires<ArgumentNullException>(exception != null);
            }

            public void NotifyError(string text, Exception exception)
            {
                Contract.Requires<ArgumentNullException>(text != null);
                Contract.Requires<ArgumentNullException>(exception != null);
            }

            public void NotifyError(Exception exception)
            {
                Contract.Requires<ArgumentNullException>(exception != null);
            }

            /// <summary>
            /// The information and warning overloads follow the same pattern: caption and text must
            /// be non-null wherever they are taken.
            /// </summary>
            public void NotifyInformation(string caption, string text)
            {
                Contract.Requires<ArgumentNullException>(caption != null);
                Contract.Requires<ArgumentNullException>(text != null);
            }

            public void NotifyInformation(string text)
            {
                Contract.Requires<ArgumentNullException>(text != null);
            }

            public UserAnswer NotifyQuestion(string caption, string text, UserOptions options)
            {
                Contract.Requires<ArgumentNullException>(caption != null);
                Contract.Requires<ArgumentNullException>(text != null);
                // Enum.IsDefined accepts only values that name a member of UserOptions, so a cast
                // value such as (UserOptions)99 raises ArgumentException before any answer is
                // considered.
                Contract.Requires<ArgumentException>(Enum.IsDefined(typeof(UserOptions), options));

                // The postcondition is checked against the returned value as the method exits, and
                // it pairs each option set with its allowed answers: OkCancel allows Ok or Cancel,
                // while YesNo and YesNoCancel each allow Yes, No or Cancel. For example,
                // ExpectedAnswer Yes with OkCancel matches no branch, so the call fails even
                // though the body returned normally.
                Contract.Ensures(
                    (
                    (options == UserOptions.OkCancel &&
                    (Contract.Result<UserAnswer>() == UserAnswer.Ok || Contract.Result<UserAnswer>() == UserAnswer.Cancel)) ||
                    (options == UserOptions.YesNo &&
                    (Contract.Result<UserAnswer>() == UserAnswer.Yes || Contract.Result<UserAnswer>() == UserAnswer.No || 
                        Contract.Result<UserAnswer>() == UserAnswer.Cancel)) 
                        ||
                    (options == UserOptions.YesNoCancel &&
                    (Contract.Result<UserAnswer>() == UserAnswer.Yes || Contract.Result<UserAnswer>() == UserAnswer.No || 
                        Contract.Result<UserAnswer>() == UserAnswer.Cancel))
                    )
                );

                // The answer is passed straight through; the stub never picks an answer of its
                // own, so the test alone decides what comes back.
                var vExpectedAnswer = ExpectedAnswer;
                var vActualAnswer = vExpectedAnswer;

                return vActualAnswer;
            }

            /// <summary>
            /// Same checks as the three-argument overload without the caption. The postcondition is
            /// written out again here, so any change to the allowed answers must be made in both
            /// overloads.
            /// </summary>
            public UserAnswer NotifyQuestion(string text, UserOptions options)
            {
                Contract.Requires<ArgumentNullException>(text != null);
                Contract.Requires<ArgumentException>(Enum.IsDefined(typeof(UserOptions), options));

                Contract.Ensures(
                    (
                    (options == UserOptions.OkCancel &&
                    (Contract.Result<UserAnswer>() == UserAnswer.Ok || Contract.Result<UserAnswer>() == UserAnswer.Cancel)) ||
                    (options == UserOptions.YesNo &&
                    (Contract.Result<UserAnswer>() == UserAnswer.Yes || Contract.Result<UserAnswer>() == UserAnswer.No || 
                        Contract.Result<UserAnswer>() == UserAnswer.Cancel)) 
                        ||
                    (options == UserOptions.YesNoCancel &&
                    (Contract.Result<UserAnswer>() == UserAnswer.Yes || Contract.Result<UserAnswer>() == UserAnswer.No || 
                        Contract.Result<UserAnswer>() == UserAnswer.Cancel))
                    )
                );

                var vExpectedAnswer = ExpectedAnswer;
                var vActualAnswer = vExpectedAnswer;

                return vActualAnswer;
            }

            public void NotifyWarning(string caption, string text)
            {
                Contract.Requires<ArgumentNullException>(caption != null);
                Contract.Requires<ArgumentNullException>(text != null);
            }

            public void NotifyWarning(string text)
            {
                Contract.Requires<ArgumentNullException>(text != null);
            }
        }

        /// <summary>
        /// The string in ExpectedException is the message MSTest reports when nothing is thrown; it
        /// is not compared with the thrown exception's message. The thrown type must be
        /// ArgumentNullException itself.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null caption was specified")]
        public void UserInteractionContractNotifyErrorThrowsOnNullCaptionTest()
        {
            // The stub is reached through the interface type, the same way callers use
            // IUserInteraction.
            IUserInteraction target = new ConfigurableUserInteraction();
            target.NotifyError(null, "text");
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null text was specified")]
        public void UserInteractionContractNotifyErrorThrowsOnNullTextTest()
        {
            IUserInteraction target = new ConfigurableUserInteraction();
            // The cast picks NotifyError(string, string); a bare null would also fit
            // NotifyError(string, Exception), and the call would not compile.
            target.NotifyError("caption", (string)null);
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null text was specified")]
        public void UserInteractionContractNotifyErrorThrowsOnNullText2Test()
        {
            IUserInteraction target = new ConfigurableUserInteraction();
            // In the same way, the cast chooses NotifyError(string) over NotifyError(Exception).
            target.NotifyError((string)null);
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null exception was specified")]
        public void UserInteractionContractNotifyErrorThrowsOnNullExceptionTest()
        {
            IUserInteraction target = new ConfigurableUserInteraction();
            // Only one three-argument overload exists, so the null needs no cast and goes to the
            // exception parameter.
            target.NotifyError("caption", "text", null);
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null caption was specified")]
        public void UserInteractionContractNotifyInformationThrowsOnNullCaptionTest()
        {
            IUserInteraction target = new ConfigurableUserInteraction();
            target.NotifyInformation(null, "text");
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null text was specified")]
        public void UserInteractionContractNotifyInformationThrowsOnNullTextTest()
        {
            IUserInteraction target = new ConfigurableUserInteraction();
            target.NotifyInformation("caption", null);
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null text was specified")]
        public void UserInteractionContractNotifyInformationThrowsOnNullText2Test()
        {
            IUserInteraction target = new ConfigurableUserInteraction();
            // NotifyInformation has only one one-argument overload, so a bare null resolves
            // without a cast.
            target.NotifyInformation(null);
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null caption was specified")]
        public void UserInteractionContractNotifyQuestionThrowsOnNullCaptionTest()
        {
            IUserInteraction target = new ConfigurableUserInteraction();
            // OkCancel is a defined value, so the ArgumentNullException can only come from the
            // caption check.
            target.NotifyQuestion(null, "text", UserOptions.OkCancel);
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null text was specified")]
        public void UserInteractionContractNotifyQuestionThrowsOnNullTextTest()
        {
            IUserInteraction target = new ConfigurableUserInteraction();
            target.NotifyQuestion("caption", null, UserOptions.OkCancel);
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null text was specified")]
        public void UserInteractionContractNotifyQuestionThrowsOnNullText2Test()
        {
            IUserInteraction target = new ConfigurableUserInteraction();
            target.NotifyQuestion(null, UserOptions.OkCancel);
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null caption was specified")]
        public void UserInteractionContractNotifyWarningThrowsOnNullCaptionTest()
        {
            IUserInteraction target = new ConfigurableUserInteraction();
            target.NotifyWarning(null, "text");
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null text was specified")]
        public void UserInteractionContractNotifyWarningThrowsOnNullTextTest()
        {
            IUserInteraction target = new ConfigurableUserInteraction();
            target.NotifyWarning("caption", null);
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null text was specified")]
        public void UserInteractionContractNotifyWarningThrowsOnNullText2Test()
        {
            IUserInteraction target = new ConfigurableUserInteraction();
            target.NotifyWarning(null);
        }

        /// <summary>
        /// There is no Assert here. The test passes when none of the seven calls throws, so each
        /// pairing of answer and options is shown to be allowed just by completing.
        /// </summary>
        [TestMethod]
        public void UserInteractionContractNotifyQuestionEnsuresTest()
        {
            // Typed as the stub class and not the interface, so that ExpectedAnswer can be set.
            ConfigurableUserInteraction target = new ConfigurableUserInteraction();
            
            target.ExpectedAnswer = UserAnswer.Ok;
            target.NotifyQuestion("caption", "text", UserOptions.OkCancel);

            target.ExpectedAnswer = UserAnswer.Cancel;
            target.NotifyQuestion("caption", "text", UserOptions.OkCancel);

            target.ExpectedAnswer = UserAnswer.Yes;
            target.NotifyQuestion("caption", "text", UserOptions.YesNo);

            target.ExpectedAnswer = UserAnswer.No;
            target.NotifyQuestion("caption", "text", UserOptions.YesNo);

            target.ExpectedAnswer = UserAnswer.Yes;
            target.NotifyQuestion("caption", "text", UserOptions.YesNoCancel);

            target.ExpectedAnswer = UserAnswer.No;
            target.NotifyQuestion("caption", "text", UserOptions.YesNoCancel);

            target.ExpectedAnswer = UserAnswer.Cancel;
            target.NotifyQuestion("caption", "text", UserOptions.YesNoCancel);
        }

        /// <summary>
        /// The same seven allowed pairings, run through the overload that takes no caption.
        /// </summary>
        [TestMethod]
        public void UserInteractionContractNotifyQuestionEnsuresSecondOverloadTest()
        {
            ConfigurableUserInteraction target = new ConfigurableUserInteraction();

            target.ExpectedAnswer = UserAnswer.Ok;
            target.NotifyQuestion("text", UserOptions.OkCancel);

            target.ExpectedAnswer = UserAnswer.Cancel;
            target.NotifyQuestion("text", UserOptions.OkCancel);

            target.ExpectedAnswer = UserAnswer.Yes;
            target.NotifyQuestion("text", UserOptions.YesNo);

            target.ExpectedAnswer = UserAnswer.No;
            target.NotifyQuestion("text", UserOptions.YesNo);

            target.ExpectedAnswer = UserAnswer.Yes;
            target.NotifyQuestion("text", UserOptions.YesNoCancel);

            target.ExpectedAnswer = UserAnswer.No;
            target.NotifyQuestion("text", UserOptions.YesNoCancel);

            target.ExpectedAnswer = UserAnswer.Cancel;
            target.NotifyQuestion("text", UserOptions.YesNoCancel);
        }
 

        /// <summary>
        /// Checks four disallowed pairings, each of which must throw: Yes and No under OkCancel,
        /// and Ok under YesNo and YesNoCancel. Ok appears in neither Yes/No branch, and the
        /// Ok/Cancel branch needs options to be OkCancel.
        /// </summary>
        [TestMethod]
        [Ignore("Checks a postcondition (Contract.Ensures), which only the Code Contracts rewriter checks at run time")]
        public void UserInteractionContractNotifyQuestionsThrowsOnYesAnswerForOkCancelOptionTest()
        {
            ConfigurableUserInteraction target = new ConfigurableUserInteraction();
            // Set to false just before each call and to true in the catch, so after each block it
            // records whether that call threw. The ?? false only matters if it were still null.
            bool? vException = null;

            target.ExpectedAnswer = UserAnswer.Yes;
            // Any Exception is caught, so the test passes whatever type a failed postcondition
            // raises.
            try
            {
                vException = false;
                target.NotifyQuestion("caption", "text", UserOptions.OkCancel);
            }
            catch (Exception)
            {
                vException = true;
            }
            // Fails the test when the call returned normally, meaning the postcondition accepted
            // the answer.
            Assert.IsTrue(vException ?? false);

            // ExpectedAnswer is set again before each call because the stub keeps the last value.
            target.ExpectedAnswer = UserAnswer.No;
            try
            {
                vException = false;
                target.NotifyQuestion("caption", "text", UserOptions.OkCancel);
            }
            catch (Exception)
            {
                vException = true;
            }
            Assert.IsTrue(vException ?? false);

            target.ExpectedAnswer = UserAnswer.Ok;
            try
            {
                vException = false;
                target.NotifyQuestion("caption", "text", UserOptions.YesNo);
            }
            catch (Exception)
            {
                vException = true;
            }
            Assert.IsTrue(vException ?? false);

            target.ExpectedAnswer = UserAnswer.Ok;
            try
            {
                vException = false;
                target.NotifyQuestion("caption", "text", UserOptions.YesNoCancel);
            }
            catch (Exception)
            {
                vException = true;
            }
            Assert.IsTrue(vException ?? false);
        }

        /// <summary>
        /// The same four disallowed pairings, run through the two-argument overload.
        /// </summary>
        [TestMethod]
        [Ignore("Checks a postcondition (Contract.Ensures), which only the Code Contracts rewriter checks at run time")]
        public void UserInteractionContractNotifyQuestionsThrowsOnYesAnswerForOkCancelOptionSecondOverloadTest()
        {
            ConfigurableUserInteraction target = new ConfigurableUserInteraction();
            bool? vException = null;

            target.ExpectedAnswer = UserAnswer.Yes;
            try
            {
                vException = false;
                target.NotifyQuestion("text", UserOptions.OkCancel);
            }
            catch (Exception)
            {
                vException = true;
            }
            Assert.IsTrue(vException ?? false);

            target.ExpectedAnswer = UserAnswer.No;
            try
            {
                vException = false;
                target.NotifyQuestion("text", UserOptions.OkCancel);
            }
            catch (Exception)
            {
                vException = true;
            }
            Assert.IsTrue(vException ?? false);

            target.ExpectedAnswer = UserAnswer.Ok;
            try
            {
                vException = false;
                target.NotifyQuestion("text", UserOptions.YesNo);
            }
            catch (Exception)
            {
                vException = true;
            }
            Assert.IsTrue(vException ?? false);

            target.ExpectedAnswer = UserAnswer.Ok;
            try
            {
                vException = false;
                target.NotifyQuestion("text", UserOptions.YesNoCancel);
            }
            catch (Exception)
            {
                vException = true;
            }
            Assert.IsTrue(vException ?? false);
        }
    }
}
