/*
 * Raises PropertyChanged and plain or generic EventHandler events through extension methods.
 * OnPropertyChanged takes a lambda such as () => this.Title and reads both the sender (the
 * captured instance) and the property name from its expression tree, so the property name is never
 * written as a string. The OnEvent overloads invoke the handler either on the caller's thread or,
 * when isAsync is set, on a thread-pool thread through Task.Run, returning without
 * waiting. Every method validates its arguments before checking for subscribers, so bad arguments
 * throw even when no handler is attached.
 */
#region contracts usings
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
#endregion

#region code analysis usings
using System.Diagnostics.CodeAnalysis;
#endregion

#pragma warning disable 1587
#pragma warning disable 1591

namespace Gets.CrosscuttingConcerns.Extensions
{
#pragma warning restore 1591

  /// <summary>
  /// This is a common class which contains additional extension functional for event handler objects.
  /// </summary>
  public static class EventHandlerExtension
  {
    /// <summary>
    /// Raises the event with the specified name.
    /// </summary>
    /// <typeparam name="TResult">The type of property.</typeparam>
    /// <param name="propertyChanged">An event handler to be called when property is changed.</param>
    /// <param name="propertyGetterLambda">An expression to be called when property getter is called.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="propertyGetterLambda"/> is null.</exception>
    /// <exception cref="ArgumentException">The <paramref name="propertyGetterLambda"/> don't return <see cref="Expression"/> with <see cref="MemberAccess"/> node type.</exception>
    /// <exception cref="ArgumentException">The <paramref name="propertyGetterLambda"/> don't return <see cref="Expression"/> with accessed <see cref="PropertyInfo"/> member.</exception>
    /// <exception cref="ArgumentException">The <paramref name="propertyGetterLambda"/> don't return <see cref="Expression"/> with not <c>null</c> expression.</exception>
    /// <exception cref="ArgumentException">The <paramref name="propertyGetterLambda"/> don't return <see cref="Expression"/> with <see cref="Constant"/> node type.</exception>
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "It is required by compiler for the Expression Tree support")]
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "It is required by compiler for the Expression Tree support")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "A Code Contract is used")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "A Code Contract is used")]
    public static void OnPropertyChanged<TResult>(this PropertyChangedEventHandler propertyChanged, Expression<Func<TResult>> propertyGetterLambda)
    {
      Contract.Requires<ArgumentNullException>(propertyGetterLambda != null);
      // Each later check casts Body to MemberExpression. The checks are evaluated in order and
      // stop at the first failure, so a body that is not a member access is rejected here before
      // those casts could yield null.
      Contract.Requires<ArgumentException>(propertyGetterLambda.Body.NodeType == ExpressionType.MemberAccess, Localization.strExpressionNotLambdaWithMemberAccess);
      Contract.Requires<ArgumentException>((propertyGetterLambda.Body as MemberExpression).Member is PropertyInfo, Localization.strExpressionNotLambdaWithPropertyAccess);
      // A static property such as () => DateTime.Now has no instance expression and fails here.
      Contract.Requires<ArgumentException>((propertyGetterLambda.Body as MemberExpression).Expression != null, Localization.strExpressionNotLambdaWithInstancePropertyAccess);
      // The instance must be a constant node, as this is in () => this.Title. A lambda such as ()
      // => other.Title on a captured local fails, because its target is a field access on the
      // closure rather than a constant.
      Contract.Requires<ArgumentException>((propertyGetterLambda.Body as MemberExpression).Expression.NodeType == ExpressionType.Constant, Localization.strExpressionNotLambdaWithInstancePropertyAccess);

      if (propertyChanged != null)
      {
        MemberExpression memberExpression = propertyGetterLambda.Body as MemberExpression;
        // For () => this.Title the constant's value is the object the lambda was written in, and
        // that object becomes the sender.
        object sender = (memberExpression.Expression as ConstantExpression).Value;
        string propertyName = (memberExpression.Member as PropertyInfo).Name;

        // Handlers run synchronously on the calling thread in subscription order; an exception
        // from one handler stops the rest and reaches the caller.
        propertyChanged(sender, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Raises the event in the specified synchronous mode.
    /// </summary>
    /// <param name="eventHandler">An event handler to be called when some event is called.</param>
    /// <param name="sender">A sender of the event handler.</param>
    /// <param name="isAsync">A value indicating whether an event handler is called synchronously or not.</param>
    [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Team reviewed.")]
    public static void OnEvent(this EventHandler eventHandler, object sender, bool isAsync = false)
    {
      Contract.Requires<ArgumentNullException>(sender != null);

      Action action;

      // The handler is read once into a local that the lambda below captures, so the async call
      // invokes exactly the delegate list present at this point.
      EventHandler localHandler = eventHandler;
      if (localHandler != null)
      {
        if (isAsync)
        {
          action = () => localHandler(sender, EventArgs.Empty);

          // Task.Run queues the action to the thread pool and returns at once, so the caller
          // neither waits for the handlers nor sees their exceptions.
          Task.Run(action);
        }
        else
        {
          // Synchronous path: every handler finishes before OnEvent returns, with EventArgs.Empty
          // as the payload.
          localHandler(sender, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Raises the event.
    /// </summary>
    /// <typeparam name="TEventArgs">The type of the event arguments.</typeparam>
    /// <param name="eventHandler">An event handler to be called when some event is called.</param>
    /// <param name="sender">A sender of the event handler.</param>
    /// <param name="e">Event arguments.</param>
    /// <param name="isAsync">A value indicating whether an event handler is called synchronously or not.</param>
    [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Team reviewed.")]
    public static void OnEvent<TEventArgs>(this EventHandler<TEventArgs> eventHandler, object sender, TEventArgs e, bool isAsync = false) where TEventArgs : EventArgs
    {
      Contract.Requires<ArgumentNullException>(sender != null);
      // Unlike the plain overload, this one also requires non-null event arguments, and the same
      // instance is handed to every handler on either path.
      Contract.Requires<ArgumentNullException>(e != null);

      Action action;

      EventHandler<TEventArgs> localHandler = eventHandler;
      if (localHandler != null)
      {
        if (isAsync)
        {
          action = () => localHandler(sender, e);

          Task.Run(action);
        }
        else
        {
          localHandler(sender, e);
        }
      }
    }
  }
}
