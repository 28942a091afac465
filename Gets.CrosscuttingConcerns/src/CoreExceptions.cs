using System;
using System.Runtime.Serialization;

namespace Gets.CrosscuttingConcerns
{
  /// <summary>
  /// Represents errors that occur during application.
  /// </summary>
  [Serializable]
  public class GetsException : Exception
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="GetsException"/> class.
    /// </summary>
    public GetsException()
      : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GetsException"/> class with a specified error message.
    /// </summary>
    /// <param name="message">The message that describes the error.</param>
    public GetsException(string message)
      : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GetsException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
    /// </summary>
    /// <param name="message">The error message that explains the reason for the exception.</param>
    /// <param name="innerException">The exception that is the cause of the current exception, or a null reference (Nothing in Visual Basic) if no inner exception is specified.</param>
    public GetsException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GetsException"/> class with serialized data.
    /// </summary>
    /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
    protected GetsException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
  }

  /// <summary>
  /// Represents errors that occur during cross-cutting concerns.
  /// </summary>
  [Serializable]
  public class CrosscuttingConcernsException : GetsException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CrosscuttingConcernsException"/> class.
    /// </summary>
    public CrosscuttingConcernsException()
      : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CrosscuttingConcernsException"/> class with a specified error message.
    /// </summary>
    /// <param name="message">The message that describes the error.</param>
    public CrosscuttingConcernsException(string message)
      : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CrosscuttingConcernsException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
    /// </summary>
    /// <param name="message">The error message that explains the reason for the exception.</param>
    /// <param name="innerException">The exception that is the cause of the current exception, or a null reference (Nothing in Visual Basic) if no inner exception is specified.</param>
    public CrosscuttingConcernsException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CrosscuttingConcernsException"/> class with serialized data.
    /// </summary>
    /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
    protected CrosscuttingConcernsException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
  }
}
