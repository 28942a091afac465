#if CLR4
using System.Diagnostics.Contracts;

#else // CLR4
using System;
using System.Reflection;

namespace System.Diagnostics.Contracts {
    #region ContractsRuntime
    /// <summary>
    /// Code-Contracts implementations
    /// </summary>
    static class __ContractsRuntime
    {
        [System.ThreadStatic] internal static int insideContractEvaluation;

        #region Public methods imitate a Code-Contracts runtime
        /// <summary>
        /// Precondition helper
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.MayFail)]
        internal static void Requires<TException>(bool condition, string msg, string conditionTxt) where TException : System.Exception
        {
            if (!condition)
            {
                string res = System.Diagnostics.Contracts.Internal.ContractHelper.RaiseContractFailedEvent(ContractFailureKind.Precondition, msg, conditionTxt, null);

                Exception ex = null;
                // First, try if the ctor with paramName exit, and then use it.
                var ctor = typeof(TException).GetConstructor(new Type[] { typeof(string), typeof(string) });
                if (ctor != null)
                {
                    if (ctor.GetParameters()[0].Name == "paramName")
                        ex = ctor.Invoke(new object[] { msg, res }) as Exception;
                    else
                        ex = ctor.Invoke(new object[] { res, msg }) as Exception;
                }
                else
                {
                    ctor = typeof(TException).GetConstructor(new Type[] { typeof(string) });
                    if (ctor != null)
                    {
                        ex = ctor.Invoke(new object[] { res }) as Exception;
                    }
                }

                if (ex == null)
                    throw new ArgumentException(res, msg);
                else
                    throw ex;
            }
        }
        #endregion
    }
    #endregion
}
#endif
