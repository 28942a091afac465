/*
 * Stand-in for the Code Contracts binary rewriter (ccrewrite), which cannot be had here. Compiled
 * into every project of the solution. Without the rewriter the framework's Contract.Requires<T>
 * ends the process even when its condition holds; this class checks the preconditions at run time
 * the way the rewriter's runtime does (see Gets.CrosscuttingConcerns' __ContractsRuntime.cs).
 * Postconditions are not checked, as in the framework without the rewriter.
 */
namespace System.Diagnostics.Contracts
{
    using System;

    /// <summary>
    /// The members of Code Contracts that the code calls.
    /// </summary>
    internal static class Contract
    {
        /// <summary>
        /// Throws <typeparamref name="TException"/> when <paramref name="condition"/> is false.
        /// </summary>
        public static void Requires<TException>(bool condition) where TException : Exception
        {
            Requires<TException>(condition, null);
        }

        /// <summary>
        /// Throws <typeparamref name="TException"/> with <paramref name="userMessage"/> when <paramref name="condition"/> is false.
        /// </summary>
        public static void Requires<TException>(bool condition, string userMessage) where TException : Exception
        {
            if (condition)
            {
                return;
            }

            string message = userMessage ?? "Precondition failed.";
            Exception ex = null;
            var ctor = typeof(TException).GetConstructor(new[] { typeof(string), typeof(string) });
            if (ctor != null)
            {
                ex = (Exception)(ctor.GetParameters()[0].Name == "paramName"
                    ? ctor.Invoke(new object[] { userMessage, message })
                    : ctor.Invoke(new object[] { message, userMessage }));
            }
            else
            {
                ctor = typeof(TException).GetConstructor(new[] { typeof(string) });
                if (ctor != null)
                {
                    ex = (Exception)ctor.Invoke(new object[] { message });
                }
            }

            throw ex ?? new ArgumentException(message, userMessage);
        }

        /// <summary>
        /// Precondition checked only with the full rewriter.
        /// </summary>
        [Conditional("CONTRACTS_FULL")]
        public static void Requires(bool condition)
        {
        }

        /// <summary>
        /// Precondition checked only with the full rewriter.
        /// </summary>
        [Conditional("CONTRACTS_FULL")]
        public static void Requires(bool condition, string userMessage)
        {
        }

        /// <summary>
        /// Postcondition, checked only with the full rewriter.
        /// </summary>
        [Conditional("CONTRACTS_FULL")]
        public static void Ensures(bool condition)
        {
        }

        /// <summary>
        /// The return value in a postcondition.
        /// </summary>
        public static T Result<T>()
        {
            return default(T);
        }
    }
}
