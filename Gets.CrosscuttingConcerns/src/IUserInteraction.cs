/*
 * Lets callers report errors, information and warnings, or ask a question whose button set and
 * reply are the UserOptions and UserAnswer enums.
 */
namespace Gets.CrosscuttingConcerns
{
    public interface IUserInteraction
    {
        void NotifyError(string caption, string text);

        void NotifyError(string text);

        void NotifyError(string caption, string text, System.Exception exception);

        void NotifyError(string text, System.Exception exception);

        void NotifyError(System.Exception exception);

        void NotifyInformation(string caption, string text);

        void NotifyInformation(string text);

        /// <summary>
        /// Nothing in the signature ties the returned UserAnswer to the buttons chosen in options.
        /// </summary>
        UserAnswer NotifyQuestion(string caption, string text, UserOptions options);

        UserAnswer NotifyQuestion(string text, UserOptions options);

        void NotifyWarning(string caption, string text);

        void NotifyWarning(string text);
    }
}
