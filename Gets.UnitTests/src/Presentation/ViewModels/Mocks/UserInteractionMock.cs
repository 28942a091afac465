/*
 * Records which kind of user notification was raised instead of showing anything. Each
 * NotifyError, NotifyInformation, NotifyQuestion and NotifyWarning overload checks its arguments
 * through Code Contracts and then sets the matching Called flag. A flag stays true until a test
 * resets it through its public setter. Because several overloads share one flag, a test learns
 * that some error was raised but not through which overload or with what text. Questions are
 * always answered Yes, or Ok when only Ok and Cancel are offered.
 */
using System;
using System.Diagnostics.Contracts;
using Gets.CrosscuttingConcerns;

namespace Gets.UnitTests.Presentation.ViewModels.Mocks
{
    public class UserInteractionMock : IUserInteraction
    {
        #region Implementation of IUserInteraction

        public void NotifyError(string caption, string text)
        {
            // A failing precondition ends the call before the flag is set, so a rejected call is
            // never recorded.
            Contract.Requires<ArgumentNullException>(caption != null, "caption");
            Contract.Requires<ArgumentNullException>(text != null, "text");

            NotifyErrorCalled = true;
        }

        public void NotifyError(string text)
        {
            Contract.Requires<ArgumentNullException>(text != null, "text");

            NotifyErrorCalled = true;
        }

        public void NotifyError(string caption, string text, Exception exception)
        {
            Contract.Requires<ArgumentNullException>(caption != null, "caption");
            Contract.Requires<ArgumentNullException>(text != null, "text");
            Contract.Requires<ArgumentNullException>(exception != null, "exception");

            NotifyErrorCalled = true;
        }

        public void NotifyError(string text, Exception exception)
        {
            Contract.Requires<ArgumentNullException>(text != null, "text");
            Contract.Requires<ArgumentNullException>(exception != null, "exception");

            NotifyErrorCalled = true;
        }

        public void NotifyError(Exception exception)
        {
            Contract.Requires<ArgumentNullException>(exception != null, "exception");

            NotifyErrorCalled = true;
        }

        /// <summary>
        /// Set by all five NotifyError overloads and never cleared by this class, so a test that
        /// reuses one mock must reset it to false itself.
        /// </summary>
        public bool NotifyErrorCalled { get; set; }

        public void NotifyInformation(string caption, string text)
        {
            Contract.Requires<ArgumentNullException>(caption != null, "caption");
            Contract.Requires<ArgumentNullException>(text != null, "text");

            NotifyInformationCalled = true;
        }

        public void NotifyInformation(string text)
        {
            Contract.Requires<ArgumentNullException>(text != null, "text");

            NotifyInformationCalled = true;
        }

        public bool NotifyInformationCalled { get; set; }

        public UserAnswer NotifyQuestion(string caption, string text, UserOptions options)
        {
            Contract.Requires<ArgumentNullException>(caption != null, "caption");
            Contract.Requires<ArgumentNullException>(text != null, "text");
            // Enum.IsDefined rejects an integer cast to UserOptions that names no member, and that
            // call fails with ArgumentException.
            Contract.Requires<ArgumentException>(Enum.IsDefined(typeof(UserOptions), options));
            // The postcondition ties the answer to the options offered: OkCancel allows Ok or
            // Cancel, while YesNo and YesNoCancel allow Yes, No or Cancel.
            Contract.Ensures(
                (options == UserOptions.OkCancel &&
                    (Contract.Result<UserAnswer>() == UserAnswer.Ok || Contract.Result<UserAnswer>() == UserAnswer.Cancel)) ||
                (options == UserOptions.YesNo &&
                    (Contract.Result<UserAnswer>() == UserAnswer.Yes || Contract.Result<UserAnswer>() == UserAnswer.No || Contract.Result<UserAnswer>() == UserAnswer.Cancel)) ||
                (options == UserOptions.YesNoCancel &&
                    (Contract.Result<UserAnswer>() == UserAnswer.Yes || Contract.Result<UserAnswer>() == UserAnswer.No || Contract.Result<UserAnswer>() == UserAnswer.Cancel)));

            NotifyQuestionCalled = true;

            // The fixed Yes (or Ok for OkCancel) lets a test drive the code under test down the
            // path it takes when the user agrees.
            UserAnswer ret = options == UserOptions.OkCancel ? UserAnswer.Ok : UserAnswer.Yes;

            return ret;
        }

        public UserAnswer NotifyQuestion(string text, UserOptions options)
        {
            Contract.Requires<ArgumentNullException>(text != null, "text");
            Contract.Requires<ArgumentException>(Enum.IsDefined(typeof(UserOptions), options));
            Contract.Ensures(
                (options == UserOptions.OkCancel &&
                    (Contract.Result<UserAnswer>() == UserAnswer.Ok || Contract.Result<UserAnswer>() == UserAnswer.Cancel)) ||
                (options == UserOptions.YesNo &&
                    (Contract.Result<UserAnswer>() == UserAnswer.Yes || Contract.Result<UserAnswer>() == UserAnswer.No || Contract.Result<UserAnswer>() == UserAnswer.Cancel)) ||
                (options == UserOptions.YesNoCancel &&
                    (Contract.Result<UserAnswer>() == UserAnswer.Yes || Contract.Result<UserAnswer>() == UserAnswer.No || Contract.Result<UserAnswer>() == UserAnswer.Cancel)));

            NotifyQuestionCalled = true;

            UserAnswer ret = options == UserOptions.OkCancel ? UserAnswer.Ok : UserAnswer.Yes;

            return ret;
        }

        /// <summary>
        /// Shared by both NotifyQuestion overloads, which also return the same answer whichever one
        /// is called.
        /// </summary>
        public bool NotifyQuestionCalled { get; set; }

        public void NotifyWarning(string caption, string text)
        {
            Contract.Requires<ArgumentNullException>(caption != null, "caption");
            Contract.Requires<ArgumentNullException>(text != null, "text");

            NotifyWarningCalled = true;
        }

        public void NotifyWarning(string text)
        {
            Contract.Requires<ArgumentNullException>(text != null, "text");

            NotifyWarningCalled = true;
        }

        /// <summary>
        /// Shared by both NotifyWarning overloads and, like the other flags, only ever set to true
        /// here.
        /// </summary>
        public bool NotifyWarningCalled { get; set; }
        
        #endregion
    }
}
