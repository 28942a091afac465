/*
 * Routes view-model notifications to one shared synchronization context so that handlers run on
 * the thread that owns it. One static context is set through AssignSynchronizationContext and read
 * by every extension method. Until it is set, or when the caller already runs under that same
 * context instance, handlers are invoked directly on the calling thread. Otherwise property-change
 * notifications are always posted, while plain and typed events are sent or posted depending on
 * the isAsync flag. Callers can raise a null event field through these extensions, since each
 * method returns quietly when no handler is attached.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using Contract = System.Diagnostics.Contracts.Contract;

namespace Gets.Api.UIDevelopment.ViewModels
{
    public static class ViewModelEventHandlerExtension
    {
        #region Fields

        /// <summary>
        /// Shared by every caller in the process, and the last value assigned wins. While it is
        /// null, no marshalling happens and every handler runs inline on the raising thread.
        /// </summary>
        private static SynchronizationContext context;

        #endregion
        #region Methods

        /// <summary>
        /// Assigns the synchronization context.
        /// </summary>
        /// <param name="syncContext">The synchronization context.</param>
        public static void AssignSynchronizationContext(SynchronizationContext syncContext)
        {
            context = syncContext;
        }

        /// <summary>
        /// Raises PropertyChanged for the property read in a lambda such as () =&gt; CurrentEditor.
        /// That lambda compiles to a member access on a constant holding this, so the constant's
        /// value becomes the sender and the property's name becomes the event argument. The
        /// contracts below reject static properties, fields and any lambda body that is not a
        /// direct property read.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed",
        Justification = "Async call will be used very rare")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1",
            Justification = "A Code Contract is used")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "A Code Contract is used")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "It is required by compiler for the Expression Tree support")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "It is required by compiler for the Expression Tree support")]
        public static void OnViewModelPropertyChanged<TResult>(this PropertyChangedEventHandler propertyChanged, Expression<Func<TResult>> propertyGetterLambda)
        {
            Contract.Requires<ArgumentNullException>(propertyGetterLambda != null);
            Contract.Requires<ArgumentException>(propertyGetterLambda.Body.NodeType == ExpressionType.MemberAccess, Localization.strExpressionNotLambdaWithMemberAccess);
            Contract.Requires<ArgumentException>((propertyGetterLambda.Body as MemberExpression).Member is PropertyInfo, Localization.strExpressionNotLambdaWithPropertyAccess);
            Contract.Requires<ArgumentException>((propertyGetterLambda.Body as MemberExpression).Expression != null, Localization.strExpressionNotLambdaWithInstancePropertyAccess);
            Contract.Requires<ArgumentException>((propertyGetterLambda.Body as MemberExpression).Expression.NodeType == ExpressionType.Constant, Localization.strExpressionNotLambdaWithInstancePropertyAccess);

            // With no subscriber the lambda is never taken apart and nothing is raised.
            if (propertyChanged != null) // Do not use operator ?. without required
            {
                var memberExpression = propertyGetterLambda.Body as MemberExpression;
                var sender = (memberExpression.Expression as ConstantExpression).Value;
                var propertyName = (memberExpression.Member as PropertyInfo).Name;
                
                // Off the context's thread the notification is always posted, never sent. This
                // method therefore returns before the handler runs, and the handler may read a
                // value that has changed again in the meantime.
                if (context != null && context != SynchronizationContext.Current)
                {
                    context.Post(state => propertyChanged(sender, new PropertyChangedEventArgs(propertyName)), null);
                }
                else
                {
                    propertyChanged(sender, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Raises a plain EventHandler with EventArgs.Empty. Off the context's thread, isAsync
        /// chooses between Post, which returns at once, and Send, which blocks the caller until the
        /// handler has run on the context's thread.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed",
            Justification = "Async call will be used very rare.")]
        /// <summary>
        /// Dispatch handler
        /// </summary>
        /// <param name="eventHandler">Event handler to dispatch</param>
        /// <param name="sender">Object that rise event</param>
        /// <param name="isAsync">Is Async call required</param>
        public static void DispatchEvent(this EventHandler eventHandler, object sender, bool isAsync = false)
        {
            Contract.Requires<ArgumentNullException>(sender != null);

            if (eventHandler != null)
            {
                if (context != null && context != SynchronizationContext.Current)
                {
                    if (isAsync)
                    {
                        context.Post(state => eventHandler(sender, EventArgs.Empty), null);
                    }
                    else
                    {
                        context.Send(state => eventHandler(sender, EventArgs.Empty), null);
                    }
                }
                else
                {
                    eventHandler(sender, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Uses the same dispatch rules as the non-generic overload but forwards the caller's
        /// argument e unchanged. The lambdas capture sender and e, so a posted handler receives
        /// that same argument object after this method has returned.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed",
            Justification = "Async call will be used very rare.")]
        /// <summary>
        /// Dispatches the custom event of handler.
        /// </summary>
        /// <typeparam name="TEventArgs">Type of event arguments is required to handler</typeparam>
        /// <param name="eventHandler">Event handler to dispatch.</param>
        /// <param name="sender">Object that rises event handler</param>
        /// <param name="e">Event argument.</param>
        /// <param name="isAsync">Is asyn preferred flag.</param>
        public static void DispatchEvent<TEventArgs>(this EventHandler<TEventArgs> eventHandler, object sender,
            TEventArgs e, bool isAsync = false) where TEventArgs : EventArgs
        {
            // Only sender is checked here; e is passed through as given.
            Contract.Requires<ArgumentNullException>(sender != null);

            if (eventHandler != null)
            {
                if (context != null && context != SynchronizationContext.Current)
                {
                    if (isAsync)
                    {
                        context.Post(state => eventHandler(sender, e), null);
                    }
                    else
                    {
                        context.Send(state => eventHandler(sender, e), null);
                    }
                }
                else
                {
                    eventHandler(sender, e);
                }
            }
        }

        #endregion
    }
}
