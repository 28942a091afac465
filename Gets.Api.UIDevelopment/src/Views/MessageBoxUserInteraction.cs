/*
 * Shows error, warning, information and question message boxes over the application's main window,
 * and returns the user's answer to questions. Every public method checks its arguments with code
 * contracts, then hands a lambda that builds and shows the box to dispatch. dispatch runs the
 * lambda on the synchronization context stored in the static field, or on the calling thread when
 * no context is stored or the caller is already on it. Overloads without a caption use the caption
 * given to the constructor. The exception overloads all end in the three-argument NotifyError,
 * which uses the SQL Server ExceptionMessageBox instead of the Xceed one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Threading;
using System.Windows;
using Microsoft.SqlServer.MessageBox;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;
using Gets.CrosscuttingConcerns;
using Gets.CrosscuttingConcerns.Extensions;

namespace Gets.Api.UIDevelopment.Views
{
    /// <summary>
    /// Implementation of <see cref="IUserInteraction"/> in MessageBox form.
    /// </summary>
    public class MessageBoxUserInteraction : IUserInteraction
    {
        /// <summary>
        /// Caption used by every overload that takes no caption argument; the constructor stores it
        /// exactly as given.
        /// </summary>
        private readonly String defaultCaption;
        /// <summary>
        /// Static, so all instances share one context; until AssignSynchronizationContext is called
        /// it is null and dispatch runs callbacks on whatever thread calls in.
        /// </summary>
        private static SynchronizationContext context;

        public MessageBoxUserInteraction(String defaultCaption)
        {
            this.defaultCaption = defaultCaption;
        }
        
        /// <summary>
        /// Passing the interface thread's context lets later calls from other threads be marshalled
        /// to it; passing null brings back direct execution on the caller's thread.
        /// </summary>
        public static void AssignSynchronizationContext(SynchronizationContext syncContext)
        {
            context = syncContext;
        }

        public void NotifyError(String caption, String text)
        {
            Contract.Requires<ArgumentNullException>(caption != null, "caption != null");
            Contract.Requires<ArgumentNullException>(text != null, "text != null");

            dispatch(() => { 
                // The Hand image gives the error symbol, and the main window is passed as the
                // box's owner.
                Xceed.Wpf.Toolkit.MessageBox.Show(Application.Current.MainWindow, text, caption, MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            });
        }

        public void NotifyError(String text)
        {
            Contract.Requires<ArgumentNullException>(text != null, "text != null");
            dispatch(() => { 
                Xceed.Wpf.Toolkit.MessageBox.Show(Application.Current.MainWindow, text, defaultCaption,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            });
        }

        public void NotifyError(String caption, String text, Exception exception)
        {
            Contract.Requires<ArgumentNullException>(caption != null, "caption != null");
            Contract.Requires<ArgumentNullException>(text != null, "text != null");
            Contract.Requires<ArgumentNullException>(exception != null, "exception != null");
            dispatch(() => {
                // The caller's text and the original exception are both handed to a GetsException,
                // which is what the exception box displays.
                var messageBox = new ExceptionMessageBox(new GetsException(text, exception))
                {
                    Caption = caption,
                    Symbol = ExceptionMessageBoxSymbol.Error,
                };
                // ExceptionMessageBox takes a Windows Forms IWin32Window as owner, so the
                // process's main window handle is wrapped in WindowWrapper.
                messageBox.Show(new WindowWrapper(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle));
            });
        }

        public void NotifyError(String text, Exception exception)
        {
            Contract.Requires<ArgumentNullException>(text != null, "text != null");
            Contract.Requires<ArgumentNullException>(exception != null, "exception != null");
            NotifyError(defaultCaption, text, exception);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The parameter is validated by code contract.")]
        public void NotifyError(Exception exception)
        {
            Contract.Requires<ArgumentNullException>(exception != null, "exception != null");
            // The exception's own Message becomes the text shown.
            NotifyError(defaultCaption, exception.Message, exception);
        }

        public void NotifyInformation(String caption, String text)
        {
            Contract.Requires<ArgumentNullException>(caption != null, "caption != null");
            Contract.Requires<ArgumentNullException>(text != null, "text != null");
            dispatch(() => { 
                Xceed.Wpf.Toolkit.MessageBox.Show(Application.Current.MainWindow, text, caption, MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            });
        }

        public void NotifyInformation(String text)
        {
            Contract.Requires<ArgumentNullException>(text != null, "text != null");
            dispatch(() => { 
                Xceed.Wpf.Toolkit.MessageBox.Show(Application.Current.MainWindow, text, defaultCaption, MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            });
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Team reviewed")]
        public UserAnswer NotifyQuestion(String caption, String text, UserOptions options)
        {
            Contract.Requires<ArgumentNullException>(caption != null, "caption != null");
            Contract.Requires<ArgumentNullException>(text != null, "text != null");
            // Only the three defined UserOptions values are accepted, which keeps
            // userOptionsToMessageBoxButton away from its throwing default branch.
            Contract.Requires<ArgumentException>(Enum.IsDefined(typeof(UserOptions),options));
            // The postcondition ties the answer to the button set: OkCancel gives Ok or Cancel,
            // while YesNo and YesNoCancel give Yes, No or Cancel.
            Contract.Ensures((options == UserOptions.OkCancel && 
                (Contract.Result<UserAnswer>() == UserAnswer.Ok || Contract.Result<UserAnswer>() == UserAnswer.Cancel)) || (options == UserOptions.YesNo && 
                (Contract.Result<UserAnswer>() == UserAnswer.Yes || Contract.Result<UserAnswer>() == UserAnswer.No || Contract.Result<UserAnswer>() == UserAnswer.Cancel)) ||
                (options == UserOptions.YesNoCancel && 
                (Contract.Result<UserAnswer>() == UserAnswer.Yes || Contract.Result<UserAnswer>() == UserAnswer.No || Contract.Result<UserAnswer>() == UserAnswer.Cancel)));
            // Starts at the enum's default value and is overwritten inside the lambda; dispatch
            // runs the lambda either inline or through the blocking Send, so the assignment has
            // happened before result is read below.
            UserAnswer result = new UserAnswer();
            dispatch(() => {
                result = messageBoxResultToUserAnswer(
                    Xceed.Wpf.Toolkit.MessageBox.Show(Application.Current.MainWindow, text, caption, userOptionsToMessageBoxButton(options),
                        MessageBoxImage.Question));
            });
            return result;
        }
        
        public UserAnswer NotifyQuestion(String text, UserOptions options)
        {
            Contract.Requires<ArgumentNullException>(text != null, "text != null");
            Contract.Requires<ArgumentException>(Enum.IsDefined(typeof(UserOptions), options));
            Contract.Ensures((options == UserOptions.OkCancel && 
                (Contract.Result<UserAnswer>() == UserAnswer.Ok || Contract.Result<UserAnswer>() == UserAnswer.Cancel)) || (options == UserOptions.YesNo && 
                (Contract.Result<UserAnswer>() == UserAnswer.Yes || Contract.Result<UserAnswer>() == UserAnswer.No || Contract.Result<UserAnswer>() == UserAnswer.Cancel)) ||
                (options == UserOptions.YesNoCancel && 
                (Contract.Result<UserAnswer>() == UserAnswer.Yes || Contract.Result<UserAnswer>() == UserAnswer.No || Contract.Result<UserAnswer>() == UserAnswer.Cancel)));
            UserAnswer answer = NotifyQuestion(defaultCaption, text, options);
            return answer;
        }

        public void NotifyWarning(String caption, String text)
        {
            Contract.Requires<ArgumentNullException>(caption != null, "caption != null");
            Contract.Requires<ArgumentNullException>(text != null, "text != null");
            dispatch(() => { 
                Xceed.Wpf.Toolkit.MessageBox.Show(Application.Current.MainWindow, text, caption, MessageBoxButton.OK,
                MessageBoxImage.Exclamation);
            });
        }
        
        public void NotifyWarning(String text)
        {
            Contract.Requires<ArgumentNullException>(text != null, "text != null");
            dispatch(() => { 
                Xceed.Wpf.Toolkit.MessageBox.Show(Application.Current.MainWindow, text, defaultCaption, MessageBoxButton.OK,
                MessageBoxImage.Exclamation);
            });
        }

        /// <summary>
        /// Maps the clicked button back to UserAnswer; any result other than Cancel, No, OK and
        /// Yes, such as None, throws ArgumentOutOfRangeException.
        /// </summary>
        private static UserAnswer messageBoxResultToUserAnswer(MessageBoxResult result)
        {
            switch (result)
            {
            case MessageBoxResult.Cancel:
                return UserAnswer.Cancel;

            case MessageBoxResult.No:
                return UserAnswer.No;

            case MessageBoxResult.OK:
                return UserAnswer.Ok;

            case MessageBoxResult.Yes:
                return UserAnswer.Yes;

            default:
                throw new ArgumentOutOfRangeException("result");
            }
        }

        /// <summary>
        /// Carries a raw window handle so it can serve as the owner that ExceptionMessageBox.Show
        /// expects.
        /// </summary>
        private class WindowWrapper : System.Windows.Forms.IWin32Window
        {
            public WindowWrapper(IntPtr handle)
            {
                this.Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }

        /// <summary>
        /// Translates UserOptions to the matching WPF button set, for example YesNoCancel to
        /// MessageBoxButton.YesNoCancel; unknown values throw.
        /// </summary>
        private static MessageBoxButton userOptionsToMessageBoxButton(UserOptions options)
        {
            switch (options)
            {
            case UserOptions.OkCancel:
                return MessageBoxButton.OKCancel;

            case UserOptions.YesNo:
                return MessageBoxButton.YesNo;

            case UserOptions.YesNoCancel:
                return MessageBoxButton.YesNoCancel;

            default:
                throw new ArgumentOutOfRangeException("options");
            }
        }

        private static void dispatch(Action callback)
        {
            // Runs inline when no context is assigned or when the caller is already on that
            // context.
            if (context == null || context == SynchronizationContext.Current)
            {
                execute(callback);
            }
            else
            {
                // Send is synchronous, so the calling thread waits until the box has been shown
                // and closed; NotifyQuestion depends on this to read the answer.
                context.Send(param => execute(callback), null);
            }
        }

        private static void execute(Action callback)
        {
            // Every notification calls FlashWindow on the main window first, on the same thread
            // that then shows the box.
            Application.Current.MainWindow.FlashWindow();
            callback();
        }
        
    }
}
